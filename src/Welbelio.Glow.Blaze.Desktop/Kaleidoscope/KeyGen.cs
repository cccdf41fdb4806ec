using System;
using System.Text;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Base.Kaleidoscope;

/// <summary>
/// Builds the entity AuthKeys handed out by the Entity AuthKey generator: the text form read back by
/// <see cref="EntityAuthKey.Deserialize"/> and Kaleidoscope's AuthKey.Deserialize, between the
/// "--- Begin/End {EntityType} AuthKey ---" markers.
/// </summary>
public static class KeyGen {
    /// <summary>Puts the key text between the entity type's begin and end markers, 64 characters a line.</summary>
    public static string WrapEntityKey(string entityType, string key) {
        var sb = new StringBuilder();
        sb.AppendLine(Constants.EntityAuthKeyBegin(entityType));
        for( int i = 0; i < key.Length; i += 64 )
            sb.AppendLine(key.Substring(i, Math.Min(64, key.Length - i)));
        sb.Append(Constants.EntityAuthKeyEnd(entityType));
        return sb.ToString();
    }

    /// <summary>
    /// An entity key for <paramref name="entityType"/>: the Kaleidoscope private key signs
    /// "entityType:keyId:salt"; the entity carries the entity master private key and the
    /// Kaleidoscope public key (the authority) to check signatures against.
    /// </summary>
    public static string GenerateEntityKey(string kaleidoscopePrivateKey, string entityType, string keyId, string salt, string entityPrivateKey) {
        string signature = Cryptography.Asymmetric.Common.SignDataStr(kaleidoscopePrivateKey, $"{entityType}:{keyId}:{salt}")
                           ?? throw new Exception("Could not sign entity key");
        string authorityPublicKey = Cryptography.Asymmetric.Common.ExportPublicKeyFromPrivate(kaleidoscopePrivateKey)
                                    ?? throw new Exception("Could not export Kaleidoscope public key");
        var key = new EntityAuthKey(entityType, keyId, salt, signature, entityPrivateKey, authorityPublicKey,
            EntityAuthKey.ComputeCheckSum(entityType, keyId, salt, signature, entityPrivateKey, authorityPublicKey));
        return WrapEntityKey(entityType, key.ToString());
    }
}

using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.API.Internal;
using KaleidoscopeAuthKey = Welbelio.Glow.API.Internal.Kaleidoscope.AuthKey;

namespace Glow.Tests;

/// <summary>
/// Keys as Blaze's Entity AuthKey generator makes them (Blaze's Pages/Tools/EntityAuthKeygen and
/// Kaleidoscope/KeyGen): a Kaleidoscope key (its key pair, a salt, the entity master key) and entity
/// keys whose signature is the Kaleidoscope key's signature of "EntityType:KeyId:Salt".
/// </summary>
internal static class EntityKeys
{
    public static string NewKaleidoscopeKey()
    {
        ECDSA.GenerateKeyPair(ECDSA.CurveType.NIST_P384, out string? _, out string? kaleidoscopePrivateKey);
        ECDSA.GenerateKeyPair(ECDSA.CurveType.NIST_P384, out string? _, out string? entityPrivateKey);
        var salt = Guid.NewGuid().ToString("N")[..16];
        return new KaleidoscopeAuthKey(salt, kaleidoscopePrivateKey!, entityPrivateKey!, KaleidoscopeAuthKey.ComputeCheckSum(salt, kaleidoscopePrivateKey!, entityPrivateKey!)).ToString();
    }

    public static EntityAuthKey NewEntityKey(string kaleidoscopeKey, string entityType, string keyId)
    {
        var k = KaleidoscopeAuthKey.Deserialize(kaleidoscopeKey)!;
        var signature = Common.SignDataStr(k.PrivateKey, $"{entityType}:{keyId}:{k.Salt}")!;
        var authorityPublicKey = Common.ExportPublicKeyFromPrivate(k.PrivateKey)!;
        return new EntityAuthKey(entityType, keyId, k.Salt, signature, k.EntityPrivateKey, authorityPublicKey,
                                 EntityAuthKey.ComputeCheckSum(entityType, keyId, k.Salt, signature, k.EntityPrivateKey, authorityPublicKey));
    }
}

/*
 * Parses, validates and uses a colon-separated entity authentication key with seven fields: entity
 * type, key id, salt, signature, private key, authority public key and checksum. Deserialize
 * normalizes the text, strips wrapper tags, splits it and builds an instance whose constructor
 * recomputes the checksum and records whether every field is present and the supplied checksum
 * matches. ToString writes the same seven-field layout that Deserialize reads, and
 * CreateConnectionSignature signs connection data with the private key.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MessagePack;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class EntityAuthKey : IAuthKey
    {
    [Key(0)] public string EntityType { get; private set; }
    [Key(1)] public readonly string KeyId;
    [Key(2)] public readonly string Salt;
    [Key(3)] public readonly string Signature;
    [Key(4)] public readonly string PrivateKey;
    [Key(5)] public readonly string AuthorityPublicKey;
    [Key(6)] public readonly uint   Checksum;
    readonly bool _isValid;
    /// <summary>
    ///     Create a new cryptographically signed id
    /// </summary>
    public EntityAuthKey(string EntityType, string keyId, string salt, string signature, string privateKey,
                         string     authorityPublicKey, uint Checksum)
    {
        this.EntityType         = EntityType;
        KeyId              = keyId;
        Salt               = salt;
        Signature          = signature;
        PrivateKey         = privateKey;
        AuthorityPublicKey = authorityPublicKey;
        // The stored checksum is recomputed from the six other fields; the parameter of the same
        // name is only compared against it below, so a mismatching input still constructs but
        // reports invalid.
        this.Checksum           = this.ComputeCheckSum();
        _isValid           =
            !string.IsNullOrWhiteSpace(this.EntityType) &&
            !string.IsNullOrWhiteSpace(KeyId)      &&
            !string.IsNullOrWhiteSpace(Salt)       &&
            !string.IsNullOrWhiteSpace(Signature)  &&
            !string.IsNullOrWhiteSpace(PrivateKey) &&
            !string.IsNullOrWhiteSpace(AuthorityPublicKey) &&
            this.Checksum == Checksum;
    }

    public                   bool IsValid() => _isValid;

    public static EntityAuthKey Deserialize(string Key)
    {
        // Line breaks and all spaces are removed first, so wrapped or indented key text collapses
        // to one string; the tags below have their spaces removed for the same reason.
        Key = Key?.Replace("\r\n", string.Empty)
                  .Replace("\n", string.Empty)
                  .Replace(" ", string.Empty)
                  .TrimOrNull();
        ;

        if(string.IsNullOrEmpty(Key)) return null;

        // Each start and end tag pair in Constants.EntityAuthKeyComments is passed in turn to
        // RemoveStart and RemoveLast.
        foreach((string startTag, string endTag) in Constants.EntityAuthKeyComments)
        {
            Key = Key?.RemoveStart(startTag?.Replace(" ", string.Empty))
                     .RemoveLast(endTag?.Replace(" ", string.Empty))
                     .TrimOrNull();
            ;
        }

        if(string.IsNullOrEmpty(Key)) return null;

        // RemoveEmptyEntries drops empty segments, so "a::b" yields two parts and any later fields
        // move down one index.
        string[] keyParts = Key.Split(new[]
                                         {
                                             ':'
                                         }, StringSplitOptions.RemoveEmptyEntries
                                     );

        string entityType         = keyParts.TryGetOrDefault<string>(0)?.Trim();
        string keyId              = keyParts.TryGetOrDefault<string>(1)?.Trim();
        string salt               = keyParts.TryGetOrDefault<string>(2)?.Trim();
        string signature          = keyParts.TryGetOrDefault<string>(3)?.Trim();
        string privateKey         = keyParts.TryGetOrDefault<string>(4)?.Trim();
        string authorityPublicKey = keyParts.TryGetOrDefault<string>(5)?.Trim();
        // A missing seventh part becomes 0, which passes the constructor's check only if the
        // computed hash is also 0.
        uint   checksum           = keyParts.TryGetOrDefault<string>(6)?.Trim().ParseToUInt32() ?? 0;

        // Only the first four fields are checked here; a blank private key or authority public key
        // is caught by the constructor's validity flag, tested below.
        if(string.IsNullOrWhiteSpace(entityType)) return null;
        if(string.IsNullOrWhiteSpace(keyId)) return null;
        if(string.IsNullOrWhiteSpace(salt)) return null;
        if(string.IsNullOrWhiteSpace(signature)) return null;

        var result = new EntityAuthKey(entityType,  keyId, salt, signature, privateKey, authorityPublicKey,
                                       checksum
                                      );

        if(result._isValid == false) return null;
        return result;
    }

    /// <summary>
    /// Returns the stored Signature, a colon, then the PrivateKey signature over
    /// AuthorityPublicKey, EntityId, the fence as invariant text, the lower-cased ServiceName and
    /// the nonce, joined with no separator; a null service name or nonce adds nothing. Example:
    /// authority "A", entity "FF1", fence 42, service "Api", no nonce signs "AFF142api".
    /// </summary>
    public string CreateConnectionSignature(string EntityId, long QuantumSpaceFence, string ServiceName = null,
                                            string nonce = null
                                           )
    {
        if(string.IsNullOrWhiteSpace(EntityType)) return null;
        if(string.IsNullOrWhiteSpace(KeyId)) return null;
        if(string.IsNullOrWhiteSpace(Signature)) return null;
        
        return $"{Signature}:" +
               $"{Cryptography.Asymmetric.Common.SignDataStr(PrivateKey, $"{AuthorityPublicKey}{EntityId}{QuantumSpaceFence.ToStringInvariant()}" +
                                                 $"{ServiceName?.ToLowerInvariant()}{nonce}")}";
    }

    /// <summary>
    /// Hashes the six fields joined with colons, in ToString's order, and casts the hash to uint;
    /// the checksum itself is not part of the input.
    /// </summary>
    public uint ComputeCheckSum() => ComputeCheckSum(EntityType,  KeyId, Salt, Signature, PrivateKey, AuthorityPublicKey);
    public static uint ComputeCheckSum(string entityType, string keyId, string salt, string signature, string privateKey,
                                       string authorityPublicKey
                                      )
        => (uint) $"{entityType}:{keyId}:{salt}:{signature}:{privateKey}:{authorityPublicKey}"
                    .ComputeSimpleHash(0, true);

    public override string ToString()
        => $"{EntityType}:{KeyId}:{Salt}:{Signature}:{PrivateKey}:{AuthorityPublicKey}:{Checksum}";
}

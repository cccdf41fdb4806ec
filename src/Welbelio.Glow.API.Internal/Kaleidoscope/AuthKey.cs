/*
 * Holds a Kaleidoscope authentication key made of a salt, two private key strings and a checksum,
 * and rebuilds one from text. Deserialize compacts the text, takes off the begin and end markers
 * from Constants, splits the rest on colons and loads both key segments through the RSA or ECDSA
 * helpers. The constructor recomputes the checksum from the three strings. It marks the key valid
 * only when all three are non-blank and the recomputed value equals the one supplied.
 */
#pragma warning disable SYSLIB0041
using MessagePack;
using Welbelio.Cryptography;
using Welbelio.Cryptography.Asymmetric;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.API.Internal.Kaleidoscope;
using Tools = Welbelio.Cryptography.Tools;

[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
public sealed class AuthKey : IAuthKey
{
    [Key(0)] public readonly string Salt;
    [Key(1)] public readonly string PrivateKey;
    [Key(2)] public readonly string EntityPrivateKey;
    /// <summary>
    /// Set only from ComputeCheckSum in the constructor, so it always matches the three strings
    /// rather than the value passed in.
    /// </summary>
    [Key(3)] public readonly uint Checksum;

    [IgnoreMember] [JsonIgnore] public string EntityType => "Kaleidoscope";
    private readonly bool _isValid;

    public AuthKey(string salt, string privateKey, string entityPrivateKey, uint Checksum)
    {
        Salt = salt;
        PrivateKey = privateKey;
        EntityPrivateKey = entityPrivateKey;

        // The parameter named Checksum is only compared below, while the field keeps the fresh
        // value. A mismatched input still builds an object whose Checksum fits its strings, but
        // IsValid returns false.
        this.Checksum = ComputeCheckSum();

        _isValid = !string.IsNullOrWhiteSpace(Salt)
                   && !string.IsNullOrWhiteSpace(PrivateKey)
                   && !string.IsNullOrWhiteSpace(EntityPrivateKey)
                   && this.Checksum == Checksum;
    }

    public bool IsValid()
    {
        return _isValid;
    }
    
    
    public static AuthKey? Deserialize(string? fromKey)
    {
        // CRLF, LF and spaces are removed first, so a key wrapped over several lines or indented
        // parses the same as one unbroken line.
        if (string.IsNullOrEmpty(fromKey = fromKey?.Replace("\r\n", "")?.Replace("\n", "")?.Replace(" ", "")
                ?.TrimOrNull())) return null;

        // Spaces are removed from the markers too, so they can match the compacted input.
        var BEGIN = Glow.API.Internal.Constants.EntityAuthKeyBegin("Kaleidoscope")?.Replace(" ", "");
        var END = Glow.API.Internal.Constants.EntityAuthKeyEnd("Kaleidoscope")?.Replace(" ", "");

        if (string.IsNullOrEmpty(fromKey = fromKey
                ?.RemoveStart(BEGIN)
                ?.RemoveLast(END)
                ?.TrimOrNull())
            || !fromKey.StartsWith("kaleidoscope:", StringComparison.OrdinalIgnoreCase)) return null;


        // Segments are expected as 0 kaleidoscope, 1 salt, 2 private key, 3 entity private key and
        // 4 checksum, the same order ToString writes. Empty entries are dropped, so an empty
        // segment moves every later index down by one.
        var parts = fromKey.Split(':', StringSplitOptions.RemoveEmptyEntries);

        if ((parts.TryGetOrDefault(1)?.TrimOrNull()) is not { } salt) return null;
        var cs_s = parts.TryGetOrDefault(4)?.TrimOrNull();

        if (string.IsNullOrWhiteSpace(cs_s)) return null;
        var cs = cs_s.ParseToUInt32();

        string? privateKey = null;

        var pAlgo = parts.TryGetOrDefault(2)?.TrimOrNull();

        // The third segment goes both to GetAsymmetricAlgorithm to pick the loader and then to
        // that loader. The stored key is what ExportPrivateKeyString returns, not the raw segment.
        // None returns null, while any algorithm other than None, RSA or ECDSA throws.
        if (Tools.GetAsymmetricAlgorithm(pAlgo) is Algorithm.None)
            return null;
        else if (Tools.GetAsymmetricAlgorithm(pAlgo) is Algorithm.RSA)
        {
            if (RSA.LoadParameters(pAlgo, true) is not { } p) return null;
            if (string.IsNullOrEmpty(privateKey = RSA.ExportPrivateKeyString(p))) return null;
        }
        else if (Tools.GetAsymmetricAlgorithm(pAlgo) is Algorithm.ECDSA)
        {
            if (ECDSA.LoadParameters(pAlgo, true) is not { } p) return null;
            if (string.IsNullOrEmpty(privateKey = ECDSA.ExportPrivateKeyString(p))) return null;
        }
        else
        {
            throw new Exception("Unknown encryption algorithm");
        }


        string? entityPrivateKey = null;

        var entityAlgo = parts.TryGetOrDefault(3)?.TrimOrNull();
        
        if (Tools.GetAsymmetricAlgorithm(entityAlgo) is Algorithm.None)
            return null;
        else if (Tools.GetAsymmetricAlgorithm(entityAlgo) is Algorithm.RSA)
        {
            if (RSA.LoadParameters(entityAlgo, true) is not { } p) return null;
            if (string.IsNullOrEmpty(entityPrivateKey = RSA.ExportPrivateKeyString(p))) return null;
        }
        else if (Tools.GetAsymmetricAlgorithm(entityAlgo) is Algorithm.ECDSA)
        {
            if (ECDSA.LoadParameters(entityAlgo, true) is not { } p) return null;
            if (string.IsNullOrEmpty(entityPrivateKey = ECDSA.ExportPrivateKeyString(p))) return null;
        }
        else
        {
            throw new Exception("Unknown encryption algorithm");
        }
        
        // A supplied checksum that differs from the recomputed one leaves _isValid false, and the
        // method returns null instead of the object.
        var theKey = new AuthKey(salt, privateKey, entityPrivateKey, cs);

        if (!theKey._isValid) return null;

        return theKey;
    }

    public uint ComputeCheckSum()
    {
        return ComputeCheckSum(Salt, PrivateKey, EntityPrivateKey);
    }

    public static uint ComputeCheckSum(string salt, string privateKey, string entityPrivateKey)
    {
        return (uint)$"Kaleidoscope:{salt}:{privateKey}:{entityPrivateKey}"
            .ComputeSimpleHash();
    }


    public override string ToString()
    {
        return $"{EntityType}:{Salt}:{PrivateKey}:{EntityPrivateKey}:{Checksum}";
    }
}

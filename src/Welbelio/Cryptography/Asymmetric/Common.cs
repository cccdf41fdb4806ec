/*
 * Sends each key operation to either the RSA or the ECDSA class, chosen by
 * Tools.GetAsymmetricAlgorithm from the key itself. The operations are fingerprinting, public-key
 * export, validation, encryption, decryption, signing and verification. String overloads decode
 * Base64, and UTF-8 for text data, then call the byte[] overloads, which do the dispatch. A key
 * that is neither RSA nor ECDSA makes the byte[] overloads throw, while most string wrappers catch
 * that and return null or false. Nothing is stored between calls.
 */
using System.ComponentModel;
using System.Text;

namespace Welbelio.Cryptography.Asymmetric;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Common
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? GetFingerprint(string? publicKey, string separator = ":")
    {
        // A null or empty key returns null before the algorithm lookup, so no exception is raised
        // for it.
        if (publicKey == null || publicKey.Length == 0)
            return null;

        // Unlike the other methods, the Base64 string itself goes to detection and to the
        // per-algorithm fingerprint, with no decode here.
        var alg = Tools.GetAsymmetricAlgorithm(publicKey);
        if (alg == Algorithm.RSA)
            return RSA.GetFingerprint(publicKey, separator);
        if (alg == Algorithm.ECDSA)
            return ECDSA.GetFingerprint(publicKey, separator);

        throw new Exception("Invalid encryption algorithm specified");
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? ExportPublicKeyFromPrivate(string? privKey)
    {
        try
        {
            // A null privKey makes the decode throw, and a null result from the byte overload
            // makes ToBase64String throw; both, like the unknown-algorithm exception, end in the
            // catch and come back as null.
            var result = ExportPublicKeyFromPrivate(Convert.FromBase64String(privKey!));
            return Convert.ToBase64String(result!);
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? ExportPublicKeyFromPrivate(byte[]? privKey)
    {
        if (privKey == null || privKey.Length == 0)
            return null;

        // The matching class parses the blob as a private key, so on the ECDSA path a public-only
        // blob gives null.
        var alg = Tools.GetAsymmetricAlgorithm(privKey);
        if (alg == Algorithm.RSA)
            return RSA.ExportPublicKeyFromPrivate(privKey);
        if (alg == Algorithm.ECDSA)
            return ECDSA.ExportPublicKeyFromPrivate(privKey);

        throw new Exception("Invalid encryption algorithm specified");
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool IsValidPublicKey(string publicKey)
    {
        try
        {
            // Bad Base64 and an unknown algorithm both end as false through the catch.
            return IsValidPublicKey(Convert.FromBase64String(publicKey));
        }
        catch
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool IsValidPublicKey(byte[] publicKey)
    {
        // Valid means only that the per-algorithm LoadParameters parses the blob; false asks for
        // the public part alone.
        if (publicKey == null || publicKey.Length == 0)
            return false;

        var alg = Tools.GetAsymmetricAlgorithm(publicKey);
        if (alg == Algorithm.RSA)
            return RSA.LoadParameters(publicKey, false).HasValue;
        if (alg == Algorithm.ECDSA)
            return ECDSA.LoadParameters(publicKey, false).HasValue;

        throw new Exception("Invalid encryption algorithm specified");
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool IsValidPrivateKey(string publicKey)
    {
        try
        {
            return IsValidPrivateKey(Convert.FromBase64String(publicKey));
        }
        catch
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool IsValidPrivateKey(byte[] publicKey)
    {
        // Same check as IsValidPublicKey, but the loader is asked for the private part as well.
        if (publicKey == null || publicKey.Length == 0)
            return false;

        var alg = Tools.GetAsymmetricAlgorithm(publicKey);
        if (alg == Algorithm.RSA)
            return RSA.LoadParameters(publicKey, true).HasValue;
        if (alg == Algorithm.ECDSA)
            return ECDSA.LoadParameters(publicKey, true).HasValue;

        throw new Exception("Invalid encryption algorithm specified");
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[] Encrypt(byte[]? publicKey, byte[]? data)
    {
        // With no key or no data the input comes back unchanged, not encrypted.
        if (publicKey == null || publicKey.Length == 0 || data == null || data.Length == 0)
            return data!;

        var alg = Tools.GetAsymmetricAlgorithm(publicKey);
        if (alg == Algorithm.RSA)
            return RSA.Encrypt(publicKey, data);
        // ECDSA.Encrypt returns null on any failure, so this can return null despite the
        // non-nullable return type.
        if (alg == Algorithm.ECDSA)
            return ECDSA.Encrypt(publicKey, data)!;
        throw new Exception("Invalid encryption algorithm specified");
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[] Decrypt(byte[] privKey, byte[] enc_data)
    {
        // Mirrors Encrypt: an empty key or empty data returns enc_data as given.
        if (privKey == null || privKey.Length == 0 || enc_data == null || enc_data.Length == 0)
            return enc_data!;

        var alg = Tools.GetAsymmetricAlgorithm(privKey);
        if (alg == Algorithm.RSA)
            return RSA.Decrypt(privKey, enc_data);
        if (alg == Algorithm.ECDSA)
            return ECDSA.Decrypt(privKey, enc_data)!;

        throw new Exception("Invalid encryption algorithm specified");
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? SignDataStr(string privateKey, string data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        // Text is signed as its UTF-8 bytes and the signature comes back as Base64; null data or a
        // null signature gives null.
        return data != null && SignData(privateKey,
                Encoding.UTF8.GetBytes(data), HashAlgo) is { } signed
            ? Convert.ToBase64String(signed)
            : null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? SignData(string? privateKey, byte[]? data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        try
        {
            // A blank key returns null, and a malformed Base64 key throws inside the try and also
            // returns null.
            if (string.IsNullOrWhiteSpace(privateKey))
                return null;
            var _privateKey = Convert.FromBase64String(privateKey);
            return _privateKey == null
                ? null
                : SignData(_privateKey, data, HashAlgo);
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? SignDataStr(byte[]? privateKey, string? data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        return data != null && SignData(privateKey,
                Encoding.UTF8.GetBytes(data), HashAlgo) is { } signed
            ? Convert.ToBase64String(signed)
            : null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? SignData(byte[]? privateKey, byte[]? data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        // Empty data is never signed; null comes back instead of a signature over zero bytes.
        if (privateKey == null || privateKey.Length == 0 || data == null || data.Length == 0)
            return null;

        var alg = Tools.GetAsymmetricAlgorithm(privateKey);
        if (alg == Algorithm.RSA)
            return RSA.SignData(privateKey, data, HashAlgo);
        if (alg == Algorithm.ECDSA)
            return ECDSA.SignData(privateKey, data, HashAlgo);

        throw new Exception("Invalid encryption algorithm specified");
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool VerifyDataStr(string publicKey, string? data, string? signature,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        try
        {
            // Only FormatException from a bad Base64 signature is caught here; the string-key
            // VerifyData it calls already catches everything else.
            return data != null && !string.IsNullOrWhiteSpace(signature) &&
                   VerifyData(publicKey, Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signature!),
                       HashAlgo);
        }
        catch (FormatException)
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool VerifyData(string publicKey, byte[]? data, byte[]? signature,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(publicKey))
                return false;
            var _publicKey = Convert.FromBase64String(publicKey);
            // A non-Base64 key throws in the decode above and the catch turns it into false.
            return _publicKey != null && VerifyData(_publicKey, data, signature, HashAlgo);
        }
        catch
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool VerifyDataStr(byte[] publicKey, string? data, string? signature,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        try
        {
            // This calls the byte[] overload directly, so its unknown-algorithm exception is not
            // caught and reaches the caller.
            return data != null && !string.IsNullOrWhiteSpace(signature) &&
                   VerifyData(publicKey, Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signature!),
                       HashAlgo);
        }
        catch (FormatException)
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool VerifyData(byte[]? publicKey, byte[]? data, byte[]? signature,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        // Empty data always fails verification, whatever the signature.
        if (publicKey == null || publicKey.Length == 0 || data == null || data.Length == 0)
            return false;

        var alg = Tools.GetAsymmetricAlgorithm(publicKey);
        if (alg == Algorithm.RSA)
            return RSA.VerifyData(publicKey, data, signature, HashAlgo);
        if (alg == Algorithm.ECDSA)
            return ECDSA.VerifyData(publicKey, data, signature, HashAlgo);

        throw new Exception("Invalid encryption algorithm specified");
    }
}

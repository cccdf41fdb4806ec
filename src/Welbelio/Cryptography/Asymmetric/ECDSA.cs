/*
 * Handles elliptic-curve keys: it generates NIST P-256/384/521 pairs, writes them into a small
 * custom blob and loads that blob back into ECParameters. The loaded parameters drive signing,
 * verification, fingerprinting and hybrid encryption. Every operation starts at LoadParameters, so
 * the blob written by ExportPublicKey and ExportPrivateKey is the shared contract: type byte 2, a
 * reserved byte, a flags byte, a curve byte, then X, Y and, for private keys, D. Encryption pairs
 * an ephemeral ECDH key with the recipient's point and packs the ephemeral key, IV and AES
 * ciphertext together. Failures mostly come back as null or false.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace Welbelio.Cryptography.Asymmetric;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class ECDSA
{
    public const byte KeyVersion = 0x00;
    
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void GenerateKeyPair(CurveType curveType, out string? pubKey, out string? privKey)
    {
        // The strings are simply Base64 of the blobs the byte[] overload produces.
        GenerateKeyPair(curveType, out byte[]? _pubKey, out byte[]? _privKey);
        pubKey = Convert.ToBase64String(_pubKey!);
        privKey = Convert.ToBase64String(_privKey!);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void GenerateKeyPair(CurveType curveType, out byte[]? pubKey, out byte[]? privKey)
    {
        // The key is generated on the chosen curve and exported twice: without D for the public
        // blob and with D for the private one.
        using var ecdsa = System.Security.Cryptography.ECDsa.Create(GetCurve(curveType));
        pubKey = ExportPublicKey(ecdsa.ExportParameters(false));
        privKey = ExportPrivateKey(ecdsa.ExportParameters(true));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ECCurve GetCurve(ECParameters? param)
    {
        return GetCurve(GetCurveType(param));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ECCurve GetCurve(CurveType type)
    {
        // Any value outside the three named curves falls back to P-521, so an unexpected curve
        // byte in a blob still gives a curve rather than an error.
        return type switch
        {
            CurveType.NIST_P256 => ECCurve.NamedCurves.nistP256,
            CurveType.NIST_P384 => ECCurve.NamedCurves.nistP384,
            CurveType.NIST_P521 => ECCurve.NamedCurves.nistP521,
            _ => ECCurve.NamedCurves.nistP521
        };
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static CurveType GetCurveType(ECParameters? param)
    {
        // Exported parameters name the curve by platform (e.g. "ECDSA_P256" with OpenSSL), so the
        // OID decides; the friendly names stay for curves created from them.
        var oid = param?.Curve.Oid;
        // A null param or an unrecognised OID falls through to NIST_P521 as well.
        return (oid?.Value, oid?.FriendlyName) switch
        {
            ("1.2.840.10045.3.1.7", _) or (_, "nistP256") => CurveType.NIST_P256,
            ("1.3.132.0.34", _) or (_, "nistP384") => CurveType.NIST_P384,
            ("1.3.132.0.35", _) or (_, "nistP521") => CurveType.NIST_P521,
            _ => CurveType.NIST_P521
        };
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? GetFingerprint(string key, string separator = ":")
    {
        try
        {
            // Only the public part is loaded, so the fingerprint is computed from the curve point.
            var param = LoadParameters(key, false);
            if (param == null)
                return null;

            // X and Y are each written with a 4-byte length before hashing, so the hashed bytes
            // differ from the key blob and leave out the flag and curve bytes.
            using var strm = new MemoryStream(256);
            _WriteBuffer(strm, param.Value.Q.X);
            _WriteBuffer(strm, param.Value.Q.Y);
            _WriteBuffer(strm, param.Value.D, param.Value.D != null && param.Value.D[0] != 0 
                ? [0x00] 
                : null);

            // Hashing.Compute_MD5 formats the MD5 of that stream with the separator; any exception
            // above returns null.
            return Hashing.Compute_MD5(strm.ToArray(), separator);
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    private static void _WriteBuffer(Stream stream, byte[]? buffer, byte[]? prefix = null, byte[]? suffix = null)
    {
        // A null buffer writes nothing at all, not even a zero length.
        if (buffer == null)
            return;
        
        // The length covers prefix, buffer and suffix together; for example, a 66-byte buffer with
        // a one-byte prefix gives 67, written as 00 00 00 43.
        var len = buffer.Length + (prefix?.Length ?? 0) + (suffix?.Length ?? 0);
        
        // The length is written big-endian, most significant byte first.
        stream.WriteByte((byte)((len >> 24) & 0xFF));
        stream.WriteByte((byte)((len >> 16) & 0xFF));
        stream.WriteByte((byte)((len >> 8) & 0xFF));
        stream.WriteByte((byte)(len & 0xFF));
        if (prefix != null)
            stream.Write(prefix, 0, prefix.Length);
        stream.Write(buffer, 0, buffer.Length);

        if (suffix != null)
            stream.Write(suffix, 0, suffix.Length);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? ExportPublicKeyFromPrivate(string? privKey)
    {
        // LoadParameters(string) decodes outside any catch, so bad Base64 throws from here; a
        // valid blob without the private flag gives null.
        return ExportPublicKeyString(LoadParameters(privKey, true));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? ExportPublicKeyFromPrivate(byte[]? privKey)
    {
        // A blob that fails to load as private gives null parameters, and ExportPublicKey then
        // returns null.
        return ExportPublicKey(LoadParameters(privKey, true));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? ExportPublicKeyString(ECParameters? param)
    {
        try
        {
            // A null param makes ExportPublicKey return null and ToBase64String throw, which the
            // catch turns into null.
            return Convert.ToBase64String(ExportPublicKey(param)!);
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? ExportPublicKey(ECParameters? param)
    {
        if (param == null)
            return null;

        using var strm = new MemoryStream();

        strm.WriteByte(2); // asymmetric key type
        strm.WriteByte(0); // reserved

        // The public blob carries only IsPublic; loading in public mode never checks this byte.
        strm.WriteByte((byte)ECDSAKeyFlags.IsPublic);
        // The curve is stored as its CurveType number, so LoadParameters picks the curve from this
        // byte.
        strm.WriteByte((byte)GetCurveType(param));
        // The stream extension WriteBuffer is paired with ReadBuffer in LoadParameters, unlike the
        // private _WriteBuffer used for fingerprints.
        strm.WriteBuffer(param.Value.Q.X);
        strm.WriteBuffer(param.Value.Q.Y);

        return strm.ToArray();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? ExportPrivateKeyString(ECParameters param)
    {
        try
        {
            return Convert.ToBase64String(ExportPrivateKey(param)!);
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? ExportPrivateKey(ECParameters param)
    {
        using var strm = new MemoryStream();
        strm.WriteByte(2); // asymmetric key type
        strm.WriteByte(0); // reserved

        strm.WriteByte((byte)ECDSAKeyFlags.IsPrivate);
        strm.WriteByte((byte)GetCurveType(param));
        strm.WriteBuffer(param.Q.X);
        strm.WriteBuffer(param.Q.Y);
        // D comes last, so a private blob matches the public layout except for the flag byte and
        // this trailing field.
        strm.WriteBuffer(param.D);

        return strm.ToArray();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ECParameters? LoadParameters(string? key, bool IsPrivate)
    {
        // Blank strings return null, but non-Base64 text throws here because the decode is outside
        // the try of the byte[] overload.
        return !string.IsNullOrWhiteSpace(key)
            ? LoadParameters(Convert.FromBase64String(key), IsPrivate)
            : null;
    }
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ECParameters? LoadParameters(byte[]? key, bool IsPrivate)
    {
        try
        {
            if (key == null)
                return null;

            using var strm = new MemoryStream(key);

            // ReadByte gives -1 at the end of the stream, and the byte cast turns that into 255,
            // which fails the type check, so an empty blob returns null.
            var key_type = (byte)strm.ReadByte();
            if (key_type != 2)
                return null;

            // skip reserved byte
            strm.ReadByte();
            var flags = (ECDSAKeyFlags)(byte)strm.ReadByte();
            // A public blob requested as private throws here, and the catch below turns that into
            // null.
            if (IsPrivate && !flags.HasFlag(ECDSAKeyFlags.IsPrivate))
                throw new Exception("Key is not a private key");

            // An unknown curve byte falls back to P-521 in GetCurve.
            var curveType = (CurveType)strm.ReadByte();
            var pubkey = new ECParameters
            {
                Curve = GetCurve(curveType),
                Q =
                {
                    X = strm.ReadBuffer(102400),
                    Y = strm.ReadBuffer(102400)
                }
            };

            // D is read only when private was requested; in public mode a trailing D is left
            // unread, so a private blob loads as just its point.
            if (IsPrivate)
                pubkey.D = strm.ReadBuffer(102400);

            return pubkey;
        }
        catch
        {
            // Any read failure, such as a truncated field, ends as null.
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? Encrypt(string? publicKey, byte[]? data)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(publicKey))
                return null;
            var _publicKey = Convert.FromBase64String(publicKey);
            return _publicKey != null ? Encrypt(_publicKey, data) : null;
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? Encrypt(byte[]? publicKey, byte[]? data)
    {
        if (publicKey == null)
            return null;
        
        try
        {
            // The recipient blob is loaded as public, so both public and private blobs can be
            // encrypted to.
            var pubkey = LoadParameters(publicKey, false);
            if (!pubkey.HasValue)
                return null;

            // Generate ephemeral keypair for key exchange
            using var ephemeral = ECDiffieHellman.Create(pubkey.Value.Curve);
            // The stored point becomes an ECDH key, and the ephemeral key above was created on the
            // same curve, which key agreement needs.
            using var recipientKey = ECDiffieHellman.Create(pubkey.Value);

            // Decrypt reaches the same secret from the other side, using the private D and the
            // ephemeral public key, then hashes it the same way.
            var sharedKey = ephemeral.DeriveKeyMaterial(recipientKey.PublicKey);
            var aesKey = SHA256.HashData(sharedKey); // 32-byte AES key

            // Random IV for AES
            var iv = new byte[16];
            // A fresh random IV and ephemeral key per call mean the same data encrypts differently
            // each time.
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(iv);

            using var aes = Aes.Create();
            aes.Key = aesKey;
            aes.IV = iv;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            using var encryptor = aes.CreateEncryptor();
            // PKCS7 always adds 1 to 16 bytes, so 20 bytes of data become 32 bytes of ciphertext;
            // null data throws and the catch returns null.
            var encrypted = encryptor.TransformFinalBlock(data!, 0, data!.Length);

            // Package: [ephemeral pubkey][iv][ciphertext]
            var ephemeralPub = ephemeral.PublicKey.ExportSubjectPublicKeyInfo();

            var pubKeyLength = ephemeralPub.Length;
            var ivLength = iv.Length;
            var encryptedDataLength = encrypted.Length;
            
            // For 20 bytes of data the output is 4 + pubKeyLength + 4 + 16 + 32 bytes; the
            // ciphertext has no length field and runs to the end of the array.
            var output = new byte[4 + pubKeyLength + 4 + ivLength + encryptedDataLength];

            // format: |length(pubkey)|pubkey|length(IV)|IV|encrypted data|
            var offset = 0;
            // WriteInt32 moves offset past what it writes, while each Array.Copy below needs
            // offset advanced by hand.
            Extensions.WriteInt32(output, ref offset, pubKeyLength);
            Array.Copy(ephemeralPub, 0, output, offset, ephemeralPub.Length);
            offset += pubKeyLength;
            Extensions.WriteInt32(output, ref offset, ivLength);
            Array.Copy(iv, 0, output, offset, iv.Length);
            offset += ivLength;
            Array.Copy(encrypted, 0, output, offset, encrypted.Length);
            return output;
        }
        catch
        {
            return null;
        }
    }
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? Decrypt(string? privateKey, byte[] enc_data)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(privateKey))
                return null;
            var _privateKey = Convert.FromBase64String(privateKey);
            return _privateKey != null ? Decrypt(_privateKey, enc_data) : null;
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? Decrypt(byte[]? privateKey, byte[] enc_data)
    {
        if (privateKey == null || privateKey.Length == 0)
            return null;
        
        try
        {
            var privkey = LoadParameters(privateKey, true);
            if (!privkey.HasValue)
                return null;

            int offset = 0;

            // These reads must mirror WriteInt32 in Encrypt; a negative or oversized length makes
            // the allocation or copy throw, which returns null.
            int pubLen = Extensions.ReadInt32(enc_data, ref offset);
            var ephemeralPub = new byte[pubLen];
            Array.Copy(enc_data, offset, ephemeralPub, 0, pubLen);
            offset += pubLen;

            int ivLen = Extensions.ReadInt32(enc_data, ref offset);
            var iv = new byte[ivLen];
            Array.Copy(enc_data, offset, iv, 0, ivLen);
            offset += ivLen;

            // Everything after the IV is taken as ciphertext.
            var ciphertextLen = enc_data.Length - offset;
            var ciphertext = new byte[ciphertextLen];
            Array.Copy(enc_data, offset, ciphertext, 0, ciphertextLen);

            using var recipient = ECDiffieHellman.Create(ECCurve.NamedCurves.nistP521);
            // The import replaces the freshly generated key with the ephemeral public key from the
            // package.
            recipient.ImportSubjectPublicKeyInfo(ephemeralPub, out _);

            using var privateDH = ECDiffieHellman.Create(privkey.Value);
            // D combined with the ephemeral point gives the secret that Encrypt derived from the
            // ephemeral private key and the recipient point, and SHA-256 of it rebuilds the AES
            // key.
            var sharedKey = privateDH.DeriveKeyMaterial(recipient.PublicKey);
            var aesKey = SHA256.HashData(sharedKey);

            using var aes = Aes.Create();
            aes.Key = aesKey;
            aes.IV = iv;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            using var decryptor = aes.CreateDecryptor();
            // A wrong key or damaged data usually fails padding removal and throws, which the
            // catch turns into null.
            return decryptor.TransformFinalBlock(ciphertext, 0, ciphertext.Length);
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool VerifyDataStr(string publicKey, string? data, string? signature,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        try
        {
            // Only FormatException from Base64 decoding is caught here; the overloads below catch
            // everything else themselves.
            return data != null && !string.IsNullOrWhiteSpace(signature) &&
                   VerifyData(publicKey, System.Text.Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signature!),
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
            return _publicKey != null && VerifyData(_publicKey, data, signature, HashAlgo);
        }
        catch
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool VerifyData(byte[]? publicKey, byte[]? data, byte[]? signature,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        if (publicKey == null)
            return false;

        try
        {
            // Only the point is needed, and a private blob also works here since D is skipped in
            // public mode.
            var pubkey = LoadParameters(publicKey, false);
            if (!pubkey.HasValue)
                return false;

            using var ecdsa = System.Security.Cryptography.ECDsa.Create(pubkey.Value);
            // Only SHA_1, SHA_256 and SHA_512 are mapped; any other Hashing.SHA value returns
            // false after the assert.
            if (HashAlgo == Hashing.SHA.SHA_1)
                return ecdsa.VerifyData(data!, signature!, HashAlgorithmName.SHA1);
            if (HashAlgo == Hashing.SHA.SHA_256)
                return ecdsa.VerifyData(data!, signature!, HashAlgorithmName.SHA256);
            if (HashAlgo == Hashing.SHA.SHA_512)
                return ecdsa.VerifyData(data!, signature!, HashAlgorithmName.SHA512);

            DebugEx.Assert("Unknown hash algorithm", true, false);
            return false;
        }
        catch
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? SignDataStr(string privateKey, string data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        // Null data gives null, and a successful signature is returned as Base64.
        var signature = data != null
            ? SignData(privateKey, System.Text.Encoding.UTF8.GetBytes(data), HashAlgo)
            : null;
        return signature != null ? Convert.ToBase64String(signature) : null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? SignData(string? privateKey, byte[]? data,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(privateKey))
                return null;
            var _privateKey = Convert.FromBase64String(privateKey);
            return _privateKey != null ? SignData(_privateKey, data, HashAlgo) : null;
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[]? SignData(byte[]? privateKey, byte[]? data,
        Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
    {
        if (privateKey == null || privateKey.Length == 0)
            return null;

        try
        {
            // The key must load as private; a public blob gives null rather than an exception.
            var privkey = LoadParameters(privateKey, true);
            if (!privkey.HasValue)
                return null;

            using var ecdsa = System.Security.Cryptography.ECDsa.Create(privkey.Value);
            
            // The hash is not recorded in the signature, so verification must be asked for the
            // same Hashing.SHA value used here.
            if (HashAlgo == Hashing.SHA.SHA_1)
                return ecdsa.SignData(data!, HashAlgorithmName.SHA1);
            if (HashAlgo == Hashing.SHA.SHA_256)
                return ecdsa.SignData(data!, HashAlgorithmName.SHA256);
            if (HashAlgo == Hashing.SHA.SHA_512)
                return ecdsa.SignData(data!, HashAlgorithmName.SHA512);

            // As in VerifyData, any other hash value gives null after the assert.
            DebugEx.Assert("Unknown hash algorithm", true, false);
            return null;
        }
        catch
        {
            return null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum CurveType
    {
        /// <summary>
        /// These numbers are written as the curve byte of every key blob, so existing blobs depend
        /// on them.
        /// </summary>
        NIST_P256 = 0,
        NIST_P384 = 1,
        NIST_P521 = 2,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Flags]
    public enum ECDSAKeyFlags : byte
    {
        /// <summary>
        /// This byte is the third in each blob, and loading tests only IsPrivate.
        /// </summary>
        None = 0x00,
        IsPrivate = 0x01,
        IsPublic = 0x02
    }
}

/*
 * Static RSA helpers built on RSACryptoServiceProvider that share one custom key blob: a marker
 * byte 1, a zero byte, a flag byte (IsPublic or IsPrivate), then parameters written with
 * WriteBuffer. Public blobs hold the exponent and modulus, and private blobs add D, P, Q,
 * InverseQ, DP and DQ. Keys travel as Base64 strings or raw blobs. Every operation parses the blob
 * with LoadParameters, sizes a provider from the modulus length, imports the parameters, then does
 * hybrid encryption, raw RSA encryption, signing or verification. Failures are caught and reported
 * as null or false rather than thrown.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Buffers;
using System.ComponentModel;
using static System.MemoryExtensions;

namespace Welbelio.Cryptography.Asymmetric
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class RSA
	{
		/// <summary>
		/// Algorithm name written as the first field of the blob that GetFingerprint hashes.
		/// </summary>
		private static readonly byte[] algoBytes = Encoding.ASCII.GetBytes(@"ssh-rsa");

		public const byte KeyVersion = 0;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public enum KeySizes
		{
			RSA_512 = 512,
			RSA_1024 = 1024,
			RSA_2048 = 2048,
			RSA_3072 = 3072,
			RSA_4096 = 4096,
		}

		[Flags]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public enum RSAKeyFlags : byte
		{
			None = 0x00,
			IsPrivate = 0x01,
			IsPublic = 0x02,
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void GenerateKeyPair(KeySizes KeySize, out string pubKey, out string privKey)
		{
			GenerateKeyPair(KeySize, out byte[] pubKeyBuf, out byte[] privKeyBuf);

			pubKey = Convert.ToBase64String(pubKeyBuf);
			privKey = Convert.ToBase64String(privKeyBuf);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void GenerateKeyPair(KeySizes KeySize, out byte[] pubKey, out byte[] privKey)
		{
			// PersistKeyInCsp = false keeps the generated key out of a persisted key container, so
			// the key lives on only in the two exported blobs.
			using (var RSA = new RSACryptoServiceProvider((int)KeySize) { PersistKeyInCsp = false })
			{
				pubKey = ExportPublicKey(RSA.ExportParameters(false));
				privKey = ExportPrivateKey(RSA.ExportParameters(true));
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static KeySizes getKeySizeFromParameters(RSAParameters rsaParams)
		{
			// Derives the size from the modulus byte count, so a 256-byte modulus gives 2048. A
			// byte count with no enum member, for example 257 bytes giving 2056, still casts and
			// is passed on as that number.
			return (KeySizes)(rsaParams.Modulus.Length * 8);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetFingerprint(string key, string separator = ":")
		{
			try
			{
				// Loads as a public key, which reads only the exponent and modulus and checks no
				// flag, so a private blob yields the same fingerprint.
				var parameters = LoadParameters(key, false);

				if (parameters == null) return null;

				using (var writer = new MemoryStream(100 + parameters.Value.Modulus.Length))
				{
					_WriteBuffer(writer, algoBytes);
					_WriteBuffer(writer, parameters.Value.Exponent);
					// Hashes three length-prefixed fields: name, exponent and modulus. A modulus
					// whose first byte is nonzero gets a zero byte prepended, so a 256-byte
					// modulus starting 0xC3 is written with length 257. Malformed Base64 or an
					// empty modulus throws and ends in the null catch.
					_WriteBuffer(writer, parameters.Value.Modulus, parameters.Value.Modulus[0] == 0 ? null : new byte[]{ 0 });

					return Hashing.Compute_MD5(writer.ToArray(), separator);
				}
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private static void _WriteBuffer(Stream stream, byte[] buffer, byte[] prefix = null, byte[] suffix = null)
		{
			// The length prefix counts prefix, buffer and suffix together and is written as four
			// big-endian bytes, so 257 becomes 00 00 01 01.
			var length = buffer.Length + (prefix == null ? 0 : prefix.Length) + (suffix == null ? 0 : suffix.Length);

			stream.WriteByte((byte)((length >> 24) & 0xFF));
			stream.WriteByte((byte)((length >> 16) & 0xFF));
			stream.WriteByte((byte)((length >>  8) & 0xFF));
			stream.WriteByte((byte)((length >>  0) & 0xFF));

			if (prefix != null) stream.Write(prefix, 0, prefix.Length);
			stream.Write(buffer, 0, buffer.Length);
			if (suffix != null) stream.Write(suffix, 0, suffix.Length);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ExportPublicKeyFromPrivate(string privKey)
		{
			// LoadParameters requires the IsPrivate flag here, so a public blob gives null
			// parameters and therefore a null result.
			return ExportPublicKeyString(LoadParameters(privKey, true));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] ExportPublicKeyFromPrivate(byte[] privKey)
		{
			return ExportPublicKey(LoadParameters(privKey, true));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ExportPublicKeyString(RSAParameters? param)
		{
			try
			{
				return Convert.ToBase64String(ExportPublicKey(param));
			}
			catch
			{
				// Also reached when param is null, because ExportPublicKey then returns null and
				// Base64 conversion of null throws.
				return null;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] ExportPublicKey(RSAParameters? param)
		{
			if (param == null) return null;

			using (var stream = new MemoryStream())
			{
				// Marker byte that LoadParameters requires first; the None byte after it is
				// skipped on load, and the IsPublic byte is the flag.
				stream.WriteByte(1);

				stream.WriteByte((byte)RSAKeyFlags.None);
				stream.WriteByte((byte)RSAKeyFlags.IsPublic);

				// Exponent then modulus, the same order that opens the private blob, which is why
				// a private blob can also be read as a public one.
				stream.WriteBuffer(param.Value.Exponent);
				stream.WriteBuffer(param.Value.Modulus);

				return stream.ToArray();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ExportPrivateKeyString(RSAParameters param)
		{
			try
			{
				return Convert.ToBase64String(ExportPrivateKey(param));
			}
			catch
			{
				return null;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] ExportPrivateKey(RSAParameters param)
		{
			using (var stream = new MemoryStream())
			{
				stream.WriteByte(1);

				stream.WriteByte((byte)RSAKeyFlags.None);
				stream.WriteByte((byte)RSAKeyFlags.IsPrivate);

				// Fields carry no names, so this order must match LoadParameters exactly:
				// Exponent, Modulus, D, P, Q, InverseQ, DP, DQ.
				stream.WriteBuffer(param.Exponent);
				stream.WriteBuffer(param.Modulus);
				stream.WriteBuffer(param.D);
				stream.WriteBuffer(param.P);
				stream.WriteBuffer(param.Q);
				stream.WriteBuffer(param.InverseQ);
				stream.WriteBuffer(param.DP);
				stream.WriteBuffer(param.DQ);

				return stream.ToArray();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static RSAParameters? LoadParameters(string key, bool IsPrivate)
		{
			// Null, empty or whitespace keys give null. Malformed Base64 throws FormatException,
			// which this overload does not catch.
			if (string.IsNullOrWhiteSpace(key)) return null;

			return LoadParameters(Convert.FromBase64String(key), IsPrivate);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static RSAParameters? LoadParameters(byte[] key, bool IsPrivate)
		{
			RSAParameters? parameters;

			try
			{
				if (key == null) return parameters = null;

				using (var stream = new MemoryStream(key))
				{
					// ReadByte returns -1 at end of stream, and the cast turns it into 255, so an
					// empty blob also fails this check and returns null.
					if((byte)stream.ReadByte() != 1) return null;
					// The second byte is always None on export and is not checked.
					stream.ReadByte();

					var flags = (RSAKeyFlags)stream.ReadByte();

					// Only private loading checks the flag; the exception thrown here is caught
					// below and becomes null. Public loading accepts any flag.
					if(IsPrivate)
					{
						if(!flags.HasFlag(RSAKeyFlags.IsPrivate)) throw new Exception("Key is not a private key");
					}

					// An exception while reading any field is caught below and yields null.
					var param = new RSAParameters
					{
						Exponent = stream.ReadBuffer(1024),
						Modulus = stream.ReadBuffer(102400),
					};

					if (IsPrivate)
					{
						param.D = stream.ReadBuffer(102400);
						param.P = stream.ReadBuffer(102400);
						param.Q = stream.ReadBuffer(102400);
						param.InverseQ = stream.ReadBuffer(102400);
						param.DP = stream.ReadBuffer(102400);
						param.DQ = stream.ReadBuffer(102400);
					}

					parameters = param;
				}
			}
			catch { parameters = null; }

			return parameters;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] Encrypt(string publicKey, byte[] data)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(publicKey)) return null;
				var key = Convert.FromBase64String(publicKey);

				if (key == null) return null;

				return Encrypt(key, data);
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] Encrypt(byte[] publicKey, byte[] data)
		{
			if (publicKey == null) return null;

			try
			{
				var parameters = LoadParameters(publicKey, false);
				if(parameters == null) return null;

				// The provider is built with the size derived from the modulus, and the loaded
				// parameters then replace its key.
				using (var RSA = new RSACryptoServiceProvider((int)getKeySizeFromParameters(parameters.Value)) { PersistKeyInCsp = false })
				{
					RSA.ImportParameters(parameters.Value);

					// Hybrid scheme: the data is AES-encrypted under a fresh 32-byte random key,
					// and only that key is RSA-encrypted, with PKCS#1 v1.5 padding because the
					// OAEP argument is false.
					var key = Tools.GenerateRandomBuffer(32);

					var enc_data = Symmetric.EncryptBytes_AES(data, key);
					var enc_key = RSA.Encrypt(key, false);

					// Output layout is two big-endian bytes giving the encrypted key's length,
					// then the encrypted key, then the AES output. With a 2048-bit key the header
					// is 01 00 and the AES part starts at offset 258.
					var keyLen = enc_key.Length;
					var result = new byte[keyLen + enc_data.Length + 2];

					result[0] = (byte)((keyLen >> 8) & 0xFF);
					result[1] = (byte)((keyLen     ) & 0xFF);

					Buffer.BlockCopy(enc_key, 0, result, 2, keyLen);
					Buffer.BlockCopy(enc_data, 0, result, 2 + keyLen, enc_data.Length);

					return result;
				}
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] Decrypt(string privateKey, byte[] enc_data)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(privateKey)) return null;
				var key = Convert.FromBase64String(privateKey);

				if (key == null) return null;

				return Decrypt(key, enc_data);
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] Decrypt(byte[] privateKey, byte[] enc_data)
		{
			if (privateKey == null || privateKey.Length == 0) return null;

			try
			{
				var parameters = LoadParameters(privateKey, true);
				if(parameters == null) return null;

				using (var RSA = new RSACryptoServiceProvider((int)getKeySizeFromParameters(parameters.Value)) { PersistKeyInCsp = false })
				{
					RSA.ImportParameters(parameters.Value);

					// Reads the two-byte length written by Encrypt. Input shorter than the header,
					// or a key that does not match, throws and gives null.
					var keyLen = (enc_data[0] << 8) + (enc_data[1] << 0);
					var enc_key = new byte[keyLen];

					Buffer.BlockCopy(enc_data, 2, enc_key, 0, keyLen);

					var key = RSA.Decrypt(enc_key, false);

					var headerLen = 2 + keyLen;

					// AES decryption covers everything after the header, which for a 2048-bit key
					// is offset 258 to the end.
					return Symmetric.DecryptBytes_AES(enc_data, key, headerLen, enc_data.Length - headerLen);
				}
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] RSAEncrypt(string publicKey, byte[] data)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(publicKey)) return null;
				var key = Convert.FromBase64String(publicKey);

				if (key == null) return null;

				return RSAEncrypt(key, data);
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] RSAEncrypt(byte[] publicKey, byte[] data)
		{
			if (publicKey == null) return null;

			try
			{
				var parameters = LoadParameters(publicKey, false);
				if(parameters == null) return null;

				using (var RSA = new RSACryptoServiceProvider((int)getKeySizeFromParameters(parameters.Value)) { PersistKeyInCsp = false })
				{
					RSA.ImportParameters(parameters.Value);

					// Encrypts the data itself as one RSA block with PKCS#1 v1.5 padding, so it
					// may be at most the modulus length minus 11 bytes; longer input throws and
					// gives null.
					var enc_data = RSA.Encrypt(data, false);

					return enc_data;
				}
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] RSADecrypt(string privateKey, byte[] enc_data)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(privateKey)) return null;
				var key = Convert.FromBase64String(privateKey);

				if (key == null) return null;

				return RSADecrypt(key, enc_data);
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] RSADecrypt(byte[] privateKey, byte[] enc_data)
		{
			if (privateKey == null || privateKey.Length == 0) return null;

			try
			{
				var parameters = LoadParameters(privateKey, true);
				if(parameters == null) return null;

				using (var RSA = new RSACryptoServiceProvider((int)getKeySizeFromParameters(parameters.Value)) { PersistKeyInCsp = false })
				{
					RSA.ImportParameters(parameters.Value);

					// Reverses RSAEncrypt only; output of Encrypt carries a header and an AES part
					// and does not decrypt here.
					var data = RSA.Decrypt(enc_data, false);

					return data;
				}
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool VerifyDataStr(string publicKey, string data, string signature, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			try
			{
				// Checks run left to right and short-circuit, so null or blank inputs return false
				// before any decoding. Only a bad Base64 signature raises FormatException here,
				// and it maps to false.
				return string.IsNullOrWhiteSpace(publicKey) == false && data != null && string.IsNullOrWhiteSpace(signature) == false &&
						VerifyData(publicKey, Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signature), HashAlgo);
			}
			catch (FormatException) { return false; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool VerifyDataStr(byte[] publicKey, string data, string signature, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			try
			{
				return publicKey != null && data != null && string.IsNullOrWhiteSpace(signature) == false &&
						VerifyData(publicKey, Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signature), HashAlgo);
			}
			catch (FormatException) { return false; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool VerifyDataStr(byte[] publicKey, string data, byte[] signature, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			return publicKey != null && data != null && signature != null &&
					VerifyData(publicKey, Encoding.UTF8.GetBytes(data), signature, HashAlgo);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool VerifyData(string publicKey, byte[] data, byte[] signature, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(publicKey) || signature == null) return false;
				var key = Convert.FromBase64String(publicKey);

				if (key == null) return false;

				return VerifyData(key, data, signature, HashAlgo);
			}
			catch { return false; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool VerifyData(byte[] publicKey, string data, byte[] signature, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			// A null publicKey is passed on, and the byte[] overload returns false for it.
			return data != null && signature != null &&
				   VerifyData(publicKey, Encoding.UTF8.GetBytes(data), signature, HashAlgo);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool VerifyData(byte[] publicKey, byte[] data, byte[] signature, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			if(publicKey == null || signature == null) return false;

			try
			{
				var parameters = LoadParameters(publicKey, false);
				if(parameters == null) return false;

				using (var RSA = new RSACryptoServiceProvider((int)getKeySizeFromParameters(parameters.Value)) { PersistKeyInCsp = false })
				{
					RSA.ImportParameters(parameters.Value);

					// Picks the hash by comparing against the three supported values; any other
					// value asserts through DebugEx and returns false.
					if(HashAlgo == Hashing.SHA.SHA_1)
					{
						using (var SHA = System.Security.Cryptography.SHA1.Create())
						{
							return RSA.VerifyData(data, SHA, signature);
						}
					}

					if(HashAlgo == Hashing.SHA.SHA_256)
					{
						using (var SHA = System.Security.Cryptography.SHA256.Create())
						{
							return RSA.VerifyData(data, SHA, signature);
						}
					}

					if(HashAlgo == Hashing.SHA.SHA_512)
					{
						using (var SHA = System.Security.Cryptography.SHA512.Create())
						{
							return RSA.VerifyData(data, SHA, signature);
						}
					}

					DebugEx.Assert("Unknown hash algorithm");

					return false;
				}
			}
			catch { return false; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string SignDataStr(string privateKey, string data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			// Only null is rejected here. Blank or malformed Base64 keys are handled by the string
			// SignData overload, whose null result gives null instead of a Base64 string.
			if(privateKey != null && data != null)
			{
				var signed = SignData(privateKey, Encoding.UTF8.GetBytes(data), HashAlgo);
				return signed != null ? Convert.ToBase64String(signed) : null;
			}

			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string SignDataStr(byte[] privateKey, string data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			if(privateKey != null && data != null)
			{
				var signed = SignData(privateKey, Encoding.UTF8.GetBytes(data), HashAlgo);
				return signed != null ? Convert.ToBase64String(signed) : null;
			}

			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] SignData(string privateKey, byte[] data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(privateKey)) return null;
				var key = Convert.FromBase64String(privateKey);

				if (key == null) return null;

				return SignData(key, data, HashAlgo);
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] SignData(byte[] privateKey, string data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			return data != null ? SignData(privateKey, Encoding.UTF8.GetBytes(data), HashAlgo) : null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] SignData(byte[] privateKey, byte[] data, Hashing.SHA HashAlgo = Hashing.SHA.SHA_512)
		{
			if(privateKey == null || privateKey.Length == 0) return null;

			try
			{
				var parameters = LoadParameters(privateKey, true);
				if(parameters == null) return null;

				using (var RSA = new RSACryptoServiceProvider((int)getKeySizeFromParameters(parameters.Value)) { PersistKeyInCsp = false })
				{
					RSA.ImportParameters(parameters.Value);
					RSA.PersistKeyInCsp = false;

					// Uses the same hash selection as VerifyData, so a signature must be checked
					// with the HashAlgo it was made with. An unsupported value gives null.
					if(HashAlgo == Hashing.SHA.SHA_1)
					{
						using (var SHA = System.Security.Cryptography.SHA1.Create())
						{
							return RSA.SignData(data, SHA);
						}
					}

					if(HashAlgo == Hashing.SHA.SHA_256)
					{
						using (var SHA = System.Security.Cryptography.SHA256.Create())
						{
							return RSA.SignData(data, SHA);
						}
					}

					if(HashAlgo == Hashing.SHA.SHA_512)
					{
						using (var SHA = System.Security.Cryptography.SHA512.Create())
						{
							return RSA.SignData(data, SHA);
						}
					}

					DebugEx.Assert("Unknown hash algorithm");

					return null;
				}
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool IsPrivateKeyValid(string privKey)
		{
			if (string.IsNullOrWhiteSpace(privKey)) return false;

			try
			{
				// The key counts as valid only if three checks pass: the blob parses as a private
				// key, a public key can be derived from it, and three bytes sent through
				// RSAEncrypt with that public key and RSADecrypt with the private key come back
				// unchanged.
				var parameters = LoadParameters(privKey, true);

				if (parameters == null) throw new Exception("Invalid key detected");

				var pubKey = ExportPublicKeyFromPrivate(privKey);
				if (pubKey == null) throw new Exception("Invalid key detected");

				// If RSAEncrypt returns null, RSADecrypt receives null, its catch returns null,
				// and the key is reported invalid.
				var d = RSADecrypt(privKey, RSAEncrypt(pubKey, new byte[] { 0x00, 0x01, 0x02 }));

				if (d == null || d.Length != 3 || d[0] != 0x00 || d[1] != 0x01 || d[2] != 0x02) return false;

				return true;
			}
			catch { return false; }
		}
	}
}

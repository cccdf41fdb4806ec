/*
 * Encrypts and decrypts bytes and UTF-8 text with AES using a 32-byte key, and derives or
 * generates such keys. Text and string-key overloads convert to UTF-8 bytes and pass them to
 * EncryptBytes_AES or DecryptBytes_AES. Each call creates a fresh Aes instance with the platform
 * defaults, CBC mode with PKCS7 padding. Both sides take the IV from the first 16 key bytes, so
 * the ciphertext carries no IV and the two methods must derive it the same way.
 */
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Welbelio.Cryptography;

namespace Welbelio.Cryptography
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Symmetric
	{
		public const int KeySize = 32; //256bit

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] GetProperKeyFromString(string seed)
		{
			// A null seed falls back to the literal "empty" before hashing. The SHA-256 digest is
			// 32 bytes, matching KeySize, so Take keeps all of it.
			return Hashing.ComputeSha256_Binary(Encoding.UTF8.GetBytes(seed?.TrimOrNull() ?? "empty")).Take(KeySize).ToArray();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] GenerateRandomKey() => Tools.GenerateRandomBuffer(KeySize);

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] EncryptText_AES(string input, string key)
		{
			// A string key is used as its raw UTF-8 bytes and is not hashed, so it must encode to
			// exactly 32 bytes. Lengths other than 16, 24 or 32 make the Aes key setter throw;
			// GetProperKeyFromString turns arbitrary text into a key of the right size.
			return input == null ? null : EncryptBytes_AES(Encoding.UTF8.GetBytes(input), Encoding.UTF8.GetBytes(key));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] EncryptText_AES(string input, byte[] key)
		{
			return input == null ? null : EncryptBytes_AES(Encoding.UTF8.GetBytes(input), key);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] EncryptBytes_AES(byte[] input, string key)
		{
			return input == null ? null : EncryptBytes_AES(input, Encoding.UTF8.GetBytes(key));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] EncryptBytes_AES(byte[] input, byte[] key)
		{
			if (input == null)
				return null;
			DebugEx.Assert(key.Length == KeySize, "key must be KeySize bytes");
			using Aes myAes = Aes.Create();
			myAes.Key = key;
			myAes.IV = key.Take(16).ToArray();
			using var encryptor = myAes.CreateEncryptor(myAes.Key, myAes.IV);
			// PKCS7 padding always adds at least one byte up to the next multiple of 16, so 20
			// input bytes encrypt to 32 and 16 input bytes also encrypt to 32.
			return encryptor.TransformFinalBlock(input, 0, input.Length);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string DecryptText_AES(byte[] input, string key)
		{
			if (input == null)
				return null;
			byte[] decrypted = DecryptBytes_AES(input, Encoding.UTF8.GetBytes(key));
			return decrypted == null ? null : Encoding.UTF8.GetString(decrypted);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string DecryptText_AES(byte[] input, byte[] key)
		{
			if (input == null)
				return null;
			byte[] decrypted = DecryptBytes_AES(input, key);
			return decrypted == null ? null : Encoding.UTF8.GetString(decrypted);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] DecryptBytes_AES(byte[] input, string key)
		{
			return input == null ? null : DecryptBytes_AES(input, Encoding.UTF8.GetBytes(key));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] DecryptBytes_AES(byte[] input, byte[] key, int offset = 0, int? len = default)
		{
			if (input == null)
				return null;
			DebugEx.Assert(key.Length == KeySize, "key must be KeySize bytes");
			using Aes myAes = Aes.Create();
			myAes.Key = key;
			myAes.IV = key.Take(16).ToArray();
			using var decryptor = myAes.CreateDecryptor(myAes.Key, myAes.IV);
			// A wrong key or damaged ciphertext normally fails the padding check and returns null.
			// offset and len let a slice of a larger buffer be decrypted. Errors from setting the
			// key happen outside this try and still throw.
			try { return decryptor.TransformFinalBlock(input, offset, len ?? (input.Length - offset)); }
			catch { return null; }
		}
	}
}

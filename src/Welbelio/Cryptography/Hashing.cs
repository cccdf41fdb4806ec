/*
 * Computes SHA-256, SHA-512 and MD5 digests of strings, byte ranges and files, returning either
 * raw bytes or hexadecimal text. String overloads encode their input as UTF-8 and pass it to the
 * byte overloads. Those call the _Binary methods, and the SHA hex wrappers format the fixed-length
 * digest as uppercase hex through the ByteArrayToHex helpers and the shared hexChars table. Every
 * path reports bad input or any thrown exception as null rather than passing it on, so callers
 * must check for null. ExtraTimesToHash hashes the digest again after the first pass.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Welbelio.Cryptography;

namespace Welbelio.Cryptography
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Hashing
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ComputeSha256(string str, int ExtraTimesToHash = 0)
		{
			// A null string yields null, while an empty string hashes zero bytes and still returns
			// a full 64-character digest.
			return str is null ? null : ComputeSha256(Encoding.UTF8.GetBytes(str), ExtraTimesToHash: ExtraTimesToHash);
		}

		/// <summary>SHA-256 of only the first bytesToConsume bytes of the UTF-8 text.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ComputeSha256(string str, int? bytesToConsume, int ExtraTimesToHash = 0)
		{
			if (str is null) return null;
			var bytes = Encoding.UTF8.GetBytes(str);
			// The limit is clamped to the encoded length, so asking for 10 bytes of "héllo", which
			// UTF-8 encodes as 6 bytes, hashes all 6. A null limit hashes the whole text, and a
			// negative one ends as null through the catch.
			return ComputeSha256(bytes, 0, bytesToConsume is null ? null : Math.Min(bytesToConsume.Value, bytes.Length), ExtraTimesToHash);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ComputeSha256(byte[] buffer, int offset = 0, int? count = default, int ExtraTimesToHash = 0)
		{
			try
			{
				byte[] hash = ComputeSha256_Binary(buffer, offset, count, ExtraTimesToHash);
				if (hash == null)
					return null;

				// A SHA-256 digest is 32 bytes and each byte becomes two hex characters, so 64
				// chars fit on the stack with no temporary array before the final string.
				Span<char> result = stackalloc char[32 * 2];
				ByteArrayToHex32(result, hash);
				return result.ToString();
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] ComputeSha256_Binary(byte[] buffer, int offset = 0, int? count = default, int ExtraTimesToHash = 0)
		{
			try
			{
				// An offset equal to the length is allowed and, with no count, hashes an empty
				// range. A negative offset or a count past the end makes ComputeHash throw, which
				// the catch turns into null.
				if (buffer == null || offset > buffer.Length)
					return null;

				using var hasher = SHA256.Create();
				byte[] hash = hasher.ComputeHash(buffer, offset, count ?? (buffer.Length - offset));
				// Each extra round hashes the previous digest, not the input, so ExtraTimesToHash
				// = 2 returns SHA256(SHA256(SHA256(data))). Zero or a negative value leaves a
				// single pass.
				for (int i = 0; i < ExtraTimesToHash; i++)
					hash = hasher.ComputeHash(hash, 0, hash.Length);
				return hash;
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ComputeSha512(this string str, int ExtraTimesToHash = 0)
		{
			// Declared as an extension on string, so text.ComputeSha512() also works; null in
			// gives null out.
			return str is null ? null : ComputeSha512(Encoding.UTF8.GetBytes(str), ExtraTimesToHash: ExtraTimesToHash);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ComputeSha512(byte[] buffer, int offset = 0, int? count = default, int ExtraTimesToHash = 0)
		{
			try
			{
				byte[] hash = ComputeSha512_Binary(buffer, offset, count, ExtraTimesToHash);
				if (hash == null)
					return null;

				// SHA-512 digests are 64 bytes, giving 128 hex characters.
				Span<char> result = stackalloc char[64 * 2];
				ByteArrayToHex64(result, hash);
				return result.ToString();
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] ComputeSha512_Binary(byte[] buffer, int offset = 0, int? count = default, int ExtraTimesToHash = 0)
		{
			try
			{
				if (buffer == null || offset > buffer.Length)
					return null;

				using var hasher = SHA512.Create();
				byte[] hash = hasher.ComputeHash(buffer, offset, count ?? (buffer.Length - offset));
				for (int i = 0; i < ExtraTimesToHash; i++)
					hash = hasher.ComputeHash(hash, 0, hash.Length);
				return hash;
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static async Task<string> ComputeSha512_File(string filename)
		{
			// A null digest, from a missing file or a read error, passes through ?. as null
			// instead of reaching ToHexString.
			return (await ComputeSha512_File_Binary_Async(filename))?.ToHexString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static async Task<byte[]> ComputeSha512_File_Binary_Async(string filename)
		{
			try
			{
				// Blank names and missing files return null up front. A file that disappears or is
				// locked between this check and the open makes the constructor throw, which is
				// also caught as null.
				if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
					return null;

				using var hasher = SHA512.Create();
				// FileShare.Read lets other processes read the file at the same time, but makes
				// the open fail if one already holds it for writing.
				await using FileStream fileStream = new FileStream(
					path: filename,
					mode: FileMode.Open,
					access: FileAccess.Read,
					share: FileShare.Read);
				// ComputeHash reads the stream to its end synchronously; the only awaited step is
				// the asynchronous disposal of the stream.
				return hasher.ComputeHash(fileStream);
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string Compute_MD5(string input, string separator = null)
		{
			// Unlike the SHA overloads, an empty string returns null here rather than the digest
			// of zero bytes.
			return string.IsNullOrEmpty(input) ? null : Compute_MD5(Encoding.UTF8.GetBytes(input), separator);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string Compute_MD5(byte[] input, string separator = null)
		{
			try
			{
				if (input == null)
					return null;
				try
				{
					using var hasher = MD5.Create();
					// The separator is handed to ToHexString unchanged.
					return hasher.ComputeHash(input).ToHexString(separator);
				}
				catch { return null; }
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static async Task<string> MD5_File_Async(string filename)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
					return null;
				try
				{
					using var md5 = MD5.Create();
					await using FileStream fileStream = new FileStream(
						path: filename,
						mode: FileMode.Open,
						access: FileAccess.Read,
						share: FileShare.Read);
					return md5.ComputeHash(fileStream).ToHexString();
				}
				catch { return null; }
			}
			catch { return null; }
		}

		/// <summary>
		/// Index n holds the uppercase hex digit for a nibble of value n; both ByteArrayToHex
		/// helpers read it.
		/// </summary>
		private const string hexChars = "0123456789ABCDEF";

		[EditorBrowsable(EditorBrowsableState.Never)]
		public enum SHA
		{
			SHA_1,
			SHA_256,
			SHA_512
		}

		/// <summary>
		/// bytes must hold at least 32 entries and hexSpan at least 64, or the indexer throws. The
		/// only caller passes a SHA-256 digest and a 64-char stack buffer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static void ByteArrayToHex32(Span<char> hexSpan, ReadOnlySpan<byte> bytes)
		{
			ReadOnlySpan<char> hexChars = Hashing.hexChars.AsSpan();
			for (int i = 0; i < 32; i++)
			{
				byte b = bytes[i];
				// The high nibble is written first, so 0xA7 writes 'A' then '7' and the text reads
				// in byte order.
				hexSpan[i * 2] = hexChars[b >> 4];
				hexSpan[i * 2 + 1] = hexChars[b & 0x0F];
			}
		}

		/// <summary>
		/// Works like ByteArrayToHex32 but turns 64 input bytes into 128 characters, matching a
		/// SHA-512 digest.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static void ByteArrayToHex64(Span<char> hexSpan, ReadOnlySpan<byte> bytes)
		{
			ReadOnlySpan<char> hexChars = Hashing.hexChars.AsSpan();
			for (int i = 0; i < 64; i++)
			{
				byte b = bytes[i];
				hexSpan[i * 2] = hexChars[b >> 4];
				hexSpan[i * 2 + 1] = hexChars[b & 0x0F];
			}
		}
	}
}

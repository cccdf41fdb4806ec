/*
 * Converts OpenSSH public-key text for RSA and NIST-curve ECDSA keys into the export string of the
 * Asymmetric classes. DecodeSshPublicKey reduces the text to its base64 blob and picks a decoder
 * by the algorithm prefix. DecodeSshRsaKey and DecodeSshEcdsaKey then walk the blob as a series of
 * big-endian length-prefixed fields, using the ReadInt32 and ReadBuffer stream helpers. All
 * decoders return null on malformed input instead of throwing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Welbelio.Cryptography.Asymmetric;

namespace Welbelio.Cryptography
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class SshKey
	{
		// See RFC 4253, section 6.6.
		public const string SSH_RSA_ALGO = "ssh-rsa";
		/// <summary>
		/// This prefix is shared by all three curve names below. DecodeSshPublicKey checks only the
		/// prefix and leaves the exact curve to DecodeSshEcdsaKey.
		/// </summary>
		public const string SSH_ECDSA_ALGO = "ecdsa-sha2";

		public const string SSH_ECDSA_NISTP256_ALGO = "ecdsa-sha2-nistp256";
		public const string SSH_ECDSA_NISTP384_ALGO = "ecdsa-sha2-nistp384";
		public const string SSH_ECDSA_NISTP521_ALGO = "ecdsa-sha2-nistp521";

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string DecodeSshPublicKey(string key, out string comment)
		{
			comment = null;

			try
			{
				// remove spaces and empty lines
				if (string.IsNullOrWhiteSpace(key))
					return null;

				// Lines starting with "---" are dropped, so BEGIN/END framing lines are ignored.
				// The rest are joined with no separator, which rebuilds a base64 body wrapped over
				// several lines; spaces inside a single line are kept.
				var lines = key.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
							   .Where(l => !l.StartsWith("---"))
							   .Select(l => l.TrimOrNull())
							   .WhereNotNullOrWhitespace();

				string algo = string.Join(string.Empty, lines).TrimOrNull();
				if (algo == null)
					return null;

				bool isRSA;
				// The RSA test needs a space after ssh-rsa, while the ECDSA test matches any text
				// that begins with ecdsa-sha2. Anything else returns null.
				if (algo.StartsWithInvariant(SSH_RSA_ALGO + " "))
					isRSA = true;
				else if (algo.StartsWithInvariant(SSH_ECDSA_ALGO))
					isRSA = false;
				else
					return null;

				// remove algorithm name, then split key data and comment
				string tmp_line = algo.RightOf(" ", 1, true, true).Trim();
				algo = tmp_line.LeftOf(" ", 1, 0, true).Trim();
				// comment is assigned only here, so any failure before this point leaves it null.
				comment = tmp_line.RightOf(" ", 1, true, true).Trim();

				// Invalid base64 throws FormatException, which the outer catch reports as null.
				byte[] keyblob = Convert.FromBase64String(algo);

				if (isRSA)
					return Asymmetric.RSA.ExportPublicKeyString(DecodeSshRsaKey(keyblob));
				else
					return Asymmetric.ECDSA.ExportPublicKeyString(DecodeSshEcdsaKey(keyblob));
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static RSAParameters? DecodeSshRsaKey(byte[] keyblob)
		{
			try
			{
				if (keyblob == null)
					return null;
				byte[] modulus, exponent;
				using var stream = new MemoryStream(keyblob);
				// The blob begins with the algorithm name, stored as a 4-byte big-endian length
				// and then its bytes. Names longer than 100 bytes are refused before any
				// allocation, and a negative length makes the array allocation throw into the
				// catch.
				int len = stream.ReadInt32();
				if (len > 100)
					return null;
				string is_for = Encoding.UTF8.GetString(stream.ReadBuffer(len));
				if (is_for != SshKey.SSH_RSA_ALGO)
					return null;
				// SSH RSA blobs store the exponent before the modulus.
				exponent = stream.ReadBuffer(stream.ReadInt32());
				modulus = stream.ReadBuffer(stream.ReadInt32());
				// The SSH mpint form adds a leading 0x00 when the top bit is set. A 2048-bit
				// modulus therefore arrives as 257 bytes starting with zero and is trimmed to 256
				// here, while the exponent is kept as read.
				return new RSAParameters
				{
					Exponent = exponent,
					Modulus = modulus[0] != 0 ? modulus : modulus.Skip(1).ToArray()
				};
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ECParameters? DecodeSshEcdsaKey(byte[] keyblob)
		{
			try
			{
				if (keyblob == null)
					return null;
				byte[] X, Y;
				ECCurve curve;
				using var stream = new MemoryStream(keyblob);
				int len = stream.ReadInt32();
				if (len > 100)
					return null;
				string is_for = Encoding.UTF8.GetString(stream.ReadBuffer(len));
				if (is_for == SshKey.SSH_ECDSA_NISTP256_ALGO)
					curve = ECCurve.NamedCurves.nistP256;
				else if (is_for == SshKey.SSH_ECDSA_NISTP384_ALGO)
					curve = ECCurve.NamedCurves.nistP384;
				else if (is_for == SshKey.SSH_ECDSA_NISTP521_ALGO)
					curve = ECCurve.NamedCurves.nistP521;
				else
					return null;
				// Skips the curve identifier field that follows the algorithm name.
				_ = stream.ReadBuffer(stream.ReadInt32());
				// The point field starts with one format byte, which is dropped without a check.
				// The rest holds X then Y of equal length, so a 65-byte nistp256 field leaves 64
				// bytes, split into two 32-byte coordinates.
				byte[] dotPoint = stream.ReadBuffer(stream.ReadInt32())[1..];
				int lenXY = dotPoint.Length / 2;
				X = dotPoint[..lenXY];
				Y = dotPoint[lenXY..];
				return new ECParameters
				{
					Curve = curve,
					Q = new ECPoint
					{
						X = X,
						Y = Y
					}
				};
			}
			catch { return null; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int ReadInt32(this Stream stream)
		{
			// Big-endian, so bytes 00 00 01 00 give 256. At the end of the stream every ReadByte
			// returns -1, and ORing the shifted -1 values yields -1, which makes the next
			// ReadBuffer allocation throw.
			return (stream.ReadByte() << 24) | (stream.ReadByte() << 16) | (stream.ReadByte() << 8) | stream.ReadByte();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int ReadInt32(this byte[] stream, int offset = 0)
		{
			// Reads the same big-endian order from a byte array; offset through offset+3 must be
			// in range.
			return (stream[offset] << 24) | (stream[offset + 1] << 16) | (stream[offset + 2] << 8) | stream[offset + 3];
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void WriteInt32(this Stream stream, int value, int? AtPos = default)
		{
			long currentPos = stream.Position;
			// AtPos is compared with null, so position 0 still counts as given. When set, the
			// value is written there and the original position is restored, which lets a length
			// placeholder be filled in after later writes.
			if (AtPos != default)
				stream.Position = AtPos.Value;
			stream.WriteByte((byte)((value >> 24) & 0xFF));
			stream.WriteByte((byte)((value >> 16) & 0xFF));
			stream.WriteByte((byte)((value >> 8) & 0xFF));
			stream.WriteByte((byte)(value & 0xFF));
			if (AtPos != default)
				stream.Position = currentPos;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private static byte[] ReadBuffer(this Stream stream, int len)
		{
			byte[] buf = new byte[len];
			// Makes a single Read call; if fewer than len bytes remain, the tail of buf stays zero
			// instead of the call failing.
			stream.Read(buf, 0, len);
			return buf;
		}
	}
}

/*
 * Provides random values and strings from the system cryptographic generator, builds deterministic
 * GUIDs from text, and reads the algorithm tag of an encoded asymmetric key. Each random helper
 * draws fresh bytes from RandomNumberGenerator on every call and shapes them into integers, base64
 * text or characters from a given set; they share no state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Welbelio.Cryptography.Asymmetric;

namespace Welbelio.Cryptography
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Tools
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Algorithm GetAsymmetricAlgorithm(string key)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(key))
					return Algorithm.None;

				// Invalid base64 throws FormatException, which the catch turns into
				// Algorithm.None.
				var buffer = Convert.FromBase64String(key);
				if (buffer == null)
					return Algorithm.None;

				return GetAsymmetricAlgorithm(buffer);
			}
			catch { return Algorithm.None; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Algorithm GetAsymmetricAlgorithm(byte[] key)
		{
			// The first byte of the key is cast directly, so a byte value with no matching
			// Algorithm member still comes back as that number.
			return key == null || key.Length < 1 ? Algorithm.None : (Algorithm)key[0];
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GenerateRandomBase64(int length)
		{
			// Each base64 character carries 6 bits, so ceil(6*length/8) bytes always encode to at
			// least length characters. For length 10 this draws 8 bytes, which encode to 12
			// characters, become 11 after the '=' padding is dropped, and are then cut to 10. '+'
			// and '/' become '-' and '_'.
			string encoded = Convert.ToBase64String(RandomNumberGenerator.GetBytes((int)Math.Ceiling(6 * length / 8.0)))
				.TrimEnd('=')
				.Replace('+', '-')
				.Replace('/', '_');
			return encoded.Length > length ? encoded[..length] : encoded;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] GenerateRandomBuffer(int length)
		{
			return RandomNumberGenerator.GetBytes(length);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int GenerateRandomInt32()
		{
			// Four random bytes cover the whole int range, negative values included.
			return BitConverter.ToInt32(GenerateRandomBuffer(4), 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static uint GenerateRandomUInt32()
		{
			return BitConverter.ToUInt32(GenerateRandomBuffer(4), 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static long GenerateRandomInt64()
		{
			return BitConverter.ToInt64(GenerateRandomBuffer(8), 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ulong GenerateRandomUInt64()
		{
			return BitConverter.ToUInt64(GenerateRandomBuffer(8), 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GenerateRandomString(int length, IReadOnlyList<char> CharacterSet)
		{
			int charSetCount = CharacterSet.Count;
			byte[] buffer = RandomNumberGenerator.GetBytes(length);
			var sb = new StringBuilder(length);
			for (int i = 0; i < length; i++)
				sb.Append(CharacterSet[buffer[i] % charSetCount]);
			return sb.ToString();
		}

		/// <summary>
		/// When both flags are false, the lowercase check fails and MathTools.AlphaNumericUpper is
		/// used.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GenerateRandomAlphaNumericString(int length, bool useUpperCase = true, bool useLowCase = true) => 
			(useUpperCase && useLowCase) ? GenerateRandomString(length, MathTools.AlphaNumeric) : 
			GenerateRandomString(length, useLowCase ? MathTools.AlphaNumericLower : MathTools.AlphaNumericUpper);

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Guid GenerateGUID(string seed)
		{
			byte[] StringBytes;
			using (var sha256 = SHA256.Create())
				StringBytes = (sha256.ComputeHash(Encoding.UTF8.GetBytes(seed ?? string.Empty))).Take(16).ToArray();
			// The high nibble of byte 7 is forced to 5. The Guid byte constructor stores the third
			// group little-endian, so this byte is printed first in that group and the text form
			// shows version 5.
			StringBytes[7] = (byte)(0x50 | StringBytes[7] & 0x0f);
			StringBytes[8] = (byte)(0x280 | StringBytes[8] & 0x3f);
			return new Guid(StringBytes);
		}
	}
}

/*
 * Derives password hashes by running many rounds that chain SHA-512 and SHA-256 over a trimmed
 * password wrapped in fixed prefix and suffix strings, and checks that a password meets length and
 * character-class rules. The hash comes from one call or from two phases, where phase 2 resumes at
 * the round index where phase 1 stops, so both routes give the same value.
 */
using System.ComponentModel;
using Welbelio;

namespace Welbelio.Glow.API.Internal.Lighthouse
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Helpers
	{
		public const string PreservePasswordToken = "----preserve-password----"; //when used as a password, the password hash will not change on the lighthouse.

		/// <summary>
		/// Runs rounds 0 to 9 only. Each round takes SHA-512 of the round index plus the current
		/// value, then SHA-256 of the index, the current value and that digest. Null or whitespace
		/// input gives null, and trimming makes " Pass1! " and "Pass1!" hash alike.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string? PasswordHashPhase1(string? password)
		{
			if (string.IsNullOrWhiteSpace(password)) return null;

			string retHash = ("<SALT_PREFIX>" + password?.Trim() + "<SALT_SUFFIX>");
			for (int i = 0; i < 10; ++i)
			{
				string hash1 = Cryptography.Hashing.ComputeSha512(i + retHash, 10);
				retHash = Cryptography.Hashing.ComputeSha256(i + retHash + hash1, 10);
			}

			return retHash;
		}

		/// <summary>
		/// Continues the same round formula from index 10 through 9999, so
		/// PasswordHashPhase2(PasswordHashPhase1(p)) equals PasswordHash(p). That holds only while
		/// this start index matches phase 1's loop bound.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string? PasswordHashPhase2(string? hashedPass)
		{
			if (string.IsNullOrWhiteSpace(hashedPass)) return null;
			
			for (int i = 10; i < 10000; ++i)
			{
				string hash1 = Cryptography.Hashing.ComputeSha512(i + hashedPass, 10);
				hashedPass = Cryptography.Hashing.ComputeSha256(i + hashedPass + hash1, 10);
			}

			return hashedPass;
		}

		/// <summary>
		/// All 10,000 rounds in one call, with the same trimming and null rules as the two phases.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string? PasswordHash(string? password)
		{
			if (string.IsNullOrWhiteSpace(password)) return null;

			string retHash = ("<SALT_PREFIX>" + password?.Trim() + "<SALT_SUFFIX>");
			for (int i = 0; i < 10000; ++i)
			{
				string hash1 = Cryptography.Hashing.ComputeSha512(i + retHash, 10);
				retHash = Cryptography.Hashing.ComputeSha256(i + retHash + hash1, 10);
			}

			return retHash;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool CheckPasswordStrength(string? password, out string errorMsg)
		{
			// Set before any check so the out value is assigned on every return, including a true
			// result.
			errorMsg = "Password strength is insufficient. (must be 8 characters or more, include upper and lower case characters, at least one number and at least one symbol)";
			password = password?.Trim();
			if (password == null || password.Length < 8) return false;

			int lowercase = 0, upperCase = 0, symbols = 0, numbers = 0;
			// Each character counts in at most one class, with symbol or punctuation tested first;
			// whitespace and other characters add to the length only. "Abcdef1!" gives 5 lower, 1
			// upper, 1 number and 1 symbol, so it passes.
			foreach (var c in password)
			{
				if (char.IsSymbol(c) || char.IsPunctuation(c))
					symbols++;
				else if (char.IsLower(c))
					lowercase++;
				else if (char.IsUpper(c))
					upperCase++;
				else if (char.IsNumber(c))
					numbers++;
			}

			if (lowercase == 0 || upperCase == 0 || symbols == 0 || numbers == 0) return false;

			return true;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Constants
	{
		public const int QuantumSpaceDefaultGlobalRateLimit = 90_000;

		public readonly static TimespanEx PingInterval = TimespanEx.FromSeconds(5);
	}
}

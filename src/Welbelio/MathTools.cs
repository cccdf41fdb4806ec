using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Numerics;
using System.Security.Cryptography;

namespace Welbelio;

/// <summary>
/// Random numbers, cheap counters and small numeric helpers.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class MathTools
{
	public static readonly IReadOnlyList<char> AlphaNumeric = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789".ToCharArray();
	public static readonly IReadOnlyList<char> AlphaNumericLower = "abcdefghijklmnopqrstuvwxyz0123456789".ToCharArray();
	public static readonly IReadOnlyList<char> AlphaNumericUpper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".ToCharArray();

	#region random
	/// <summary>Non-negative random int.</summary>
	public static int GetRandomNumber() => Random.Shared.Next();

	/// <summary>Random int in [min, max).</summary>
	public static int GetRandomNumber(int min, int max) => max <= min ? min : Random.Shared.Next(min, max);

	/// <summary>Random float in [min, max).</summary>
	public static float GetRandomNumber(float min, float max) => min + (float)(Random.Shared.NextDouble() * ((double)max - min));

	public static uint GetRandomNumberUInt32() => (uint)Random.Shared.NextInt64(0, 1L + uint.MaxValue);

	public static long GetRandomNumberInt64() => Random.Shared.NextInt64();

	public static ulong GetRandomNumberUInt64()
	{
		Span<byte> buf = stackalloc byte[8];
		Random.Shared.NextBytes(buf);
		return BitConverter.ToUInt64(buf);
	}

	public static bool GetRandomBoolean() => Random.Shared.Next(2) == 1;

	/// <summary>Random string from a cryptographic source.</summary>
	public static string GenerateRandomAlphaNumericString(int length, bool useUpperCase = true, bool useLowCase = true)
		=> Cryptography.Tools.GenerateRandomAlphaNumericString(length, useUpperCase, useLowCase);
	#endregion

	#region approximated counters
	/// <summary>
	/// Increments a statistics counter without an interlocked operation: cheap, but concurrent
	/// increments may be lost. Returns the new value.
	/// </summary>
	public static int ApproximatedCount(ref this int counter) => ++counter;
	public static uint ApproximatedCount(ref this uint counter) => ++counter;
	public static long ApproximatedCount(ref this long counter) => ++counter;
	public static ulong ApproximatedCount(ref this ulong counter) => ++counter;
	#endregion

	public static void Swap<T>(ref T a, ref T b) => (a, b) = (b, a);

	/// <summary>Largest power of two not above value (1 for values below 2).</summary>
	public static int ClosestPower2Floor(int value) => value < 2 ? 1 : (int)(BitOperations.RoundUpToPowerOf2((uint)value + 1) >> 1);
}

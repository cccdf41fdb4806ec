using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbelio;

/// <summary>
/// Sums and averages that keep the selected value's own type (a sum of uint stays uint) and
/// averages that give a fallback for an empty sequence; Where2/GetUnique as the callers name them.
/// </summary>
public static partial class Extensions
{
	/// <summary>Bitwise OR of every value, starting from <paramref name="seed"/> (the seed for an empty sequence).</summary>
	public static long BitwiseOR(this IEnumerable<long> source, long seed) { foreach (var v in source) seed |= v; return seed; }

	public static int SumEx<T>(this IEnumerable<T> source, Func<T, int> selector) { int s = 0; foreach (var i in source) s += selector(i); return s; }
	public static uint SumEx<T>(this IEnumerable<T> source, Func<T, uint> selector) { uint s = 0; foreach (var i in source) s += selector(i); return s; }
	public static long SumEx<T>(this IEnumerable<T> source, Func<T, long> selector) { long s = 0; foreach (var i in source) s += selector(i); return s; }
	public static ulong SumEx<T>(this IEnumerable<T> source, Func<T, ulong> selector) { ulong s = 0; foreach (var i in source) s += selector(i); return s; }
	public static float SumEx<T>(this IEnumerable<T> source, Func<T, float> selector) { float s = 0; foreach (var i in source) s += selector(i); return s; }
	public static double SumEx<T>(this IEnumerable<T> source, Func<T, double> selector) { double s = 0; foreach (var i in source) s += selector(i); return s; }

	/// <summary>Sum; with <paramref name="saturate"/> it stops at MaxValue instead of wrapping around.</summary>
	public static uint SumEx<T>(this IEnumerable<T> source, Func<T, uint> selector, bool saturate) { ulong s = 0; foreach (var i in source) s += selector(i); return saturate && s > uint.MaxValue ? uint.MaxValue : (uint)s; }
	/// <summary>Sum; with <paramref name="saturate"/> it stops at MaxValue instead of wrapping around.</summary>
	public static ulong SumEx<T>(this IEnumerable<T> source, Func<T, ulong> selector, bool saturate) { ulong s = 0; foreach (var i in source) { var v = selector(i); s = saturate && ulong.MaxValue - s < v ? ulong.MaxValue : s + v; } return s; }
	/// <summary>Sum; with <paramref name="saturate"/> it stops at MaxValue instead of wrapping around.</summary>
	public static int SumEx<T>(this IEnumerable<T> source, Func<T, int> selector, bool saturate) { long s = 0; foreach (var i in source) s += selector(i); return saturate ? (int)Math.Clamp(s, int.MinValue, int.MaxValue) : (int)s; }
	/// <summary>Sum; with <paramref name="saturate"/> it stops at MaxValue instead of wrapping around.</summary>
	public static long SumEx<T>(this IEnumerable<T> source, Func<T, long> selector, bool saturate) { if (!saturate) return SumEx(source, selector); decimal s = 0; foreach (var i in source) s += selector(i); return (long)Math.Clamp(s, long.MinValue, long.MaxValue); }

	/// <summary>Sum starting from <paramref name="initial"/>; with <paramref name="saturate"/> it stops at MaxValue.</summary>
	public static uint SumEx<T>(this IEnumerable<T> source, Func<T, uint> selector, uint initial, bool saturate) { ulong s = initial; foreach (var i in source) s += selector(i); return saturate && s > uint.MaxValue ? uint.MaxValue : (uint)s; }
	/// <summary>Sum starting from <paramref name="initial"/>; with <paramref name="saturate"/> it stops at MaxValue.</summary>
	public static ulong SumEx<T>(this IEnumerable<T> source, Func<T, ulong> selector, ulong initial, bool saturate) { ulong s = initial; foreach (var i in source) { var v = selector(i); s = saturate && ulong.MaxValue - s < v ? ulong.MaxValue : s + v; } return s; }

	/// <summary>Sum starting from <paramref name="initial"/>.</summary>
	public static uint SumEx<T>(this IEnumerable<T> source, Func<T, uint> selector, uint initial) { uint s = initial; foreach (var i in source) s += selector(i); return s; }

	public static float AverageEx<T>(this IEnumerable<T> source, Func<T, float> selector, float emptyValue) { double s = 0; int n = 0; foreach (var i in source) { s += selector(i); n++; } return n == 0 ? emptyValue : (float)(s / n); }
	public static double AverageEx<T>(this IEnumerable<T> source, Func<T, double> selector, double emptyValue) { double s = 0; int n = 0; foreach (var i in source) { s += selector(i); n++; } return n == 0 ? emptyValue : s / n; }
	public static int AverageEx<T>(this IEnumerable<T> source, Func<T, int> selector, int emptyValue) { long s = 0; int n = 0; foreach (var i in source) { s += selector(i); n++; } return n == 0 ? emptyValue : (int)(s / n); }
	public static uint AverageEx<T>(this IEnumerable<T> source, Func<T, uint> selector, uint emptyValue) { ulong s = 0; int n = 0; foreach (var i in source) { s += selector(i); n++; } return n == 0 ? emptyValue : (uint)(s / (ulong)n); }
	public static long AverageEx<T>(this IEnumerable<T> source, Func<T, long> selector, long emptyValue) { decimal s = 0; int n = 0; foreach (var i in source) { s += selector(i); n++; } return n == 0 ? emptyValue : (long)(s / n); }
	/// <summary>The mean instant of the selected DateTimes (kind of the first one).</summary>
	public static DateTime AverageEx<T>(this IEnumerable<T> source, Func<T, DateTime> selector, DateTime emptyValue)
	{
		decimal s = 0; int n = 0; DateTimeKind kind = DateTimeKind.Unspecified;
		foreach (var i in source) { var d = selector(i); if (n == 0) kind = d.Kind; s += d.Ticks; n++; }
		return n == 0 ? emptyValue : new DateTime((long)(s / n), kind);
	}

	public static IEnumerable<T> Where2<T>(this IEnumerable<T> source, Func<T, bool> predicate) => source.Where(predicate);

	public static IEnumerable<T> GetUnique<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) => source?.DistinctBy(keySelector)!;
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using MessagePack;

namespace Welbelio;

public static partial class Extensions
{
	#region text
	/// <summary>s in parentheses: "abc" gives "(abc)", or " (abc)" asSuffix (to follow other text).</summary>
	public static string WrapWithParenthesis(this string s, bool asSuffix = false) => (asSuffix ? " (" : "(") + s + ")";

	/// <summary>Whether s contains value (invariant culture), ignoring case unless told otherwise.</summary>
	public static bool ContainsInvariant(this string s, string value, bool ignoreCase = true)
		=> s is not null && value is not null && s.Contains(value, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);

	public static bool IsNullOrWhiteSpace(this string? s) => string.IsNullOrWhiteSpace(s);

	public static string ToStringInvariant(this IFormattable value, string? format) => value?.ToString(format, CultureInfo.InvariantCulture)!;

	public static string ToStringInvariant(this string s) => s;

	public static float ParseToFloat(this string? s, float Default = 0)
		=> float.TryParse(s?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : Default;

	public static long ParseToInt64(this string? s, long Default = 0)
		=> long.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : Default;

	/// <summary>Whether s (trimmed) is a whole number that fits a long, as ParseToInt64 reads it.</summary>
	public static bool IsInteger(this string? s)
		=> long.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out _);

	/// <summary>"true"/"false" in any case, or a whole number (non-zero is true); anything else gives Default.</summary>
	public static bool ParseToBool(this string? s, bool Default = false)
	{
		s = s?.Trim();
		if (bool.TryParse(s, out var b)) return b;
		if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n)) return n != 0;
		return Default;
	}

	/// <summary>The span in its largest whole unit: "3 days", "1 hour", "12 minutes", "5 seconds".</summary>
	public static string HumanFriendlyTimeSpan(this TimeSpan span)
	{
		span = span.Duration();
		static string unit(long n, string name) => n + " " + name + (n == 1 ? "" : "s");
		if (span.TotalDays >= 365) return unit((long)(span.TotalDays / 365), "year");
		if (span.TotalDays >= 30) return unit((long)(span.TotalDays / 30), "month");
		if (span.TotalDays >= 1) return unit((long)span.TotalDays, "day");
		if (span.TotalHours >= 1) return unit((long)span.TotalHours, "hour");
		if (span.TotalMinutes >= 1) return unit((long)span.TotalMinutes, "minute");
		return unit((long)span.TotalSeconds, "second");
	}
	#endregion

	#region json and msgpack
	/// <summary>The MessagePack data written out as JSON text.</summary>
	public static string FromMsgPackToJson(this byte[] data, bool lz4 = false)
		=> data is null ? null! : MessagePackSerializer.ConvertToJson(data, GeneratedResolvers.Options(lz4));

	/// <summary>The JSON text as MessagePack data.</summary>
	public static byte[] ToMsgPackFromJson(this string json, bool lz4 = false)
		=> json is null ? null! : MessagePackSerializer.ConvertFromJson(json, GeneratedResolvers.Options(lz4));
	#endregion

	#region collections
	/// <summary>The items in reverse order (a copy; the source is not changed).</summary>
	public static IEnumerable<T> Reversed<T>(this IEnumerable<T> source) => source is null ? [] : source.Reverse().ToArray();

	/// <summary>The smallest selected value, or Default when there are no items.</summary>
	public static TResult MinOrDefault<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector, TResult Default)
		=> source is not null && source.Any() ? source.Min(selector)! : Default;

	/// <summary>The largest selected value, or Default when there are no items.</summary>
	public static TResult MaxOrDefault<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector, TResult Default)
		=> source is not null && source.Any() ? source.Max(selector)! : Default;

	/// <summary>The average of the selected values, or Default when there are no items.</summary>
	public static double TryAverage<T>(this IEnumerable<T> source, Func<T, double> selector, double Default)
		=> source is not null && source.Any() ? source.Average(selector) : Default;

	/// <summary>Removes each of the given items (one match each) from the collection.</summary>
	public static void RemoveFromSource<T>(this ICollection<T> collection, IEnumerable<T> items)
	{
		if (collection is null || items is null) return;
		foreach (var item in items.ToArray())
			collection.Remove(item);
	}
	#endregion

	/// <summary>Reports the exception through DebugEx.Assert, reporting it on only when reportIt.</summary>
	public static void Assert(this Exception ex, string? message, bool reportIt) => DebugEx.Assert(ex, message, reportIt);
}

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

// Small helpers asked for by Prism; each is the plain operation its name says.
public static partial class Extensions
{
	/// <summary>Ordinal (or ordinal case-insensitive) EndsWith.</summary>
	public static bool EndsWithInvariant(this string s, string value, bool caseInsensitive = false)
		=> s.EndsWith(value, caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

	/// <summary>True when every character of s is in set.</summary>
	public static bool IsCharacterSet<TSet>(this ReadOnlySpan<char> s, TSet set) where TSet : IReadOnlySet<char>
	{
		foreach (var c in s)
			if (!set.Contains(c)) return false;
		return true;
	}

	/// <summary>The part before the first separator; the whole span when there is none.</summary>
	public static ReadOnlySpan<char> LeftOf(this ReadOnlySpan<char> s, char separator)
	{
		var i = s.IndexOf(separator);
		return i < 0 ? s : s.Slice(0, i);
	}

	/// <summary>Ordinal equality of a span and a string.</summary>
	public static bool IsEqual(this ReadOnlySpan<char> s, string? value)
		=> value is not null && s.SequenceEqual(value.AsSpan());

	/// <summary>A thread-safe set of the items (those passing filter when given); asReadOnly keeps it frozen for reads.</summary>
	public static HashSetTS<T> ToHashSetTS<T>(this IEnumerable<T> source, IEqualityComparer<T>? comparer = null, Func<T, bool>? filter = null, bool asReadOnly = false)
	{
		var set = comparer is null ? new HashSetTS<T>(asReadOnly) : new HashSetTS<T>(comparer, asReadOnly);
		foreach (var item in source)
			if (filter is null || filter(item))
				set.Add(item);
		return set;
	}

	/// <summary>A hash of the items that does not depend on their order.</summary>
	public static int GetUnorderedSequenceHashCode<T>(this IEnumerable<T>? items)
		=> items.GetUnorderedSequenceHashCode(e => e?.GetHashCode() ?? 0);

	/// <summary>A hash of the items' hashes (from hasher) that does not depend on their order.</summary>
	public static int GetUnorderedSequenceHashCode<T>(this IEnumerable<T>? items, Func<T, int> hasher)
	{
		if (items is null) return 0;
		int count = 0, sum = 0, xor = 0;
		foreach (var item in items)
		{
			var h = hasher(item);
			unchecked { sum += h; }
			xor ^= h;
			count++;
		}
		return HashCode.Combine(count, sum, xor);
	}

	/// <summary>Runs action on each item; an exception from one item is traced and the rest still run.</summary>
	public static void ForEachSafe<T>(this IEnumerable<T>? source, Action<T> action)
	{
		if (source is null) return;
		foreach (var item in source)
		{
			try { action(item); }
			catch (Exception ex) { DebugEx.Assert(ex); }
		}
	}

	/// <summary>A new mutable dictionary with the same entries and key comparer.</summary>
	public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this FrozenDictionary<TKey, TValue> dictionary) where TKey : notnull
		=> new Dictionary<TKey, TValue>(dictionary, dictionary.Comparer);

	/// <summary>A random item of the list (default when empty).</summary>
	public static T? GetRandomItem<T>(this IList<T> list)
		=> list.Count == 0 ? default : list[MathTools.GetRandomNumber(0, list.Count)];

	/// <summary>Awaits all tasks; null or empty completes at once.</summary>
	public static Task WhenAll(this Task[]? tasks)
		=> tasks is null || tasks.Length == 0 ? Task.CompletedTask : Task.WhenAll(tasks);

	/// <summary>Reads JSON from the stream with the same options as FromJSON.</summary>
	public static ValueTask<T?> FromJSONAsync<T>(this Stream stream, CancellationToken cancellationToken = default)
		=> JsonSerializer.DeserializeAsync<T>(stream, readOptions, cancellationToken);

	/// <summary>
	/// Frozen copy with the given comparer; optimizeForReading is the flag of the .NET 8 preview
	/// API (every frozen collection is now read-optimized), kept for its callers.
	/// </summary>
	public static FrozenDictionary<TKey, TValue> ToFrozenEx<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, IEqualityComparer<TKey>? comparer, bool optimizeForReading) where TKey : notnull
		=> dictionary.ToFrozenDictionary(comparer);

	/// <summary>Frozen copy that keeps the set's comparer.</summary>
	public static FrozenSet<T> ToFrozenEx<T>(this HashSet<T> set)
		=> set is null ? FrozenSet<T>.Empty : set.ToFrozenSet(set.Comparer);

	/// <summary>Already frozen: the same dictionary.</summary>
	public static FrozenDictionary<TKey, TValue> ToFrozenEx<TKey, TValue>(this FrozenDictionary<TKey, TValue> dictionary) where TKey : notnull
		=> dictionary ?? FrozenDictionary<TKey, TValue>.Empty;
}

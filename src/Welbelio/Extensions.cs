using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;

namespace Welbelio;

/// <summary>
/// Extension methods shared by the whole tree.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static partial class Extensions
{
	#region character sets
	public static readonly FrozenSet<char> AlphaNumeric = MathTools.AlphaNumeric.ToFrozenSet();
	public static readonly FrozenSet<char> AlphaNumericLower = MathTools.AlphaNumericLower.ToFrozenSet();
	public static readonly FrozenSet<char> AlphaNumericUpper = MathTools.AlphaNumericUpper.ToFrozenSet();
	public static readonly FrozenSet<char> AlphaNumeric_WithUnderscore = MathTools.AlphaNumeric.Append('_').ToFrozenSet();
	public static readonly FrozenSet<char> Numbers = "0123456789".ToFrozenSet();
	public static readonly FrozenSet<char> CharacterSet_IPv4 = "0123456789.".ToFrozenSet();
	public static readonly FrozenSet<char> CharacterSet_HostnameOrIP = MathTools.AlphaNumeric.Concat("-.:_[]").ToFrozenSet();

	/// <summary>True when every character of s is in set.</summary>
	public static bool IsCharacterSet<TSet>(this string? s, TSet set) where TSet : IReadOnlySet<char>
	{
		if (s is null) return false;
		foreach (var c in s)
			if (!set.Contains(c)) return false;
		return true;
	}

	/// <summary>s with only the characters that are in set.</summary>
	public static string FilterCharacterSet(this string s, IReadOnlySet<char> set)
	{
		if (s is null) return s!;
		var sb = new StringBuilder(s.Length);
		foreach (var c in s)
			if (set.Contains(c)) sb.Append(c);
		return sb.ToString();
	}

	/// <summary>s with only its letters A-Z, a-z and digits ("John Doe-2" gives "JohnDoe2").</summary>
	public static string StripNonAlphaNumeric(this string s) => s.FilterCharacterSet(AlphaNumeric);

	/// <summary>s with every run of c collapsed to one c ("a//b" gives "a/b").</summary>
	public static string RemoveDuplicateChar(this string s, char c)
	{
		if (s is null) return s!;
		var sb = new StringBuilder(s.Length);
		foreach (var ch in s)
			if (ch != c || sb.Length == 0 || sb[^1] != c) sb.Append(ch);
		return sb.ToString();
	}
	#endregion

	#region numbers
	/// <summary>value limited to [min, max].</summary>
	public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
	{
		if (value.CompareTo(min) < 0) return min;
		if (value.CompareTo(max) > 0) return max;
		return value;
	}

	/// <summary>value, but not below min.</summary>
	public static T ClampFloor<T>(this T value, T min) where T : IComparable<T> => value.CompareTo(min) < 0 ? min : value;

	/// <summary>value, but not above max.</summary>
	public static T ClampCeil<T>(this T value, T max) where T : IComparable<T> => value.CompareTo(max) > 0 ? max : value;

	/// <summary>Linear interpolation from a (t = 0) to b (t = 1).</summary>
	public static float Lerp(this float t, float a, float b) => a + (b - a) * t;

	/// <summary>value limited to [0, 1].</summary>
	public static double Saturate(this double value) => value < 0 ? 0 : value > 1 ? 1 : value;

	/// <summary>value limited to [0, 1].</summary>
	public static float Saturate(this float value) => value < 0 ? 0 : value > 1 ? 1 : value;

	/// <summary>value rounded to the nearest 1/steps (QuantizeRound(0.1234f, 100f) gives 0.12).</summary>
	public static float QuantizeRound(this float value, float steps) => MathF.Round(value * steps) / steps;

	public static int ParseToInt32(this string? s, int Default = 0)
		=> int.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : Default;

	/// <summary>Writes value (little-endian) at offset and moves offset past it.</summary>
	public static void WriteInt32(this byte[] buffer, ref int offset, int value)
	{
		BinaryPrimitives.WriteInt32LittleEndian(buffer.AsSpan(offset, 4), value);
		offset += 4;
	}

	/// <summary>Reads a little-endian int at offset and moves offset past it.</summary>
	public static int ReadInt32(this byte[] buffer, ref int offset)
	{
		var v = BinaryPrimitives.ReadInt32LittleEndian(buffer.AsSpan(offset, 4));
		offset += 4;
		return v;
	}
	#endregion

	#region strings
	/// <summary>Trimmed s, or null when that leaves nothing.</summary>
	/// <summary>prefix + s, or null when s is null or blank.</summary>
	public static string? PrefixIfNotNull(this string? s, string prefix)
		=> string.IsNullOrWhiteSpace(s) ? null : prefix + s;

	/// <summary>s followed by a line break, or empty when s is null or empty.</summary>
	public static string AppendBreakLineIfNotEmpty(this string? s)
		=> string.IsNullOrEmpty(s) ? string.Empty : s + Environment.NewLine;

	public static string? TrimOrNull(this string? s)
	{
		if (s is null) return null;
		var t = s.Trim();
		return t.Length == 0 ? null : t;
	}

	/// <summary>s cut to at most maxLength characters; a given ellipsis replaces the end of a cut string (within maxLength).</summary>
	public static string Clamp(this string s, int maxLength, string? ellipsis = null)
	{
		if (s is null || s.Length <= maxLength) return s!;
		if (string.IsNullOrEmpty(ellipsis) || ellipsis.Length >= maxLength) return s.Substring(0, Math.Max(0, maxLength));
		return s.Substring(0, maxLength - ellipsis.Length) + ellipsis;
	}

	/// <summary>s cut at its start to at most maxLength characters (its last maxLength characters are kept).</summary>
	public static string ClampStart(this string s, int maxLength)
	{
		if (s is null || s.Length <= maxLength) return s!;
		return s.Substring(s.Length - Math.Max(0, maxLength));
	}

	public static bool StartsWithInvariant(this string s, string value) => s is not null && s.StartsWith(value, StringComparison.InvariantCulture);

	public static bool StartsWith(this string s, string value, bool ignoreCase)
		=> s is not null && s.StartsWith(value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

	private static int nthIndexOf(string s, string separator, int occurrence, int startIndex, StringComparison comparison)
	{
		int idx = startIndex - 1;
		for (int i = 0; i < Math.Max(1, occurrence); i++)
		{
			idx = s.IndexOf(separator, idx + 1, comparison);
			if (idx < 0) return -1;
		}
		return idx;
	}

	/// <summary>
	/// The text left of the occurrence-th separator (searching from startIndex); the whole string
	/// when there is no such separator. With trim the result is trimmed.
	/// </summary>
	public static string LeftOf(this string s, string separator, int occurrence = 1, int startIndex = 0, bool trim = false, bool ignoreCase = false)
	{
		if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(separator)) return s;
		var idx = nthIndexOf(s, separator, occurrence, Math.Clamp(startIndex, 0, s.Length), ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
		var r = idx < 0 ? s : s.Substring(0, idx);
		return trim ? r.Trim() : r;
	}

	public static string LeftOf(this string s, char separator, int occurrence = 1, int startIndex = 0, bool trim = false) => LeftOf(s, separator.ToString(), occurrence, startIndex, trim);

	/// <summary>
	/// The text right of the occurrence-th separator; null when there is no such separator
	/// (or, with emptyIfNotFound, an empty string). With trim the result is trimmed.
	/// </summary>
	public static string? RightOf(this string s, string separator, int occurrence = 1, bool ignoreCase = false, bool emptyIfNotFound = false, bool trim = false)
	{
		if (s is null) return null;
		if (string.IsNullOrEmpty(separator)) return s;
		var idx = nthIndexOf(s, separator, occurrence, 0, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
		var r = idx < 0 ? (emptyIfNotFound ? string.Empty : null) : s.Substring(idx + separator.Length);
		return trim ? r?.Trim() : r;
	}

	public static string? RightOf(this string s, char separator, int occurrence = 1, bool emptyIfNotFound = false, bool trim = false) => RightOf(s, separator.ToString(), occurrence, false, emptyIfNotFound, trim);

	/// <summary>Culture-independent text of value.</summary>
	public static string ToStringInvariant(this IFormattable value) => value?.ToString(null, CultureInfo.InvariantCulture)!;

	public static string ToStringInvariant(this StringBuilder sb) => sb?.ToString()!;

	public static string ToStringInvariant(this bool value) => value ? "True" : "False";

	public static bool IsNullOrEmpty(this string? s) => string.IsNullOrEmpty(s);

	/// <summary>prefix + s + suffix, or null when s is null or empty.</summary>
	public static string? WrapIfNotNull(this string? s, string? prefix, string? suffix = null) => string.IsNullOrEmpty(s) ? null : prefix + s + suffix;

	/// <summary>32-bit FNV-1a hash of the UTF-16 text; the same on every run (unlike string.GetHashCode).</summary>
	public static int ComputeSimpleHash(this string s)
	{
		unchecked
		{
			uint h = 2166136261;
			if (s is not null)
				foreach (var c in s)
				{
					h = (h ^ (byte)c) * 16777619;
					h = (h ^ (byte)(c >> 8)) * 16777619;
				}
			return (int)h;
		}
	}

	public static string ToHexString(this byte[] data, string? separator = null)
	{
		if (data is null) return null!;
		if (string.IsNullOrEmpty(separator))
			return Convert.ToHexString(data).ToLowerInvariant();
		return string.Join(separator, data.Select(b => b.ToString("x2")));
	}
	#endregion

	#region enumerables and collections
	public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> source) where T : class
		=> source is null ? Enumerable.Empty<T>() : source.Where(v => v is not null)!;

	public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> source) where T : struct
		=> source is null ? Enumerable.Empty<T>() : source.Where(v => v.HasValue).Select(v => v!.Value);

	public static IEnumerable<string> WhereNotNullOrWhitespace(this IEnumerable<string?> source)
		=> source is null ? Enumerable.Empty<string>() : source.Where(s => !string.IsNullOrWhiteSpace(s))!;

	public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T>? source)
		=> source ?? Enumerable.Empty<T>();

	public static IEnumerable<T> As<T>(this IEnumerable source) => source.OfType<T>();

	public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
	{
		if (source is null) return;
		foreach (var i in source)
			action(i);
	}

	public static void AddFromSource<T>(this ICollection<T> target, IEnumerable<T> source)
	{
		if (target is null || source is null) return;
		if (target is List<T> list)
		{
			list.AddRange(source);
			return;
		}
		foreach (var i in source)
			target.Add(i);
	}

	/// <summary>Sets every element of the array to its default value.</summary>
	public static void Clear<T>(this T[] array) => Array.Clear(array);

	public static void Fill<T>(this T[] array, T value) => Array.Fill(array, value);

	/// <summary>Shuffles the list in place (Fisher-Yates), passes times over.</summary>
	public static void Shuffle<T>(this IList<T> list, int passes = 1)
	{
		if (list is null) return;
		for (int p = 0; p < passes; p++)
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = Random.Shared.Next(i + 1);
				(list[i], list[j]) = (list[j], list[i]);
			}
	}

	/// <summary>The item with the smallest key (default for an empty sequence).</summary>
	public static T MinItem<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) => source.Any() ? source.MinBy(keySelector)! : default!;

	/// <summary>The item with the largest key (default for an empty sequence).</summary>
	public static T MaxItem<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) => source.Any() ? source.MaxBy(keySelector)! : default!;

	/// <summary>The items for which predicate is false.</summary>
	public static IEnumerable<T> WhereNot<T>(this IEnumerable<T> source, Func<T, bool> predicate) => source.Where(i => !predicate(i));

	/// <summary>Keeps only the items for which predicate is true.</summary>
	public static void FilterWhere<T>(this List<T> list, Func<T, bool> predicate) => list?.RemoveAll(i => !predicate(i));

	/// <summary>Removes the entries matching predicate; returns how many were removed.</summary>
	public static int RemoveWhere<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<KeyValuePair<TKey, TValue>, bool> predicate)
	{
		var victims = dictionary.Where(predicate).Select(kv => kv.Key).ToList();
		foreach (var k in victims)
			dictionary.Remove(k);
		return victims.Count;
	}

	/// <summary>Removes the entries matching predicate; returns how many were removed.</summary>
	public static int RemoveWhere<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, Func<KeyValuePair<TKey, TValue>, bool> predicate) where TKey : notnull
	{
		int n = 0;
		foreach (var kv in dictionary)
			if (predicate(kv) && dictionary.TryRemove(kv))
				n++;
		return n;
	}

	public static bool Remove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key) where TKey : notnull
		=> dictionary.TryRemove(key, out _);

	#region TryGetOrDefault
	public static T TryGetOrDefault<T>(this T[] array, int index, T Default = default!)
		=> array is not null && index >= 0 && index < array.Length ? array[index] : Default;

	public static T TryGetOrDefault<T>(this List<T> list, int index, T Default = default!)
		=> list is not null && index >= 0 && index < list.Count ? list[index] : Default;

	public static T TryGetOrDefault<T>(this IList<T> list, int index, T Default = default!)
		=> list is not null && index >= 0 && index < list.Count ? list[index] : Default;

	public static T TryGetOrDefault<T>(this IReadOnlyList<T> list, int index, T Default = default!)
		=> list is not null && index >= 0 && index < list.Count ? list[index] : Default;

	public static TValue TryGetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue Default = default!) where TKey : notnull
		=> dictionary is not null && key is not null && dictionary.TryGetValue(key, out var v) ? v : Default;

	public static TValue TryGetOrDefault<TKey, TValue>(this FrozenDictionary<TKey, TValue> dictionary, TKey key, TValue Default = default!) where TKey : notnull
		=> dictionary is not null && key is not null && dictionary.TryGetValue(key, out var v) ? v : Default;

	public static TValue TryGetOrDefault<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, TValue Default = default!) where TKey : notnull
		=> dictionary is not null && key is not null && dictionary.TryGetValue(key, out var v) ? v : Default;

	public static TValue TryGetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue Default = default!)
		=> dictionary is not null && key is not null && dictionary.TryGetValue(key, out var v) ? v : Default;

	public static TValue TryGetOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue Default = default!)
		=> dictionary is not null && key is not null && dictionary.TryGetValue(key, out var v) ? v : Default;
	#endregion

	/// <summary>Frozen copy that keeps the dictionary's key comparer.</summary>
	public static FrozenDictionary<TKey, TValue> ToFrozenEx<TKey, TValue>(this Dictionary<TKey, TValue> dictionary) where TKey : notnull
		=> dictionary is null ? FrozenDictionary<TKey, TValue>.Empty : dictionary.ToFrozenDictionary(dictionary.Comparer);
	#endregion

	#region disposing and tasks
	/// <summary>Disposes, swallowing (and tracing) any exception.</summary>
	public static void DisposeSafe(this IDisposable? disposable)
	{
		if (disposable is null) return;
		try
		{
			disposable.Dispose();
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "DisposeSafe: Dispose threw");
		}
	}

	/// <summary>Completes with task, or throws TimeoutException when it has not completed within timeout.</summary>
	public static async Task TimeoutAfter(this Task task, TimespanEx timeout)
	{
		using var cts = new CancellationTokenSource();
		var done = await Task.WhenAny(task, Task.Delay((TimeSpan)timeout, cts.Token)).ConfigureAwait(false);
		if (done != task)
			throw new TimeoutException();
		cts.Cancel();
		await task.ConfigureAwait(false);
	}

	/// <summary>The result of task, or TimeoutException when it has not completed within timeout.</summary>
	public static async Task<T> TimeoutAfter<T>(this Task<T> task, TimespanEx timeout)
	{
		await ((Task)task).TimeoutAfter(timeout).ConfigureAwait(false);
		return await task.ConfigureAwait(false);
	}
	#endregion

	#region streams
	/// <summary>Writes buffer with a 4-byte big-endian length in front (-1 for null).</summary>
	public static void WriteBuffer(this Stream stream, byte[]? buffer)
	{
		Span<byte> len = stackalloc byte[4];
		BinaryPrimitives.WriteInt32BigEndian(len, buffer?.Length ?? -1);
		stream.Write(len);
		if (buffer is not null)
			stream.Write(buffer, 0, buffer.Length);
	}

	/// <summary>Reads a buffer written by WriteBuffer; throws when it is longer than maxLength.</summary>
	public static byte[]? ReadBuffer(this Stream stream, int maxLength)
	{
		Span<byte> len = stackalloc byte[4];
		stream.ReadExactly(len);
		var length = BinaryPrimitives.ReadInt32BigEndian(len);
		if (length < 0) return null;
		if (length > maxLength) throw new InvalidDataException($"Buffer length {length} exceeds the limit of {maxLength}");
		var buffer = new byte[length];
		stream.ReadExactly(buffer);
		return buffer;
	}

	/// <summary>Everything from the current position to the end.</summary>
	public static byte[] ReadToEnd(this Stream stream)
	{
		using var ms = new MemoryStream();
		stream.CopyTo(ms);
		return ms.ToArray();
	}
	#endregion

	#region reflection
	/// <summary>Type of a field or property (return type of a method).</summary>
	public static Type GetMemberType(this MemberInfo member) => member switch
	{
		FieldInfo f => f.FieldType,
		PropertyInfo p => p.PropertyType,
		MethodInfo m => m.ReturnType,
		EventInfo e => e.EventHandlerType!,
		_ => throw new ArgumentException($"Member {member?.Name} has no value type"),
	};

	public static bool IsStatic(this MemberInfo member) => member switch
	{
		FieldInfo f => f.IsStatic,
		PropertyInfo p => (p.GetMethod ?? p.SetMethod)?.IsStatic ?? false,
		MethodBase m => m.IsStatic,
		EventInfo e => e.AddMethod?.IsStatic ?? false,
		_ => false,
	};

	/// <summary>True for fields and for properties with a getter.</summary>
	public static bool IsReadable(this MemberInfo member) => member switch
	{
		FieldInfo => true,
		PropertyInfo p => p.CanRead && p.GetIndexParameters().Length == 0,
		_ => false,
	};

	/// <summary>
	/// Sets a field or property of target; a number given for an enum member is taken as its
	/// underlying value.
	/// </summary>
	public static void SetValue(this MemberInfo member, object? target, object? value)
	{
		var type = member.GetMemberType();
		if (value is not null && type.IsEnum && value.GetType() != type)
			value = Enum.ToObject(type, value);
		switch (member)
		{
			case FieldInfo f: f.SetValue(target, value); break;
			case PropertyInfo p: p.SetValue(target, value); break;
			default: throw new ArgumentException($"Member {member?.Name} is neither a field nor a property");
		}
	}

	/// <summary>Simple name of the assembly.</summary>
	public static string? Name(this Assembly assembly) => assembly?.GetName().Name;

	/// <summary>
	/// The items as an array typed by the type of the first non-null item (object[] when all are
	/// null), e.g. boxed strings give a string[].
	/// </summary>
	public static Array ToArrayOfElementType(this IEnumerable<object?> source)
	{
		var items = source.ToArray();
		var elementType = items.FirstOrDefault(i => i is not null)?.GetType() ?? typeof(object);
		var array = Array.CreateInstance(elementType, items.Length);
		for (var i = 0; i < items.Length; i++)
			array.SetValue(items[i], i);
		return array;
	}
	#endregion

	#region network
	/// <summary>Text of the address; an IPv4 address mapped into IPv6 is shown as IPv4.</summary>
	public static string ToStringEx(this IPAddress address)
	{
		if (address is null) return null!;
		return address.IsIPv4MappedToIPv6 ? address.MapToIPv4().ToString() : address.ToString();
	}

	/// <summary>Loopback test that also sees IPv4 loopback mapped into IPv6; with includeAny, 0.0.0.0 and :: count too.</summary>
	public static bool IsLoopbackEx(this IPAddress address, bool includeAny = false)
	{
		if (address is null) return false;
		if (address.IsIPv4MappedToIPv6) address = address.MapToIPv4();
		if (IPAddress.IsLoopback(address)) return true;
		return includeAny && (address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any));
	}

	/// <summary>True for private-use addresses: 10/8, 172.16/12, 192.168/16, 169.254/16 and IPv6 unique/link/site local.</summary>
	public static bool IsPrivate(this IPAddress address)
	{
		if (address is null) return false;
		if (address.IsIPv4MappedToIPv6) address = address.MapToIPv4();
		if (address.AddressFamily == AddressFamily.InterNetwork)
		{
			var b = address.GetAddressBytes();
			return b[0] == 10
				|| (b[0] == 172 && b[1] >= 16 && b[1] <= 31)
				|| (b[0] == 192 && b[1] == 168)
				|| (b[0] == 169 && b[1] == 254);
		}
		if (address.AddressFamily == AddressFamily.InterNetworkV6)
			return address.IsIPv6LinkLocal || address.IsIPv6SiteLocal || address.IsIPv6UniqueLocal;
		return false;
	}

	/// <summary>True when both addresses fall in the same network under mask.</summary>
	public static bool IsInSameSubnet(this IPAddress address, IPAddress other, IPAddress mask)
	{
		if (address is null || other is null || mask is null) return false;
		if (address.IsIPv4MappedToIPv6) address = address.MapToIPv4();
		if (other.IsIPv4MappedToIPv6) other = other.MapToIPv4();
		var a = address.GetAddressBytes();
		var o = other.GetAddressBytes();
		var m = mask.GetAddressBytes();
		if (a.Length != o.Length || a.Length != m.Length) return false;
		for (int i = 0; i < a.Length; i++)
			if ((a[i] & m[i]) != (o[i] & m[i])) return false;
		return true;
	}
	#endregion

	#region serialization
	/// <summary>UTF-8 JSON of obj (indented with newLines).</summary>
	public static byte[] ToJSON2<T>(this T obj, bool newLines = false)
		=> JsonSerializer.SerializeToUtf8Bytes(obj, obj?.GetType() ?? typeof(T), jsonOptions(false, false, newLines, false));

	public static T? FromJSON<T>(this byte[] json)
		=> json is null || json.Length == 0 ? default : JsonSerializer.Deserialize<T>(json, readOptions);
	#endregion
}

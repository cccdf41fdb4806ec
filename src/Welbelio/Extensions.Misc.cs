using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.NET.StringTools;

namespace Welbelio;

public static partial class Extensions
{
	#region types
	/// <summary>"Full.Type.Name, AssemblySimpleName": loads across assembly versions.</summary>
	public static string AssemblyQualifiedName_Portable(this Type type)
		=> type is null ? null! : $"{type.FullName}, {type.Assembly.GetName().Name}";

	/// <summary>A new instance of type through its parameterless constructor, public or not (SwaggerGenCli's Helpers).</summary>
	public static object? GetInstance(Type type) => Welbelio.Tools.InstanceFactory.GetInstance(type);
	#endregion

	#region hashing
	/// <summary>Deterministic 32-bit FNV-1a hash of the text, started from seed; with ignoreCase upper/lower case hash alike.</summary>
	public static int ComputeSimpleHash(this string s, int seed, bool ignoreCase = false)
	{
		unchecked
		{
			uint h = 2166136261 ^ (uint)seed;
			if (s is not null)
				foreach (var ch in s)
				{
					var c = ignoreCase ? char.ToUpperInvariant(ch) : ch;
					h = (h ^ (byte)c) * 16777619;
					h = (h ^ (byte)(c >> 8)) * 16777619;
				}
			return (int)h;
		}
	}

	/// <summary>Deterministic hash of a number.</summary>
	public static int ComputeSimpleHash(this long value)
	{
		unchecked
		{
			ulong x = (ulong)value;
			x = (x ^ (x >> 33)) * 0xff51afd7ed558ccdUL;
			x = (x ^ (x >> 33)) * 0xc4ceb9fe1a85ec53UL;
			x ^= x >> 33;
			return (int)(x ^ (x >> 32));
		}
	}

	public static uint ComputeSimpleUHash(this string s, int seed = 0) => unchecked((uint)ComputeSimpleHash(s, seed));

	/// <summary>Deterministic 64-bit FNV-1a hash.</summary>
	public static ulong ComputeSimpleUHash64(this byte[] data)
	{
		unchecked
		{
			ulong h = 14695981039346656037UL;
			if (data is not null)
				foreach (var b in data)
					h = (h ^ b) * 1099511628211UL;
			return h;
		}
	}

	public static ulong ComputeSimpleUHash64(this string s) => s is null ? ComputeSimpleUHash64((byte[])null!) : ComputeSimpleUHash64(Encoding.UTF8.GetBytes(s));

	public static byte[] HexToBytes(this string hex) => hex is null ? null! : Convert.FromHexString(hex.Trim());
	#endregion

	#region strings
	public static bool Contains(this string s, string value, bool ignoreCase)
		=> s is not null && s.Contains(value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

	public static bool EndsWith(this string s, string value, bool ignoreCase)
		=> s is not null && s.EndsWith(value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

	/// <summary>s without a leading prefix (unchanged when it does not start with it).</summary>
	public static string RemoveStart(this string s, string prefix, bool ignoreCase = false)
		=> s is not null && !string.IsNullOrEmpty(prefix) && s.StartsWith(prefix, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) ? s.Substring(prefix.Length) : s;

	/// <summary>s without a trailing suffix (unchanged when it does not end with it).</summary>
	public static string RemoveLast(this string s, string suffix, bool ignoreCase = false)
		=> s is not null && !string.IsNullOrEmpty(suffix) && s.EndsWith(suffix, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) ? s.Substring(0, s.Length - suffix.Length) : s;

	/// <summary>s without its last character.</summary>
	public static string RemoveLast(this string s) => string.IsNullOrEmpty(s) ? s : s.Substring(0, s.Length - 1);

	public static uint ParseToUInt32(this string? s, uint Default = 0)
		=> uint.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : Default;

	public static ulong ParseToUInt64(this string? s, ulong Default = 0)
		=> ulong.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : Default;

	public static Guid ParseToGuid(this string? s, Guid Default = default)
		=> Guid.TryParse(s?.Trim(), out var v) ? v : Default;

	/// <summary>s parsed as a float (invariant culture), or null when it is blank or no number.</summary>
	public static float? TryParseToNullableFloatOrDefault(this string? s)
		=> float.TryParse(s?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;

	/// <summary>Each string trimmed; null and blank entries are left out.</summary>
	public static IEnumerable<string> TrimOrIgnore(this IEnumerable<string?>? source)
		=> source?.Select(e => e?.Trim()).Where(e => !string.IsNullOrEmpty(e)).Select(e => e!) ?? Enumerable.Empty<string>();

	/// <summary>Interned copy of s held weakly (Microsoft.NET.StringTools).</summary>
	public static string WeakIntern(this string s) => s is null ? null! : Strings.WeakIntern(s);

	public static bool AlmostEqual(this float a, float b, float epsilon = 1e-5f) => Math.Abs(a - b) <= epsilon * Math.Max(1f, Math.Max(Math.Abs(a), Math.Abs(b)));
	#endregion

	#region collections
	public static TValue TryGetOrDefaultReadonly<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue Default = default!)
		=> dictionary is not null && key is not null && dictionary.TryGetValue(key, out var v) ? v : Default;

	/// <summary>ToDictionary that keeps the last value for a repeated key instead of throwing.</summary>
	public static Dictionary<TKey, TValue> ToDictionaryEx<T, TKey, TValue>(this IEnumerable<T> source, Func<T, TKey> keySelector, Func<T, TValue> valueSelector, IEqualityComparer<TKey>? comparer = null) where TKey : notnull
	{
		var d = new Dictionary<TKey, TValue>(comparer);
		if (source is not null)
			foreach (var i in source)
				d[keySelector(i)] = valueSelector(i);
		return d;
	}

	/// <summary>Dictionary of the items by key (the last item wins for a repeated key).</summary>
	public static Dictionary<TKey, T> ToDictionaryEx<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector, IEqualityComparer<TKey>? comparer = null) where TKey : notnull
		=> ToDictionaryEx(source, keySelector, i => i, comparer);

	/// <summary>The items without repeats, in first-seen order.</summary>
	public static IEnumerable<T> GetUnique<T>(this IEnumerable<T> source) => source?.Distinct()!;

	/// <summary>selector's results that are not null.</summary>
	public static IEnumerable<TResult> SelectNotNull<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		=> source?.Select(selector).Where(r => r is not null)!;

	/// <summary>Each item expanded into the items selector gives for it, in order (empty when source is null).</summary>
	public static IEnumerable<TResult> ExpandAs<T, TResult>(this IEnumerable<T> source, Func<T, IEnumerable<TResult>> selector)
		=> source is null ? [] : source.SelectMany(selector);

	public static ListTS<T> ToListTS<T>(this IEnumerable<T> source) => new ListTS<T>(source);

	/// <summary>A set of the items, or null when source is null.</summary>
	public static HashSet<T>? ToHashSetOrNull<T>(this IEnumerable<T>? source) => source is null ? null : new HashSet<T>(source);

	/// <summary>A set of the items (called as Extensions.ToHashSet(items): not an extension, so x.ToHashSet() stays LINQ's).</summary>
	public static HashSet<T> ToHashSet<T>(IEnumerable<T> source) => new HashSet<T>(source);

	/// <summary>A list of the items, or null when source is null or empty.</summary>
	public static List<T>? ToListOrNull<T>(this IEnumerable<T>? source)
	{
		var list = source?.ToList();
		return list is null || list.Count == 0 ? null : list;
	}

	/// <summary>A copy of the array that shares no storage with it (null stays null).</summary>
	public static T[]? CloneStrong<T>(this T[]? array) => array is null ? null : (T[])array.Clone();

	public static bool AreEqualBuffers(this byte[]? a, byte[]? b)
		=> ReferenceEquals(a, b) || (a is not null && b is not null && a.AsSpan().SequenceEqual(b));

	/// <summary>Index of the first item matching predicate, or -1.</summary>
	public static int FirstOrDefaultIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
	{
		if (source is null) return -1;
		int i = 0;
		foreach (var item in source)
		{
			if (predicate(item)) return i;
			i++;
		}
		return -1;
	}
	#endregion

	#region compression
	/// <summary>Deflate-compressed copy of data (the raw Deflate form of Tools.FileSystem.ReadCompressed and the hologram's embedded files).</summary>
	public static byte[] Compress(this byte[] data)
	{
		if (data is null) return null!;
		using var output = new MemoryStream();
		using (var gz = new DeflateStream(output, CompressionLevel.Optimal, true))
			gz.Write(data, 0, data.Length);
		return output.ToArray();
	}

	public static byte[] Compress(this string text) => text is null ? null! : Compress(Encoding.UTF8.GetBytes(text));

	/// <summary>Unpacks data made by Compress; throws InvalidDataException past maxSizeMB megabytes.</summary>
	public static byte[] Decompress(this byte[] data, int maxSizeMB = 100)
	{
		if (data is null) return null!;
		long limit = (long)maxSizeMB * 1024 * 1024;
		using var input = new MemoryStream(data);
		using var gz = new DeflateStream(input, CompressionMode.Decompress);
		using var output = new MemoryStream();
		var buffer = new byte[81920];
		int read;
		while ((read = gz.Read(buffer, 0, buffer.Length)) > 0)
		{
			if (output.Length + read > limit)
				throw new InvalidDataException($"Decompressed data exceeds {maxSizeMB} MB");
			output.Write(buffer, 0, read);
		}
		return output.ToArray();
	}

	public static string DecompressString(this byte[] data, int maxSizeMB = 100) => data is null ? null! : Encoding.UTF8.GetString(Decompress(data, maxSizeMB));
	#endregion

	#region exceptions and tasks
	/// <summary>Reports the exception through DebugEx.Assert.</summary>
	public static void Assert(this Exception ex, string? message = null) => DebugEx.Assert(ex, message);

	/// <summary>DebugEx.TraceLog / TraceWarning of the message, and TraceError of the exception.</summary>
	public static void TraceLog(this string message) => DebugEx.TraceLog(message);

	public static void TraceWarning(this string message) => DebugEx.TraceWarning(message);

	public static void TraceError(this Exception ex, string? message = null) => DebugEx.TraceError(ex, message);

	/// <summary>Blocks until the ValueTask has completed (rethrowing its exception).</summary>
	public static void Wait(this ValueTask task)
	{
		if (task.IsCompletedSuccessfully) return;
		task.AsTask().Wait();
	}

	/// <summary>Marks a task as deliberately not awaited; a failure is traced instead of going unobserved.</summary>
	public static void IgnoreWarning(this Task task)
	{
		task?.ContinueWith(t => DebugEx.Assert(t.Exception!, "Unobserved task failed"), TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
	}

	public static void IgnoreWarning(this ValueTask task)
	{
		if (task.IsCompleted)
		{
			if (task.IsFaulted) task.AsTask().IgnoreWarning();
			return;
		}
		task.AsTask().IgnoreWarning();
	}

	public static void IgnoreWarning<T>(this ValueTask<T> task)
	{
		if (task.IsCompletedSuccessfully) return;
		task.AsTask().IgnoreWarning();
	}
	#endregion
}

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

// Small helpers asked for by the Firefly service host; each is the plain BCL operation its
// name says.
public static partial class Extensions
{
	/// <summary>
	/// Copies key/value pairs into a new Dictionary.
	/// </summary>
	public static Dictionary<TKey, TValue> ToDictionaryEx<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> source) where TKey : notnull
		=> new Dictionary<TKey, TValue>(source);

	public static FrozenDictionary<TKey, TValue> ToFrozenEx<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, IEqualityComparer<TKey>? comparer) where TKey : notnull
		=> dictionary.ToFrozenDictionary(comparer);

	public static object? FromJSONUnsafe(this string json, Type type) => FromJSONUnsafe(Encoding.UTF8.GetBytes(json), type);

	/// <summary>
	/// The UTF-8 bytes of ToJSON's text.
	/// </summary>
	public static byte[] ToJSON2Unsafe(this object? obj, bool removeNulls = false, bool removeEmpty = false, bool indent = false, bool ignoreDefault = false)
		=> Encoding.UTF8.GetBytes(obj.ToJSON(removeNulls, removeEmpty, indent, ignoreDefault));

	/// <summary>
	/// Awaits the task, if any, swallowing its exception.
	/// </summary>
	public static async Task SafeAwait(this Task? task)
	{
		if (task is null) return;
		try { await task.ConfigureAwait(false); } catch { }
	}

	/// <summary>
	/// Returns a copy of the list's items and empties the list.
	/// </summary>
	public static List<T> GetAndClear<T>(this List<T> list)
	{
		lock (list)
		{
			var items = new List<T>(list);
			list.Clear();
			return items;
		}
	}

	/// <summary>
	/// Reads the rest of the stream as UTF-8 text.
	/// </summary>
	public static async Task<string> ReadToEndAsync(this Stream stream)
	{
		using var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, leaveOpen: true);
		return await reader.ReadToEndAsync().ConfigureAwait(false);
	}

	/// <summary>
	/// Reads the rest of the stream into a byte array.
	/// </summary>
	public static async Task<byte[]> ReadAllAsync(this Stream stream, CancellationToken cancellationToken = default)
	{
		using var ms = new MemoryStream();
		await stream.CopyToAsync(ms, cancellationToken).ConfigureAwait(false);
		return ms.ToArray();
	}

	public static IEnumerable<string> WhereNotNullOrEmpty(this IEnumerable<string?> source)
		=> source.Where(s => !string.IsNullOrEmpty(s))!;

	/// <summary>
	/// Index of the first item equal to item, or -1.
	/// </summary>
	public static int FindItemIndex<T>(this T[] array, T item) => Array.IndexOf(array, item);

	/// <summary>
	/// default(T) of the type: a zeroed value for value types, null otherwise.
	/// </summary>
	public static object? GetDefaultValue(this Type type) => type.IsValueType && Nullable.GetUnderlyingType(type) is null ? Activator.CreateInstance(type) : null;

	public static DateTimeOffset? ParseToDateTimeOffset(this string? s, DateTimeOffset? Default = null)
		=> DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var v) ? v : Default;

	/// <summary>
	/// The simple name of the type's assembly.
	/// </summary>
	public static string? AssemblyName(this Type type) => type.Assembly.GetName().Name;

	/// <summary>
	/// Parses a memory size such as "512", "512KB", "64 MB", "2GB" or "1TB" (binary units) into
	/// bytes; throws FormatException when it cannot be parsed.
	/// </summary>
	public static ulong DecodeMemory(this string? s)
	{
		if (string.IsNullOrWhiteSpace(s)) throw new FormatException("Empty memory size");
		var t = s.Trim().ToUpperInvariant();
		long unit = 1;
		foreach (var (suffix, size) in new[] { ("TB", 1L << 40), ("GB", 1L << 30), ("MB", 1L << 20), ("KB", 1L << 10), ("T", 1L << 40), ("G", 1L << 30), ("M", 1L << 20), ("K", 1L << 10), ("B", 1L) })
		{
			if (t.EndsWith(suffix, StringComparison.Ordinal))
			{
				unit = size;
				t = t.Substring(0, t.Length - suffix.Length).Trim();
				break;
			}
		}
		if (!double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) || v < 0)
			throw new FormatException("Invalid memory size: " + s);
		return (ulong)(v * unit);
	}

	/// <summary>
	/// Orders by the key in natural (alphanumeric) order: "a2" before "a10".
	/// </summary>
	public static IOrderedEnumerable<T> OrderAlphaNumeric2<T>(this IEnumerable<T> source, Func<T, string> keySelector)
		=> source.OrderBy(keySelector, new AlphanumComparator<string>());

	/// <summary>
	/// Removes the key and returns its value, or default when it was not there.
	/// </summary>
	public static TValue? TryGetAndRemove<TKey, TValue>(this Welbelio.VFSharp.Common.Types.Collections._Bases.DictionaryTSBase<TKey, TValue> dictionary, TKey key) where TKey : notnull
		=> dictionary.Remove(key, out var value) ? value : default;

	/// <summary>
	/// The task's result, or Default when it has not completed within timeout (the task keeps
	/// running).
	/// </summary>
	public static Task<T> TimeoutAfter<T>(this Task<T> task, TimespanEx timeout, T Default) => task.AwaitEx(timeout, Default);

	/// <summary>
	/// The items of every inner sequence, in order.
	/// </summary>
	public static IEnumerable<T> Expand<T>(this IEnumerable<IEnumerable<T>> source) => source.SelectMany(i => i);

	/// <summary>
	/// Writes value as 4 little-endian bytes.
	/// </summary>
	public static void WriteInt32(this Stream stream, int value)
	{
		Span<byte> buffer = stackalloc byte[4];
		System.Buffers.Binary.BinaryPrimitives.WriteInt32LittleEndian(buffer, value);
		stream.Write(buffer);
	}

	/// <summary>
	/// Writes obj in MessagePack (the same form as ToMsgPack) to stream.
	/// </summary>
	public static void ToMsgPack<T>(this T obj, Stream stream, bool lz4 = false) => MessagePack.MessagePackSerializer.Serialize(stream, obj, GeneratedResolvers.Options(lz4));
}

/*
 * Serializes string-keyed dictionaries through MessagePack's dictionary formatter base and reads
 * them back into dictionaries that match keys with OrdinalIgnoreCase. On read, the base class
 * calls Create with the entry count, then Add once per entry, then Complete. Instances come from a
 * shared static pool, and callers return them through the Recycle helpers. Keys pass through
 * Helpers.WeakInternSafe before they are stored.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.SDK.Photons.Formatters;

/// <summary>
/// MessagePack formatter for case-insensitive dictionaries with recyclable storage.
/// Optimized for HTTP headers and query parameters that use case-insensitive comparisons.
/// Interns keys and deserializes into case-insensitive dictionaries.
/// </summary>
/// <typeparam name="TValue">The value type.</typeparam>
[HideApiDocumentation]
public sealed class CaseInsensitiveRecyclableDictionaryFormatter<TValue> : DictionaryFormatterBase<string, TValue, Dictionary<string, TValue>, Dictionary<string, TValue>.Enumerator, Dictionary<string, TValue>>
{
    /// <summary>
    /// Pool shared by every use of this closed generic type, which includes deserialization and
    /// GetObject. The factory builds an OrdinalIgnoreCase dictionary, the reset action clears it,
    /// and maxRecycleSize is 24.
    /// </summary>
    private static readonly SimpleStrongObjectRecycler<Dictionary<string, TValue>> cache_dictionary =
        new SimpleStrongObjectRecycler<Dictionary<string, TValue>>(
            () => new Dictionary<string, TValue>(StringComparer.OrdinalIgnoreCase),
            (_v) => _v.Clear(),
            maxRecycleSize: 24);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    protected override void Add(Dictionary<string, TValue> collection, int index, string key, TValue value, MessagePackSerializerOptions options)
    {
        // The indexer overwrites instead of throwing, so duplicate keys keep the last value. Under
        // the case-insensitive comparer, "Host" followed by "host" leaves one entry.
        var normalizedKey = Helpers.WeakInternSafe(key);
        collection[ normalizedKey ] = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    protected override Dictionary<string, TValue> Complete(Dictionary<string, TValue> intermediateCollection)
    {
        // Add already filled the final dictionary, so no conversion step is needed.
        return intermediateCollection;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    protected override Dictionary<string, TValue> Create(int count, MessagePackSerializerOptions options)
    {
        // Count is only used when the pool is empty. A pooled instance keeps whatever capacity it
        // had, and its comparer is still OrdinalIgnoreCase because the pool factory sets it.
        if (!cache_dictionary.TryGetRawObject(out var result))
        {
            result = new Dictionary<string, TValue>(count, StringComparer.OrdinalIgnoreCase);
        }

        return result;

    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    protected override Dictionary<string, TValue>.Enumerator GetSourceEnumerator(Dictionary<string, TValue> source)
    {
        return source.GetEnumerator();
    }

    /// <summary>
    /// Helper method to get a recyclable dictionary instance.
    /// </summary>
    /// <returns>A recyclable case-insensitive dictionary.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Dictionary<string, TValue> GetObject()
    {
        // Same pool as Create, so dictionaries made here and dictionaries produced by
        // deserialization can be returned through either Recycle overload.
        if (!cache_dictionary.TryGetRawObject(out var result))
        {
            result = new Dictionary<string, TValue>(StringComparer.OrdinalIgnoreCase);
        }
        return result;
    }

    /// <summary>
    /// Helper method to recycle a dictionary instance.
    /// </summary>
    /// <param name="dic">The dictionary to recycle.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Recycle(Dictionary<string, TValue> dic)
    {
        // After this call the caller must stop using the dictionary, because the pool may clear it
        // and hand it to someone else.
        cache_dictionary.Recycle(dic);
    }

    /// <summary>
    /// Helper method to recycle a dictionary instance and set it to null.
    /// </summary>
    /// <param name="dic">The dictionary to recycle.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Recycle(ref Dictionary<string, TValue> dic)
    {
        cache_dictionary.Recycle(dic);
        // Clearing the caller's reference stops the pooled instance from being used again through
        // this variable.
        dic = null;
    }
}

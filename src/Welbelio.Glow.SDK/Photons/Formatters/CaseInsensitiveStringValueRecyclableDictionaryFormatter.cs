/*
 * Serializes dictionaries of StringValues as MessagePack maps, writing keys with
 * StringInterningFormatter and values with StringValuesInterningFormatter. Deserialize fills
 * dictionaries taken from a static pool of OrdinalIgnoreCase instances. GetObject and the Recycle
 * overloads share that pool, so a caller that receives a deserialized dictionary can hand it back
 * when finished. A null dictionary and an empty one both serialize as nil, and both come back as
 * null.
 */
using MessagePack.Formatters;
using MessagePack;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK.Photons.Internal;
using StringValuesInterningFormatter = Welbelio.Glow.SDK.Photons.Internal.StringValuesInterningFormatter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.SDK.Photons.Formatters;

/// <summary>
/// MessagePack formatter for case-insensitive dictionary of StringValues with recyclable storage.
/// Keys and values are handled by interning formatters.
/// </summary>
[HideApiDocumentation]

public sealed class CaseInsensitiveStringValueRecyclableDictionaryFormatter
    : IMessagePackFormatter<Dictionary<string,StringValues>>
{
    /// <summary>
    /// Helper method to get a recyclable dictionary instance.
    /// </summary>
    /// <returns>A recyclable case-insensitive dictionary.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static Dictionary<string, StringValues> GetObject()
    {
        // Builds a new dictionary only when the pool has none to give.
        if (!cache_dictionary.TryGetRawObject(out var result))
        {
            result = new Dictionary<string, StringValues>(StringComparer.OrdinalIgnoreCase);
        }
        return result;
    }

    /// <summary>
    /// Helper method to recycle a dictionary instance.
    /// </summary>
    /// <param name="dic">The dictionary to recycle.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void Recycle(Dictionary<string, StringValues> dic)
    {
        // Returns the dictionary to the shared pool, and the caller must not touch it again.
        cache_dictionary.Recycle(dic);
    }

    /// <summary>
    /// Helper method to recycle a dictionary instance and set it to null.
    /// </summary>
    /// <param name="dic">The dictionary to recycle.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void Recycle(ref Dictionary<string, StringValues> dic)
    {
        cache_dictionary.Recycle(dic);
        // Clearing the caller's variable guards against using the dictionary after it goes back to
        // the pool.
        dic = null;
    }

    /// <summary>
    /// Static, so all formatter instances share one pool. Its factory and reset action keep every
    /// pooled dictionary case-insensitive and empty.
    /// </summary>
    private static readonly SimpleStrongObjectRecycler<Dictionary<string, StringValues>> cache_dictionary =
    new SimpleStrongObjectRecycler<Dictionary<string, StringValues>>(
        () => new Dictionary<string, StringValues>(StringComparer.OrdinalIgnoreCase),
        (_v) => _v.Clear(),
        maxRecycleSize: 24);

    /// <summary>
    /// The formatter for keys is held per instance and reused for every entry.
    /// </summary>
    private readonly StringInterningFormatter formatter_Keys = new StringInterningFormatter();
    private readonly StringValuesInterningFormatter formatter_Values = new StringValuesInterningFormatter();

    /// <inheritdoc/>
    public void Serialize(ref MessagePackWriter writer, Dictionary<string, StringValues> value, MessagePackSerializerOptions options)
    {
        // An empty dictionary is written as nil, so after a round trip it becomes null, not an
        // empty dictionary.
        if (value == null || value.Count == 0)
        {
            writer.WriteNil();
        }
        else
        {
            // The map header carries the entry count, and it is followed by alternating key and
            // value pairs in enumeration order.
            writer.WriteMapHeader(value.Count);
            foreach (var item in value)
            {
                this.formatter_Keys.Serialize(ref writer, item.Key, options);
                this.formatter_Values.Serialize(ref writer, item.Value, options);
            }
        }
    }

    /// <inheritdoc/>
    public Dictionary<string, StringValues> Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
    {
        // Nil is read as null, which matches how Serialize writes both null and empty
        // dictionaries.
        if (reader.TryReadNil())
        {
            return null;
        }

        var len = reader.ReadMapHeader();
        if (!cache_dictionary.TryGetRawObject(out var result))
        {
            // The map length only sets the capacity when a new dictionary is made; a pooled
            // dictionary keeps its own capacity.
            result = new Dictionary<string, StringValues>(len, StringComparer.OrdinalIgnoreCase);
        }

        for (int i = 0; i < len; i++)
        {
            var key = this.formatter_Keys.Deserialize(ref reader, options);
            var value = this.formatter_Values.Deserialize(ref reader, options);

            // Keys that differ only in case overwrite each other, so "Accept" followed by "accept"
            // leaves one entry holding the later value.
            result[key] = value;
        }

        // The returned dictionary may be a pooled instance that the caller now owns.
        return result;
    }
}

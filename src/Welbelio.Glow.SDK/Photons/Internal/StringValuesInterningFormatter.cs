/*
 * Reads and writes StringValues as an integer count followed by that many strings. An empty value
 * is written as nil and read back as StringValues.Empty. Each entry is read through ReadEntry.
 */
using MessagePack;
using MessagePack.Formatters;
using Microsoft.Extensions.Primitives;
using System;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.SDK.Photons.Internal;

/// <summary>
/// Custom MessagePack formatter for StringValues that interns strings to reduce GC pressure.
/// Standard StringValues formatter allocates new strings for every deserialization.
/// This formatter interns the strings since HTTP header values are frequently repeated.
/// </summary>
public sealed partial class StringValuesInterningFormatter : IMessagePackFormatter<StringValues>
{
    public void Serialize(ref MessagePackWriter writer, StringValues value, MessagePackSerializerOptions options)
    {
        // An empty StringValues is written as nil and read back as StringValues.Empty.
        if (value.Count == 0)
        {
            writer.WriteNil();
            return;
        }

        // The count is written as a plain integer rather than an array header, and Deserialize
        // depends on this layout.
        writer.Write(value.Count);
        foreach (var item in value)
        {
            writer.Write(item);
        }
    }

    public StringValues Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
    {
        if (reader.TryReadNil())
        {
            return StringValues.Empty;
        }

        var count = reader.ReadInt32();
        // Each entry takes at least one byte, so the count cannot exceed the bytes left to read.
        // For example, a count of 1000 with 10 bytes remaining is rejected before the array is
        // allocated.
        if (count < 0 || count > reader.Sequence.Length - reader.Consumed)
        {
            throw new MessagePackSerializationException("Invalid StringValues entry count.");
        }

        if (count == 1)
        {
            // A single entry is wrapped directly, so no array is allocated.
            return new StringValues(ReadEntry(ref reader, options));
        }

        var items = new string[count];
        for (var i = 0; i < count; i++)
        {
            items[i] = ReadEntry(ref reader, options);
        }

        return new StringValues(items);
    }
}

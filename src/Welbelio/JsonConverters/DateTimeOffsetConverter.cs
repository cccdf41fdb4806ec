namespace Welbelio.JsonConverters;

using System;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;
 
/// <summary>
/// Reads DateTimeOffset from a string and writes it in the round-trip ("O") format.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class DateTimeOffsetConverter : JsonConverter<DateTimeOffset>
{
    public override DateTimeOffset Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return DateTimeOffset.Parse(reader.GetString());
    }
 
    public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
    {
        // The round-trip format keeps the offset and fractional seconds, independent of culture.
        writer.WriteStringValue(value.ToString("O"));
    }
}

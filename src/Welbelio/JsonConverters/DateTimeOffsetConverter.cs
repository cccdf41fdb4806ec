namespace Welbelio.JsonConverters;

using System;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;
 
/// <summary>
/// Reads and writes DateTimeOffset as a string using the current culture's format.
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
        // The default format keeps the offset, but its layout depends on the current culture.
        writer.WriteStringValue(value.ToString());
    }
}

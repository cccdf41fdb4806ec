namespace Welbelio.JsonConverters;

using System;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// Reads and writes DateTime as a string using the current culture's format.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class DateTimeConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return DateTime.Parse(reader.GetString());
    }
 
    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
    {
        // Output uses the current culture, so it reads back reliably only under the same culture.
        writer.WriteStringValue(value.ToString());
    }
}

namespace Welbelio.JsonConverters;

using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// Reads DateTime from a string in the current culture or the round-trip form, and writes it in
/// the round-trip ("O") format.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class DateTimeConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return DateTime.Parse(reader.GetString(), CultureInfo.CurrentCulture, DateTimeStyles.RoundtripKind);
    }
 
    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
    {
        // The round-trip format keeps the kind and fractional seconds, independent of culture.
        writer.WriteStringValue(value.ToString("O"));
    }
}

/*
 * Converts KaleidoscopeUID to and from a bare JSON number. Write emits Value, and Read uses
 * GetUInt32, which throws when the current token is not a number fitting an unsigned 32-bit
 * integer.
 */
using System;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Kaleidoscope;

[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class KaleidoscopeUIDJsonConverter : JsonConverter<KaleidoscopeUID>
{
    public override KaleidoscopeUID Read( ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options )
    {
        return new KaleidoscopeUID( reader.GetUInt32() );
    }

    public override void Write( Utf8JsonWriter writer, KaleidoscopeUID value, JsonSerializerOptions options )
    {
        writer.WriteNumberValue( value.Value );
    }
}

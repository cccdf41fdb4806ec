/*
 * Converts ClientUID to and from a bare JSON number. Write emits Value, and Read takes the current
 * token through GetUInt32, which throws unless the token is a number that fits a UInt32.
 */
using System;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Kaleidoscope;

[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ClientUIDJsonConverter : JsonConverter<ClientUID>
{
    public override ClientUID Read( ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options )
    {
        return new ClientUID( reader.GetUInt32() );
    }

    public override void Write( Utf8JsonWriter writer, ClientUID value, JsonSerializerOptions options )
    {
        writer.WriteNumberValue( value.Value );
    }
}

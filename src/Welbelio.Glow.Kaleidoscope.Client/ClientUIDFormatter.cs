/*
 * Tells MessagePack to write a ClientUID as its bare unsigned 32-bit Value and to rebuild one from
 * a read UInt32, so the wire form is a plain integer.
 */
using MessagePack;
using MessagePack.Formatters;
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope;

[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ClientUIDFormatter : IMessagePackFormatter<ClientUID>
{
    public void Serialize( ref MessagePackWriter writer, ClientUID value, MessagePackSerializerOptions options )
    {
        writer.Write( value.Value );
    }

    public ClientUID Deserialize( ref MessagePackReader reader, MessagePackSerializerOptions options )
    {
        return new ClientUID( reader.ReadUInt32() );
    }
}

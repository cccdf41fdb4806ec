/*
 * Tells MessagePack to write a KaleidoscopeUID as its unsigned 32-bit Value and to rebuild one by
 * reading a UInt32, so the identifier travels as a plain integer.
 */
using MessagePack;
using MessagePack.Formatters;
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope;

[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class KaleidoscopeUIDFormatter : IMessagePackFormatter<KaleidoscopeUID>
{
    public void Serialize( ref MessagePackWriter writer, KaleidoscopeUID value, MessagePackSerializerOptions options )
    {
        writer.Write( value.Value );
    }

    public KaleidoscopeUID Deserialize( ref MessagePackReader reader, MessagePackSerializerOptions options )
    {
        return new KaleidoscopeUID( reader.ReadUInt32() );
    }
}

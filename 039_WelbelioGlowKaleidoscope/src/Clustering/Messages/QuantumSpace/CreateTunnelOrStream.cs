using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Both request slots are always written; an unset one travels as nil and reads back null.
/// </summary>
[MessagePackObject(false)]
public class CreateTunnelOrStream
{
    [Key(0)] public ClientUID ClientId { get; set; }
    [Key(1)] public OpenTunnelRequest OpenTunnelRequest { get; set; }
    [Key(2)] public OpenStreamChannelRequest OpenStreamChannelRequest { get; set; }
}

/*
 * MessagePack request asking a node to open a tunnel or stream to one of its clients; the tunnel
 * request is used when set, otherwise the stream request.
 */
using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;


[MessagePackObject]
public sealed partial class CreateTunnelOrStream
{
    [Key(0)]
    public ClientUID ClientId { get; set; }
    [Key(1)]
    public OpenTunnelRequest? OpenTunnelRequest { get; set; }
    [Key(2)]
    public OpenStreamChannelRequest? OpenStreamChannelRequest { get; set; }
}

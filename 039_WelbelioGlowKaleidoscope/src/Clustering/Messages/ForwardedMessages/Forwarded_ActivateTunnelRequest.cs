using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;

/// <summary>
/// Two-slot array: ClientId, then the wrapped request, nil if null.
/// </summary>
[MessagePackObject(false)]
public class Forwarded_ActivateTunnelRequest
{
    [Key(0)] public ClientUID ClientId {get; set;}
    [Key(1)] public ActivateTunnelRequest Message {get; set;}
}

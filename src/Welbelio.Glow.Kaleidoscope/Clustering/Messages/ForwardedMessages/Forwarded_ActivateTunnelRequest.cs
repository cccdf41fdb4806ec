using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;

/// <summary>
/// Two-slot array: ClientId, then the wrapped request, nil if null.
/// </summary>
public partial class Forwarded_ActivateTunnelRequest
{
}

using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;

/// <summary>
/// Two-slot array: ClientId, then the wrapped message, nil if null.
/// </summary>
public partial class Forwarded_RequestStatusUpdateMsg
{
}

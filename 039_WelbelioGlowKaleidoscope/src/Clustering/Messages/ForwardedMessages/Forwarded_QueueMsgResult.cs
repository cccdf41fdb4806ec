using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;

/// <summary>
/// Two-slot array: ClientId, then the wrapped result, nil if null.
/// </summary>
[MessagePackObject(false)]
public class Forwarded_QueueMsgResult
{
	[Key(0)] public ClientUID ClientId { get; set; }
	[Key(1)] public QueueMsgResult Message { get; set; }
}

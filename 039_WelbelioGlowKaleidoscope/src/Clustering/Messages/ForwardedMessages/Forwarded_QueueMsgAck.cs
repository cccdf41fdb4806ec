using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;

/// <summary>
/// Two-slot array: ClientId, then the wrapped ack, nil if null.
/// </summary>
[MessagePackObject(false)]
public class Forwarded_QueueMsgAck
{
    [Key(0)] public ClientUID ClientId { get; set; }
    [Key(1)] public QueueMsgAck Message { get; set; }
}

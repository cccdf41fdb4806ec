using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;

/// <summary>
/// Two-slot array: ClientId, then the wrapped message, nil if null.
/// </summary>
[MessagePackObject(false)]
public class Forwarded_QueueMsg
{
    [Key(0)] public ClientUID ClientId { get; set; }
    [Key(1)] public QueueMsg Message { get; set; }
}

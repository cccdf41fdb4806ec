using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

/// <summary>
/// Two booleans only; the formatter never consults the resolver.
/// </summary>
[MessagePackObject(false)]
public class ForwardQueueMsgAck
{
    [Key(0)] public bool IsSuccess { get; set; }
    [Key(1)] public bool KickClient { get; set; }
}

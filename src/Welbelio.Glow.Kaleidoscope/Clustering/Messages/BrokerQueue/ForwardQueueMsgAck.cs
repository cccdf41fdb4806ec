using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

/// <summary>
/// Two booleans only; the formatter never consults the resolver.
/// </summary>
public partial class ForwardQueueMsgAck
{
}

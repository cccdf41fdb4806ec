using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

/// <summary>
/// Two-slot array: QueueName, then ClientId.
/// </summary>
public partial class ConsumerRemove
{
}

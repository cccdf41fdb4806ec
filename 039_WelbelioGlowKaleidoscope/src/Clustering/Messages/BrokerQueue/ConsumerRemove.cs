using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

/// <summary>
/// Two-slot array: QueueName, then ClientId.
/// </summary>
[MessagePackObject(false)]
public class ConsumerRemove
{
    [Key(0)] public string QueueName { get; set; }
    [Key(1)] public ClientUID ClientId { get; set; }
}

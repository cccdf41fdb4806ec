using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

[MessagePackObject(false)]
public class ConsumerAdd
{
    [Key(0)] public string QueueName { get; set; }
    [Key(1)] public ClientUID ClientId { get; set; }
    [Key(2)] public bool IsAsync { get; set; }
    /// <summary>
    /// Written as an unsigned 32-bit integer, read with ReadUInt32.
    /// </summary>
    [Key(3)] public uint P2PRoutingKeyCode { get; set; }
}

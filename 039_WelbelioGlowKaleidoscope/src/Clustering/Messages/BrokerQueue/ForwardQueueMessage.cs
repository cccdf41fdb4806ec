using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

[MessagePackObject(false)]
public class ForwardQueueMessage
{
    [Key(0)] public ClientUID ClientId { get; set; }
    [Key(1)] public string QueueName { get; set; }
    /// <summary>
    /// Message and BatchMessage are both always written; an unset one travels as nil.
    /// </summary>
    [Key(2)] public QueueMsg Message { get; set; }
    [Key(3)] public QueueMsgBatch BatchMessage { get; set; }
}

/*
 * Wraps a queue message so it can travel as a MessagePack message.
 */
using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

public partial class ForwardQueueMessage
{
    /// <summary>
    /// Serialized under key 2.
    /// </summary>
    [Key(2)] public QueueMsg Message { get; set; }
}

/*
 * MessagePack contract carrying a batch of queue messages for one client and queue; keys go from 1
 * to 3, with key 2 unassigned.
 */
using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue
{
    [MessagePackObject]
    public sealed partial class ForwardQueueMessage
    {
        [Key(0)]
        public ClientUID ClientId { get; set; }

        [Key(1)]
        public string QueueName { get; set; }

        [Key(3)]
        public QueueMsgBatch BatchMessage { get; set; }
    }
}

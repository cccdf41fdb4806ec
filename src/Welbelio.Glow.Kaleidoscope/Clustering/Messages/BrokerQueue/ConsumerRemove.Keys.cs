/*
 * MessagePack contract naming the queue and client whose consumer is removed; keys 0 and 1 match
 * ConsumerAdd.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue
{
    [MessagePackObject]
    public sealed partial class ConsumerRemove
    {
        [Key(0)]
        public string QueueName { get; set; }

        [Key(1)]
        public ClientUID ClientId { get; set; }
    }
}

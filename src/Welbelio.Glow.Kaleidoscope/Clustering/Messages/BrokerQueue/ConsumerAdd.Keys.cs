/*
 * MessagePack contract for adding a consumer to a broker queue, serialized by integer keys 0 to 2.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue
{
    [MessagePackObject]
    public sealed partial class ConsumerAdd
    {
        [Key(0)]
        public string QueueName { get; set; }

        [Key(1)]
        public ClientUID ClientId { get; set; }

        [Key(2)]
        public bool IsAsync { get; set; }

    }
}

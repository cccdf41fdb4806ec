/*
 * MessagePack reply to a forwarded queue message, reporting success and whether the client should
 * be kicked.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue
{
    [MessagePackObject]
    public sealed partial class ForwardQueueMsgAck
    {
        [Key(0)]
        public bool IsSuccess { get; set; }

        [Key(1)]
        public bool KickClient { get; set; }
    }
}

/*
 * Consumer record for the ordered queue, holding the consumer's own ordered request queue.
 */
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Queues;

internal sealed class OrderedQueueConsumerInfo : BrokerQueue.ConsumerInfo
{
    public RequestQueueConsumer<(QueueMsg, QueueMsgBatch)> msgQueue = null!;
}

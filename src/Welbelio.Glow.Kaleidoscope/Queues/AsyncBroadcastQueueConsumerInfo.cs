/*
 * Holds per-consumer data for the broadcast queue; it adds nothing to the base.
 */
namespace Welbelio.Glow.Kaleidoscope.Queues;

sealed class AsyncBroadcastQueueConsumerInfo : BrokerQueue.ConsumerInfo
{
}

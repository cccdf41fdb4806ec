/*
 * Holds per-consumer data for the async queue; it adds nothing to the base.
 */
namespace Welbelio.Glow.Kaleidoscope.Queues;

sealed class AsyncQueueConsumerInfo : BrokerQueue.ConsumerInfo
{
}

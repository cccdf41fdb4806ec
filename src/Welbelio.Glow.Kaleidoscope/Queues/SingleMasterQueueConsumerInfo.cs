/*
 * Consumer record for the single-master queue, adding nothing to the base.
 */
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Queues;

internal sealed class SingleMasterQueueConsumerInfo : BrokerQueue.ConsumerInfo
{
}

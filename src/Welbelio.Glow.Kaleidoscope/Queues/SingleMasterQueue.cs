/*
 * Sends every message to one elected consumer, picked from debugger, then connected, then remote
 * consumers. That consumer is kept until it closes or freezes. The queue never reports itself as
 * P2P-enabled.
 */
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Queues;

internal sealed class SingleMasterQueue(QuantumSpaceInfo qSpace, string QueueName, TimespanEx AutoDeleteTime) : BrokerQueueBase<SingleMasterQueueConsumerInfo>(qSpace, QueueName, AutoDeleteTime, QueueTypes.SingleMasterQueue)
{
    public override bool IsP2PEnabled => false;
    /// <summary>
    /// Volatile, so GetConsumer sees the latest election without taking the lock.
    /// </summary>
    private volatile SingleMasterQueueConsumerInfo? electedConsumer;

    protected override int _ConsumerEstimation(QueueMsg msg)
    {
        return (_DebuggerConsumers.Count > 0 ? _DebuggerConsumers.Count : (_ConnectedConsumers.Count + _RemoteConsumers.Count)) > 0 ? 1 : 0;
    }

    protected sealed override SingleMasterQueueConsumerInfo? GetConsumer(QueueMsg formsg)
    {
        // Reading the field once keeps the null, open and frozen checks on a single instance.
        var current = electedConsumer;
        if (current == null || !current.IsOpen || current.IsFrozen)
        {
            electedConsumer = null;
        }
        if (electedConsumer == null)
        {
            _electNew();
        }

        return electedConsumer;
    }

    private void _electNew()
    {
        lock (this)
        {
            DictionaryTS<ClientUID, SingleMasterQueueConsumerInfo>? consumers = null;

            if (_DebuggerConsumers.Count > 0)
            {
                consumers = _DebuggerConsumers;
            }
            else if (_ConnectedConsumers.Count > 0)
            {
                consumers = _ConnectedConsumers;
            }
            else if (_RemoteConsumers.Count > 0)
            {
                consumers = _RemoteConsumers;
            }

            // Null when the chosen set has no unfrozen consumer, so the next GetConsumer call runs
            // the election again.
            electedConsumer = consumers?.FirstOrDefault(c => !c.Value.IsFrozen).Value;
        }
    }
}

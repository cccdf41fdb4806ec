/*
 * Delivers each message to one consumer, taken from debugger consumers when any exist, else from
 * connected, else from remote consumers. GetConsumer returns the message's preferred consumer when
 * it is open; otherwise it rotates round-robin through the chosen set. ConsumeMsg then pushes the
 * message into that consumer's request queue, which sends messages in order.
 */
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Queues;

internal sealed class OrderedQueue(QuantumSpaceInfo qSpace, string QueueName, TimespanEx AutoDeleteTime) : BrokerQueueBase<OrderedQueueConsumerInfo>(qSpace, QueueName, AutoDeleteTime, QueueTypes.OrderedQueue)
{
    /// <summary>
    /// Unlike the broadcast queue, one P2P-capable connected or remote consumer is enough, because
    /// only one consumer receives each message.
    /// </summary>
    public override bool IsP2PEnabled => _DebuggerConsumers.Count == 0
                                        && (_ConnectedConsumers.Any(c => c.Value.IsP2PEnabled)
                                            || _RemoteConsumers.Any(c => c.Value.IsP2PEnabled));
    /// <summary>
    /// Round-robin order kept across GetConsumer calls and guarded by locking on itself.
    /// </summary>
    private readonly Queue<OrderedQueueConsumerInfo> _ConsumersDequeue = [];

    protected override int _ConsumerEstimation(QueueMsg msg)
    {
        // The result is 1 when any consumer exists, else 0, because each message goes to one
        // consumer only.
        return (_DebuggerConsumers.Count > 0 ? _DebuggerConsumers.Count : (_ConnectedConsumers.Count + _RemoteConsumers.Count)) > 0 ? 1 : 0;
    }

    protected sealed override OrderedQueueConsumerInfo? GetConsumer(QueueMsg formsg)
    {
        DictionaryTS<ClientUID, OrderedQueueConsumerInfo> consumers;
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
        else
        {
            return null;
        }

        // The chosen set holds exactly one entry here, and it is returned unless frozen; the
        // preferred consumer and rotation are skipped.
        if (consumers.Count <= 1)
        {
            return consumers.FirstOrDefault(c => !c.Value.IsFrozen).Value;
        }
        // A preferred id of 0 means none. The lookup searches connected, then remote, and drops a
        // hit that is disposed or closed.
        if (formsg._PreferredConsumer != 0)
        {
            OrderedQueueConsumerInfo? ci = null;

            ci ??= _ConnectedConsumers.TryGetValue(new ClientUID(formsg._PreferredConsumer), out var _ci0) ? _ci0 : null;
            ci ??= _RemoteConsumers.TryGetValue(new ClientUID(formsg._PreferredConsumer), out var _ci1) ? _ci1 : null;
            if (ci is not null)
            {
                if (ci.IsDisposed || !ci.IsOpen)
                {
                    ci = null;
                }
            }
            if (ci is not null)
            {
                return ci;
            }
        }

        lock (_ConsumersDequeue)
        {
            // When a round is used up, the queue refills from the chosen set. Example: A, B and C
            // are returned over three calls, and the fourth call refills.
            if (_ConsumersDequeue.Count == 0)
            {
                foreach (var c in consumers.Values) _ConsumersDequeue.Enqueue(c);
            }
            // Unusable entries are dequeued and dropped for this round. If none remain usable,
            // null is returned and the next call refills.
            while (_ConsumersDequeue.Count > 0)
            {
                var c = _ConsumersDequeue.Dequeue();
                if (c is not null && !c.IsDisposed && c.IsOpen && !c.IsFrozen)
                {
                    return c;
                }
            }
        }

        return null;
    }

    protected override void _SetupNewQueueConsumer(OrderedQueueConsumerInfo info)
    {
        base._SetupNewQueueConsumer(info);
        info.msgQueue = new RequestQueueConsumer<(QueueMsg, QueueMsgBatch)>(
            RequestHandler: tuple => __sendMsg(info, tuple.Item1, tuple.Item2));
    }

    protected override void ConsumeMsg(OrderedQueueConsumerInfo consumer, QueueMsg msg, QueueMsgBatch batchMsg)
    {
        if (consumer is not null)
        {
            consumer.msgQueue?.EnqueueAsync((msg, batchMsg));
        }
    }
}

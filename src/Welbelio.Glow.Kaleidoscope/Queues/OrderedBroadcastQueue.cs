/*
 * Broadcasts each message to every registered consumer in order, and debugger consumers take over
 * delivery while any are attached. ConsumeMsg pushes the message into each consumer's own request
 * queue. _SetupNewQueueConsumer wires that queue to __sendMsg, so each consumer receives messages
 * one at a time in enqueue order.
 */
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Queues;

internal sealed class OrderedBroadcastQueue(QuantumSpaceInfo qSpace, string QueueName, TimespanEx AutoDeleteTime) : BrokerQueueBase<OrderedBroadcastQueueConsumerInfo>(qSpace, QueueName, AutoDeleteTime, QueueTypes.OrderedBroadcastQueue)
{
    /// <summary>
    /// All on an empty set is true, so with no consumers the queue reports P2P enabled; a single
    /// non-P2P consumer disables it.
    /// </summary>
    public override bool IsP2PEnabled => _DebuggerConsumers.Count == 0 &&
            _ConnectedConsumers.All(c => c.Value.IsP2PEnabled) &&
            _RemoteConsumers.All(c => c.Value.IsP2PEnabled);

    /// <summary>
    /// Example: 2 connected and 3 remote give 5; any debugger consumer replaces that with the
    /// debugger count.
    /// </summary>
    protected override int _ConsumerEstimation(QueueMsg msg)
    {
        if (_DebuggerConsumers.Count > 0)
        {
            return _DebuggerConsumers.Count;
        }
        return _ConnectedConsumers.Count + _RemoteConsumers.Count;
    }

    protected sealed override OrderedBroadcastQueueConsumerInfo? GetConsumer(QueueMsg formsg)
    {
        OrderedBroadcastQueueConsumerInfo? s = null;
        // An empty or all-frozen set yields a default pair whose Value is null, so ??= falls
        // through to the next set.
        s ??= _DebuggerConsumers.FirstOrDefault(c => !c.Value.IsFrozen).Value;
        s ??= _ConnectedConsumers.FirstOrDefault(c => !c.Value.IsFrozen).Value;
        s ??= _RemoteConsumers.FirstOrDefault(c => !c.Value.IsFrozen).Value;

        return s;
    }

    protected override void _SetupNewQueueConsumer(OrderedBroadcastQueueConsumerInfo info)
    {
        base._SetupNewQueueConsumer(info);
        info.msgQueue = new RequestQueueConsumer<(QueueMsg, QueueMsgBatch)>(
            RequestHandler: tuple => __sendMsg(info, tuple.Item1, tuple.Item2));
    }

    protected override void ConsumeMsg(OrderedBroadcastQueueConsumerInfo consumer, QueueMsg msg, QueueMsgBatch batchMsg)
    {
        if (_DebuggerConsumers.Count > 0)
        {
            foreach (var (uid, ci) in _DebuggerConsumers)
            {
                ci?.msgQueue?.EnqueueAsync((msg, batchMsg));
            }
            return;
        }
        foreach (var (uid, ci) in _ConnectedConsumers)
        {
            ci?.msgQueue?.EnqueueAsync((msg, batchMsg));
        }
        foreach (var (uid, ci) in _RemoteConsumers)
        {
            // A client present in both the connected and remote sets gets the message once,
            // through its connected entry.
            if (!_ConnectedConsumers.ContainsKey(uid) && ci is not null)
            {
                ci?.msgQueue?.EnqueueAsync((msg, batchMsg));
            }
        }
    }
}

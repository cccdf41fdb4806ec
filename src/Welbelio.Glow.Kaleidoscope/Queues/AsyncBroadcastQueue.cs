/*
 * Delivers each queued message to every attached consumer instead of just one. Debugger consumers
 * take over while any are present: only they are counted, picked and sent to. The connected and
 * remote consumers are used again once no debugger remains.
 */
using System.Linq;

using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;


namespace Welbelio.Glow.Kaleidoscope.Queues;

sealed class AsyncBroadcastQueue : BrokerQueueBase<AsyncBroadcastQueueConsumerInfo>
{
    public AsyncBroadcastQueue(QuantumSpaceInfo qSpace,
                               string QueueName,
                               TimespanEx AutoDeleteTime) : base(qSpace,
                                                                 QueueName,
                                                                 AutoDeleteTime,
                                                                 QueueTypes.AsyncBroadcastQueue)
    { }

    /// <summary>
    /// True for an empty queue, since All is true when there are no items; any debugger consumer
    /// makes it false.
    /// </summary>
    public override bool IsP2PEnabled => this._DebuggerConsumers.Count == 0 && this._ConnectedConsumers.All(c => c.Value.IsP2PEnabled) && this._RemoteConsumers.All(c => c.Value.IsP2PEnabled);

    /// <summary>
    /// With no debuggers, 3 connected and 2 remote consumers give 5; one debugger gives 1 whatever
    /// else is attached.
    /// </summary>
    protected override int _ConsumerEstimation(QueueMsg msg)
    {
        if(this._DebuggerConsumers.Count <= 0)
        {
            return this._ConnectedConsumers.Count + this._RemoteConsumers.Count;
        }
        else
        {
            return this._DebuggerConsumers.Count;
        }
    }

    /// <summary>
    /// Looks at debuggers first, then connected, then remote, and takes the first consumer that is
    /// not frozen. It returns null when every group is empty or fully frozen.
    /// </summary>
    protected sealed override AsyncBroadcastQueueConsumerInfo GetConsumer(QueueMsg formsg)
    {
        var item = this._DebuggerConsumers.FirstOrDefault(c => !c.Value.IsFrozen).Value;

        if(item == null)
        {
            item = this._ConnectedConsumers.FirstOrDefault(c => !c.Value.IsFrozen).Value
                 ?? this._RemoteConsumers.FirstOrDefault(c => !c.Value.IsFrozen).Value;
        }

        return item;
    }

    /// <summary>
    /// The chosen consumer is not what decides delivery: the message goes to the whole active
    /// group. The sends start with 16 passed as the limit, and the method returns without waiting
    /// for them.
    /// </summary>
    protected override void ConsumeMsg(AsyncBroadcastQueueConsumerInfo consumer,
                                       QueueMsg msg,
                                       QueueMsgBatch batchMsg)
    {
        if(this._DebuggerConsumers.Count > 0)
        {
            ParallelEx.AsyncConsumption(this._DebuggerConsumers.Values, 16, _c => this.__sendMsg(_c, msg, batchMsg).AsTask()).IgnoreWarning();
        }
        else
        {
            ParallelEx.AsyncConsumption(this._ConnectedConsumers.Values, 16, _c => this.__sendMsg(_c, msg, batchMsg).AsTask()).IgnoreWarning();
            ParallelEx.AsyncConsumption(this._RemoteConsumers.Values, 16, _c => this.__sendMsg(_c, msg, batchMsg).AsTask()).IgnoreWarning();
        }
    }
}

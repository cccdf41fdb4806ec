using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;

namespace Welbelio.Glow.Kaleidoscope.Queues;

/// <summary>
/// Work queue without ordering: each message goes to one consumer, taken in turn, and sends are
/// not serialised per consumer.
/// </summary>
internal sealed class AsyncQueue(QuantumSpaceInfo qSpace, string QueueName, TimespanEx AutoDeleteTime) : BrokerQueueBase<AsyncQueueConsumerInfo>(qSpace, QueueName, AutoDeleteTime, QueueTypes.AsyncQueue)
{
    public override bool IsP2PEnabled => _DebuggerConsumers.Count == 0
                                        && (_ConnectedConsumers.Any(c => c.Value.IsP2PEnabled)
                                            || _RemoteConsumers.Any(c => c.Value.IsP2PEnabled));
    private int _next;

    protected override int _ConsumerEstimation(QueueMsg msg)
    {
        return (_DebuggerConsumers.Count > 0 ? _DebuggerConsumers.Count : (_ConnectedConsumers.Count + _RemoteConsumers.Count)) > 0 ? 1 : 0;
    }

    protected sealed override AsyncQueueConsumerInfo? GetConsumer(QueueMsg formsg)
    {
        // Debuggers first, then connected, then remote consumers, as in the other queues.
        DictionaryTS<ClientUID, AsyncQueueConsumerInfo> consumers =
            _DebuggerConsumers.Count > 0 ? _DebuggerConsumers :
            _ConnectedConsumers.Count > 0 ? _ConnectedConsumers : _RemoteConsumers;

        if (formsg._PreferredConsumer != 0
            && (_ConnectedConsumers.TryGetValue(new ClientUID(formsg._PreferredConsumer), out var pc) || _RemoteConsumers.TryGetValue(new ClientUID(formsg._PreferredConsumer), out pc))
            && pc is not null && !pc.IsDisposed && pc.IsOpen && !pc.IsFrozen)
            return pc;

        var list = consumers.Values.Where(c => c is not null && !c.IsDisposed && c.IsOpen && !c.IsFrozen).ToList();
        if (list.Count == 0) return null;
        return list[(int)((uint)Interlocked.Increment(ref _next) % (uint)list.Count)];
    }
}

/*
 * Receives a reliable, ordered message stream and acknowledges it back to the sender. _OnRX puts
 * incoming IDs into sequence and buffers out-of-order arrivals, passing in-order messages to the
 * RQC queue. The queue's worker first enqueues each ID for acknowledgement, then hands the message
 * to OnMessage or, if that returns false, to OnMessageReceived. A second queue batches those IDs
 * into Acks messages, which also report gaps when many messages are waiting. On disposal, both
 * queues are flushed before the channel is unregistered.
 */
using Welbelio.SPChannel.Messages.ReliableOrdererChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.SPChannel.Channels
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class ReliableOrdererInChannelBase : Channel
    {
        RequestQueueConsumer<MessageInfo> RQC = null;
        RequestQueueConsumer<uint> ackDispatcher = null;

        public OnMessageReceivedDelegate OnMessageReceived;

        public ReliableOrdererInChannelBase() : base()
        {
            // Both consumers use the BlockConsumer flooding-protection method.
            ackDispatcher = new RequestQueueConsumer<uint>(__ackDispatcherWorker, 512, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 16, false);
            RQC = new RequestQueueConsumer<MessageInfo>(__msgHandlerWorker, 32, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 16, false);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class MessageInfo
        {
            public object Message;
            public uint MessageID;
            public DateTime ArrivalTime;
        }


        const uint seqRangeMiddle = uint.MaxValue >> 1;
        const uint seqRangeEdgeHigh = uint.MaxValue - 10000;
        const uint seqRangeEdgeLow = 10000;
        private readonly Dictionary<uint, MessageInfo> outoforder = new();
        private uint expectedID = 1;

        public delegate void OnMessageReceivedDelegate(IConnection Connection, ReliableOrdererInChannelBase Channel, object Message);

        /// <summary>
        /// Subclasses return true to mark a message as handled, which stops OnMessageReceived from
        /// also being raised.
        /// </summary>
        protected virtual ValueTask<bool> OnMessage(object Message) => new ValueTask<bool>(false);

        private async ValueTask __msgHandlerWorker(ArraySegment<MessageInfo> items)
        {
            foreach (var item in items)
            {
                object Message = item.Message;
                uint MessageID = item.MessageID;
                // The ID is queued for acknowledgement before the message is handled, so a message
                // is acknowledged even if its handler throws. Handler exceptions are swallowed.
                await ackDispatcher.EnqueueAsync(MessageID);
                try
                {
                    if (!await OnMessage(Message))
                        OnMessageReceived?.Invoke(Connection, this, Message);
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends one Acks message for a whole batch of received IDs. An empty batch sends nothing.
        /// </summary>
        private async ValueTask __ackDispatcherWorker(ArraySegment<uint> to_ack)
        {
            if (to_ack == null || to_ack.Count == 0)
                return;

            List<uint> missing = null;

            lock (outoforder)
            {
                // Once more than 10 messages are buffered out of order, the next 10 IDs from
                // expectedID that are not yet buffered are reported as missing, skipping 0 on a
                // wrap. Example: expectedID 5 with IDs 7 and 9 and up buffered gives missing 5, 6
                // and 8.
                if (outoforder.Count > 10)
                {
                    missing = new List<uint>();
                    uint tmpid = expectedID;
                    for (int i = 0; i < 10; i++)
                    {
                        if (!outoforder.ContainsKey(tmpid))
                            missing.Add(tmpid);

                        tmpid++;
                        if (tmpid == 0)
                            tmpid++;
                    }
                }
            }

            Acks acks = new Acks()
            {
                received = to_ack.AsEnumerable().ToList(),
                missing = missing
            };

            try
            {
                // Acks always use the MsgPack serializer at high priority, whatever serializer the
                // channel has. Send errors are ignored.
                await __txMessage(acks, false, false, 0, MessagePriority.HighPriority, default, Welbelio.SPChannel.Serializers.MsgPack.Serializer)
                    .ConfigureAwait(false);
            }
            catch { }
        }

        protected override async ValueTask _OnRX(object Message, bool IsRequest, bool IsResponse, uint MessageID, uint CorrelationID, bool IsCancelable)
        {
            // Yielding makes the rest of the method run asynchronously, so the caller returns
            // before any ordering or enqueueing happens.
            await Task.Yield();
            if (IsDisposed)
                return;
            if (MessageID == 0)
                return;

            // DROP ON FLOOD PROTECTION
            if (expectedID <= seqRangeMiddle)
            {
                // The same drop windows as OrdererSyncChannel: stale IDs and IDs from the other
                // side of a wraparound are dropped before they are buffered.
                if (MessageID < expectedID || MessageID > seqRangeEdgeHigh)
                    return;
            }
            if (expectedID >= seqRangeMiddle)
            {
                if (MessageID < expectedID && MessageID > seqRangeEdgeLow)
                    return;
            }

            var rqc = RQC;
            if (rqc == null || rqc.IsDisposed)
                return;

            MessageInfo info = new MessageInfo()
            {
                Message = Message,
                MessageID = MessageID,
                ArrivalTime = DateTime.Now
            };
            lock (outoforder)
            {
                // An early ID is buffered and returns at once. A duplicate of an already buffered
                // ID replaces the earlier copy.
                if (MessageID != expectedID)
                {
                    outoforder[MessageID] = info;
                    return;
                }
            }
            // The in-order message is enqueued outside the lock, because an await cannot run
            // inside a lock statement.
            await rqc.EnqueueAsync(info);

            Monitor.Enter(outoforder);
            try
            {
                expectedID++;
                if (expectedID == 0)
                    expectedID++;

                while (outoforder.TryGetValue(expectedID, out info))
                {
                    // The lock is released while each buffered message is enqueued, then taken
                    // again before the dictionary and expectedID are updated.
                    Monitor.Exit(outoforder);
                    try
                    {
                        await rqc.EnqueueAsync(info);
                    }
                    finally
                    {
                        Monitor.Enter(outoforder);
                    }
                    outoforder.Remove(expectedID);
                    expectedID++;
                    if (expectedID == 0)
                        expectedID++;
                }
            }
            finally
            {
                Monitor.Exit(outoforder);
            }
        }

        /// <summary>
        /// The ack queue gets at most 30 seconds to send its pending acknowledgements before
        /// disposal continues.
        /// </summary>
        private async ValueTask FlushAndDisposeInternals()
        {
            var ad = ackDispatcher;
            if (ad != null && !ad.IsDisposed)
                await ad.FlushAndDisposeAsync().TimeoutAfter(TimespanEx.Seconds_30).ConfigureAwait(false);
        }

        /// <summary>
        /// Pending acks are flushed first, then pending messages, and only then does base
        /// unregistration run. Errors during flushing are ignored so unregistration still happens.
        /// </summary>
        protected override async ValueTask _OnBeforeDisposeUnregisterChannel()
        {
            try { await FlushAndDisposeInternals(); } catch { }
            if (RQC != null)
                try { await RQC.FlushAndDisposeAsync(); } catch { }

            await base._OnBeforeDisposeUnregisterChannel();
        }

        protected override async ValueTask _OnDisposed(string Message)
        {
            await base._OnDisposed(Message).ConfigureAwait(false);

            // Swapping each queue reference to null means any later _OnRX sees RQC as null and
            // drops the message.
            try { Interlocked.Exchange(ref RQC, null).DisposeSafe(); } catch { }
            try { Interlocked.Exchange(ref ackDispatcher, null).DisposeSafe(); } catch { }
        }
    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ReliableOrdererInChannel : ReliableOrdererInChannelBase
    {
        public ReliableOrdererInChannel() : base() { }
    }
}

/*
 * Delivers incoming messages to the base channel strictly in ascending message-ID order. A message
 * that arrives early is buffered until the gap before it is filled. Stale IDs and IDs from the
 * other side of a counter wraparound are dropped. If too many messages pile up waiting for a gap,
 * the gap is skipped. Delivery happens synchronously under the buffer lock, so only one message is
 * dispatched at a time.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.SPChannel.Channels
{
    /// <summary>
    /// For internal use only
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class OrdererSyncChannel : SyncChannelBase
    {
        /// <summary>
        /// The midpoint and the two 10000-wide edges set how far an ID may lag behind expectedID,
        /// or sit on the other side of a wraparound, before it is dropped.
        /// </summary>
        const uint seqRangeMiddle = uint.MaxValue >> 1;
        const uint seqRangeEdgeHigh = uint.MaxValue - 10000;
        const uint seqRangeEdgeLow = 10000;

        Dictionary<uint, MessageInfo> outoforder = new Dictionary<uint, MessageInfo>();

        volatile uint expectedID = 1;
        TimespanEx lastExpectationMatch = TimespanEx.GetTimeStamp();
        public TimespanEx NextExpectedMessageTimeout = TimespanEx.FromSeconds(30);

        public OrdererSyncChannel() : base()
        {
            generateIdForResponses = false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class MessageInfo
        {
            public object Message;
            public bool IsRequest;
            public uint MessageID;
            public bool IsCancelable;
        }

        protected override ValueTask _OnRX(object Message, bool IsRequest, bool IsResponse, uint MessageID, uint CorrelationID, bool IsCancelable)
        {
            MessageInfo info;

            // ID 0 is never sequenced: it does not advance expectedID and is never buffered.
            if (MessageID == 0)
            {
                // message id zero is reserved for system's use, dont care about it for response, then ignore it
                if (IsResponse)
                    _handleIncomingResponse(Message, CorrelationID);
                return default;
            }

            // DROP ON FLOOD PROTECTION
            if (expectedID <= seqRangeMiddle)
            {
                // In the lower half, IDs below expectedID are already handled or stale. IDs above
                // uint.MaxValue - 10000 belong to the stream before a wrap. Example: with
                // expectedID = 5, both 3 and uint.MaxValue - 5 are dropped.
                if (MessageID < expectedID || MessageID > seqRangeEdgeHigh)
                    return default;
            }
            if (expectedID >= seqRangeMiddle)
            {
                // In the upper half, small IDs up to 10000 are taken as coming after a wraparound
                // and are kept. Example: with expectedID = uint.MaxValue - 2, ID 3 is buffered,
                // but uint.MaxValue - 50000 is dropped.
                if (MessageID < expectedID && MessageID > seqRangeEdgeLow)
                    return default;
            }

            info = new MessageInfo()
            {
                IsRequest = IsRequest,
                MessageID = MessageID,
                Message = Message,
                IsCancelable = IsCancelable
            };

            lock (outoforder)
            {
                TimespanEx now = TimespanEx.GetTimeStamp();
                if (MessageID == expectedID)
                {
                    lastExpectationMatch = now;
                    // The base handler is waited on synchronously while the lock is held, so the
                    // next message cannot be dispatched before this one finishes.
                    base._OnRX(Message, IsRequest, IsResponse, MessageID, CorrelationID, IsCancelable).AsTask().Wait();
                    expectedID++;
                    // The counter skips 0 on wraparound, going from uint.MaxValue straight to 1,
                    // because 0 is reserved.
                    if (expectedID == 0) expectedID++;
                }
                else
                {
                    outoforder[MessageID] = info;
                    // Skips a gap when more than 20 messages are buffered, or more than 2 are
                    // buffered and no in-order match has occurred within
                    // NextExpectedMessageTimeout. expectedID then advances to the next buffered
                    // ID. Example: with expectedID 7 and buffered IDs 9, 10 and 11 after 30 s,
                    // expectedID becomes 9.
                    if (outoforder.Count > 20 || (outoforder.Count > 2) && now - lastExpectationMatch > NextExpectedMessageTimeout)
                    {
                        while (!outoforder.ContainsKey(expectedID))
                        {
                            expectedID++;
                        }
                    }
                }

                if (outoforder.Count > 0)
                {
                    // Drains every consecutive buffered message starting at expectedID. Example:
                    // once 7 arrives with 8 and 9 buffered, 8 and 9 follow immediately and
                    // expectedID ends at 10.
                    while (outoforder.TryGetValue(expectedID, out info))
                    {
                        outoforder.Remove(expectedID);
                        base._OnRX(info.Message, info.IsRequest, IsResponse, info.MessageID, CorrelationID, info.IsCancelable).AsTask().Wait();
                        expectedID++;
                        if (expectedID == 0) expectedID++;
                    }
                }
            }

            return default;
        }
    }
}

/*
 * Hands every message a channel receives to a queue consumer and dispatches it from there. _OnRX
 * packs the message and its flags into an rx_process_req and enqueues it on RxConsumer.
 * HandleRXSync then sends responses to correlation handling, requests to request handling, and
 * anything else to OnMessageReceived. RequestReceived forwards requests to OnRequestReceived and
 * answers null when no handler is set. Disposal flushes the queue, waiting through TimeoutAfter
 * with 20 seconds, before the base channel is disposed.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Transport.TunnelChannel;



namespace Welbelio.SPChannel.Channels
{
    /// <summary>
    /// The innerChannel to use for interchanging simple objects between hosts. Things like Commands or Information exchange.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SyncChannelBase : CommonRPCChannel, CommonRPCChannel.IHasMessageEvents
	{
        public OnMessageReceivedDelegate OnMessageReceived { get; set; }

        public OnRequestReceivedDelegate OnRequestReceived { get; set; }

        /// <summary>
        /// Every received message passes through this consumer, with HandleRXSync as its handler.
        /// </summary>
        protected internal RequestQueueConsumer<rx_process_req> RxConsumer;

        public SyncChannelBase() : base() 
        {
            RxConsumer = new RequestQueueConsumer<rx_process_req>(HandleRXSync);
        }

        /// <summary>
        /// Only enqueues, so the receive path does not run handlers itself.
        /// </summary>
        protected override ValueTask _OnRX(Object Message, Boolean IsRequest, Boolean IsResponse, UInt32 MessageID, UInt32 CorrelationID, Boolean IsCancelable)
        {
            return RxConsumer.EnqueueAsync(new rx_process_req(Message, IsRequest, IsResponse, MessageID, CorrelationID, IsCancelable));
        }
        /// <summary>
        /// Immutable snapshot of one received message and its routing flags, carried through the
        /// queue.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal readonly struct rx_process_req
        {
            public readonly Object Message;
            public readonly Boolean IsRequest;
            public readonly Boolean IsResponse;
            public readonly UInt32 MessageID;
            public readonly UInt32 CorrelationID;
            public readonly Boolean IsCancelable;

            public rx_process_req(Object Message, Boolean IsRequest, Boolean IsResponse, UInt32 MessageID, UInt32 CorrelationID, Boolean IsCancelable)
            {
                this.Message = Message;
                this.IsRequest = IsRequest;
                this.IsResponse = IsResponse;
                this.MessageID = MessageID;
                this.CorrelationID = CorrelationID;
                this.IsCancelable = IsCancelable;
            }
        }

        protected ValueTask HandleRXSync(rx_process_req item)
        {
            // original values
            var Message = item.Message;
            var IsRequest = item.IsRequest;
            var IsResponse = item.IsResponse;
            var MessageID = item.MessageID;
            var CorrelationID = item.CorrelationID;
            var IsCancelable = item.IsCancelable;

            // Responses are checked first, so a message flagged as both response and request is
            // treated as a response.
            if (IsResponse)
            {
                _handleIncomingResponse(Message, CorrelationID);
                return default;
            }
            if (IsRequest)
            {
                return _handleIncomingRequest(Message, MessageID, IsCancelable);
            }

            // Copied to a local so the delegate cannot change between the null check and the call;
            // with no handler the message is dropped.
            OnMessageReceivedDelegate handler = OnMessageReceived;
            if (handler != null)
                return handler(Connection, this, Message);

            return default;
        }

        protected override ValueTask<object> RequestReceived(InProcessRequestInfo context, object request)
        {
            OnRequestReceivedDelegate handler = OnRequestReceived;
            if (handler != null)
                return handler(Connection, this, request, context.CancellationToken);

            // With no handler set every request is answered with null.
            return new ValueTask<object>((object)null);
        }

        protected override async ValueTask _OnDisposed(string Message)
        {
            // Queued messages are handled before the base channel is disposed.
            await RxConsumer.FlushAndDisposeAsync().TimeoutAfter(TimespanEx.FromSeconds(20));
            await base._OnDisposed(Message);
        }


    }

    
}

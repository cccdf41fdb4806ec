/*
 * Each message received by _OnRX is packed into an rx_process_req and queued on a bounded
 * RxConsumer, which hands the items one at a time to HandleRXSync, so relaying keeps arrival
 * order. HandleRXSync reads TargetChannel and TargetConnection afresh for each message, so links
 * can be set or changed while the channel runs. ForwardMessage and SendMessage are the outbound
 * path, sending plain messages with fresh IDs. Disposal drains the queue, runs base cleanup, then
 * disposes the linked channel and the target connection, each with a short time cap.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Security;
using Welbelio.SPChannel.Messages.TunnelChannel;
using Welbelio.SPChannel.Transport.TunnelChannel;



namespace Welbelio.SPChannel.Channels
{
    /// <summary>
    /// Relays traffic to a linked channel, else to a target connection, else to a user handler, in
    /// that order.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class TunnelChannel : Channel, ITunnelChannel, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Both return null while the channel has no Connection.
        /// </summary>
        public String RemoteHost => Connection?.RemoteHost;
        public String RemotePort => Connection?.RemotePort;

        /// <summary>
        /// Consulted only when TargetChannel is null, and disposed along with this channel.
        /// </summary>
        public TunnelConnection TargetConnection { get; set; }

        /// <summary>
        /// Public field read once per message by HandleRXSync and cleared atomically in
        /// _OnDisposed.
        /// </summary>
        public TunnelChannel TargetChannel;

        /// <summary>
        /// Called only when neither target is set; anything it throws is swallowed.
        /// </summary>
        public Func<Object, ValueTask> UserHandler_Message;

        public TunnelChannel() : base()
        {
            // At most 64 messages are queued; past that the queue clogs, so the sender is held
            // back rather than messages being dropped.
            RxConsumer = new RequestQueueConsumer<rx_process_req>(HandleRXSync, MaxQueuedRequests: 64, floodingProtection: RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer);
        }
        public static bool LinkChannels(TunnelChannel channel1, TunnelChannel channel2)
        {
            // If either channel is null, nothing is linked and neither channel is changed.
            if (channel1 is null || channel2 is null)
                return false;

            // Linking is two-way; disposing either side also disposes the other.
            channel1.TargetChannel = channel2;
            channel2.TargetChannel = channel1;

            return true;
        }

        /// <summary>
        /// Created in the constructor; _OnDisposed flushes and disposes it.
        /// </summary>
        protected internal RequestQueueConsumer<rx_process_req> RxConsumer;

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

        protected override ValueTask _OnRX(Object Message, Boolean IsRequest, Boolean IsResponse, UInt32 MessageID, UInt32 CorrelationID, Boolean IsCancelable)
        {
            // Returns the queue's ValueTask, so the receive path waits on the enqueue itself.
            return RxConsumer.EnqueueAsync(new rx_process_req(Message, IsRequest, IsResponse, MessageID, CorrelationID, IsCancelable));
        }

        async private ValueTask HandleRXSync(rx_process_req item)
        {
            {
                // original values
                var Message = item.Message;
                var IsRequest = item.IsRequest;
                var IsResponse = item.IsResponse;
                var MessageID = item.MessageID;
                var CorrelationID = item.CorrelationID;

                // Each target is read once into a local, so a message is routed by a single
                // snapshot even if the link is changed or cleared meanwhile.
                var targetConnection = TargetConnection;
                var targetChannel = TargetChannel;

                // Forwarding errors are swallowed so that one bad message does not stop the
                // consumer from handling later queued items.
                try
                {
                    // Channel forwarding takes priority over connection forwarding and the user
                    // handler.
                    if (targetChannel != null)
                    {
                        // forward to channel
                        if (!targetChannel.IsDisposed)
                        {
                            // The original request and response flags and both IDs are passed
                            // through, so request and response pairing carries across the link.
                            // Priority becomes normal and no cancellation token is passed.
                            await targetChannel.__txMessage(Message, IsRequest, IsResponse, CorrelationID, MessageID, MessagePriority.NormalPriority, default).ConfigureAwait(false);
                        }
                    }
                    else if (targetConnection != null)
                    {
                        // Only TunnelMessage can be passed to a connection; anything else is
                        // dropped.
                        if ((Message is TunnelMessage msg) == false)
                            return;

                        // forward to connection
                        if (!targetConnection.IsDisposed)
                        {
                            // process on connection level
                            await targetConnection._ConsumeMessage(msg).ConfigureAwait(false);
                        }
                    }
                    else if (UserHandler_Message != null)
                    {
                        // Kept separate from the outer catch so that user handler failures are
                        // isolated the same way as forwarding failures.
                        try
                        {
                            await UserHandler_Message(Message);
                        }
                        catch
                        {

                        }
                    }
                } catch
                {

                }
            }
        }

        public ValueTask ForwardMessage(TunnelMessage Message, MessagePriority priority, CancellationToken cancellationToken)
        {
            // Goes out as a plain one-way message, neither request nor response, with
            // CorrelationID 0 and a newly generated MessageID.
            return __txMessage(Message, IsRequest: false, IsResponse: false, CorrelationID: 0, MessageID: GenerateMessageID(), priority: priority, cancellationToken: cancellationToken);
        }
        public ValueTask SendMessage(Object Message, CancellationToken cancellationToken, MessagePriority priority = MessagePriority.NormalPriority)
        {
            // Same framing as ForwardMessage but accepts any object, and priority defaults to
            // normal.
            return __txMessage(Message, IsRequest: false, IsResponse: false, CorrelationID: 0, MessageID: GenerateMessageID(), priority: priority, cancellationToken: cancellationToken);
        }


        protected override async ValueTask _OnDisposed(String Message)
        {
            try
            {
                // Queued items get up to 20 seconds to be processed; a timeout or failure is
                // ignored so that disposal still continues.
                await RxConsumer.FlushAndDisposeAsync().TimeoutAfter(TimespanEx.FromSeconds(20));
            }
            catch
            {

            }
            // Runs only after the queue is drained, so queued messages can still be forwarded
            // before the base teardown.
            await base._OnDisposed(Message).ConfigureAwait(false);

            // Exchange clears the link first, so when the peer disposes it cannot dispose this
            // channel a second time.
            var targetChannel = Interlocked.Exchange(ref TargetChannel, null);
            if (targetChannel != null)
            {
                try
                {
                    // Each linked dispose is capped at 5 seconds, and a failure there does not
                    // stop this channel's own cleanup.
                    await targetChannel.DisposeAsync().AsTask().TimeoutAfter(TimespanEx.Seconds_5).ConfigureAwait(false);
                }
                catch
                {

                }
            }

            var connection = TargetConnection;
            if (connection is not null)
            {
                try
                {
                    await connection.DisposeAsync().AsTask().TimeoutAfter(TimespanEx.Seconds_5).ConfigureAwait(false);
                }
                catch
                {

                }
            }
            // Cleared after disposal so this channel no longer references the connection.
            TargetConnection = null;
        }

    }
}

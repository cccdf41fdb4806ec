using System.Threading;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Messages.ChannelManagement;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.SPChannel
{
    /// <summary>
    /// Represents a communication channel in the Welbelio Stream Protocol.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class Channel : IDisposable, IAsyncDisposable, IHasIsDisposed
    {
        internal object __ChannelOpenRequest = default!;

        /// <summary>
        /// Gets the channel open response.
        /// </summary>
        public ChannelOpenResponse ChannelOpenResponse = default!;

        /// <summary>
        /// Gets or sets the serializer used for message serialization and deserialization.
        /// </summary>
        public ISerializer Serializer;

        /// <summary>
        /// Gets a value indicating whether the channel is a tunnel endpoint.
        /// </summary>
        public bool IsTunnelEndpoint;

        /// <summary>
        /// Get or sets an object to be used as a tag for this channel
        /// </summary>
        public object? Tag = null;

        /// <summary>
        /// Gets the connection associated with this channel.
        /// </summary>
        public IConnection Connection { get; private set; } = default!;

        /// <summary>
        /// Gets the parent channel of this channel.
        /// </summary>
        public Channel? Parent { get; private set; } = null;

        /// <summary>
        /// Gets the unique identifier for this channel.
        /// </summary>
        public uint ChannelID { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the channel is open.
        /// </summary>
        public bool IsOpen => !IsDisposed && (Connection?.IsOpen ?? false);

        /// <summary>
        /// Gets or sets the name of the channel.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Triggered when the channel is closed.
        /// </summary>
        /// <remarks>
        /// This event is triggered when the channel is closed, whether by the remote peer or locally.
        /// </remarks>
        public event OnChannelCloseEventDelegate Closed;
        /// <summary>
        /// Triggered when the channel is opened.
        /// </summary>
        /// <remarks>
        /// This event is triggered when the channel is opened
        /// </remarks>
        public event OnChannelOpenEventDelegate Opened;

        /// <summary>
        /// Triggered when the channel is disposed.
        /// </summary>
        public event OnChannelDisposeEventDelegate Disposed;

        /// <summary>
        /// Delegate for handling channel closed events.
        /// </summary>
        /// <param name="Channel">The channel that was closed.</param>
        /// <param name="Message">The close message.</param>
        public delegate Task OnChannelCloseEventDelegate(Channel Channel, string Message);
        /// <summary>
        /// Delegate for handling channel disposed events.
        /// </summary>
        /// <param name="Channel">The channel that was disposed.</param>
        /// <param name="Message">The disposal message.</param>
        public delegate Task OnChannelDisposeEventDelegate(Channel Channel, string Message);

        /// <summary>
        /// Delegate for handling channel opened events.
        /// </summary>
        /// <param name="Channel">The channel that was opened.</param>
        public delegate Task OnChannelOpenEventDelegate(Channel Channel);

        /// <summary>
        /// Indicates if this channel is the owner
        /// </summary>
        public bool IsOwner { get; internal set; } = false;

        /// <summary>
        /// Indicates if this channel can be persisted or never disposed of. Default value is True
        /// </summary>
        public virtual bool IsPersistent { get; set; } = true;

        /// <summary>
        /// Indicates if this channel supports rented payload buffers from the shared channel pools
        /// </summary>
        internal virtual bool supportsRentSharedPayloadBuffer => false;

        /// <summary>
        /// Gets or sets the minimum priority level for messages sent through this channel.
        /// </summary>
        /// <remarks>The minimum priority level defines the lowest allowable priority for messages sent
        /// through the channel. For instance, if set to <see cref="MessagePriority.HighestPriority"/>, all
        /// messages sent through the channel will be of this priority - BACKGROUND will have a priority of HIGHEST, and HIGHEST priority will be untouched.</remarks>
        public MessagePriority MinimumPriority { get; set; } = MessagePriority.NormalPriority;

        /// <summary>
        /// When <see langword="false"/>, response messages sent via <see cref="__txMessage"/>
        /// use a <c>MessageID</c> of 0 instead of a generated one.
        /// </summary>
        protected bool generateIdForResponses = true;

        /// <summary>
        /// Indicates if this channel can be disposed or not. Defaults to True.
        /// </summary>
        internal bool CanBeDisposed = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Channel"/> class.
        /// </summary>
        public Channel()
        {
        }
        /// <summary>
        /// Sets the parameters for the channel.
        /// </summary>
        /// <param name="connection">The connection associated with this channel.</param>
        /// <param name="parent">The parent channel of this channel.</param>
        /// <param name="channelID">The unique identifier for this channel.</param>
        internal virtual void setParams(IConnection connection, Channel parent, uint channelID)
        {
            // Parent may be null, but a null connection is rejected here so that later sends have
            // a target.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection), "Connection cannot be null");
            Parent = parent;
            ChannelID = channelID;
            // This is null when the connection is some other IConnection implementation.
            // __txMessage then falls back to the interface.
            _basic_connection = connection as Connection;
        }

        /// <summary>
        /// Generates a unique message ID for this channel.
        /// </summary>
        protected uint GenerateMessageID()
        {
            // The counter is shared by every send on this channel, so Interlocked.Increment keeps
            // IDs distinct across threads. After int.MaxValue it wraps to int.MinValue, which
            // casts to 2147483648, so IDs run 1..4294967295 before reaching 0 again.
            uint messageID;
            int result;
            do
            {
                result = Interlocked.Increment(ref msgidcnt);
                messageID = (uint)result;
            } while (result == 0);
            return messageID;
        }

        #region OnOpen
        internal protected async Task OnOpen()
        {
            // The subclass hook completes before Opened subscribers run. If it throws, the event
            // is not raised.
            await _OnOpen();
            // The delegate is copied so that a concurrent unsubscribe cannot null it between the
            // check and the invoke.
            var evt = Opened;
            if (evt != null)
                await evt(this).ConfigureAwait(false);
        }


        /// <summary>
        /// Called when the channel is opened
        /// </summary>
        protected virtual Task _OnOpen()
        {
            return Task.CompletedTask;
        }
        #endregion

        #region OnClose
        internal protected async Task OnClose(string Message)
        {
            // The subclass hook runs first. If it throws, Closed subscribers are not notified.
            await _OnClose(Message);
            var evt = Closed;
            if (evt != null)
                await evt(this, Message).ConfigureAwait(false);
        }

        /// <summary>
        /// Called when the channel is closed
        /// </summary>
        protected virtual Task _OnClose(string Message)
        {
            return Task.CompletedTask;
        }
        #endregion

        /// <summary>
        /// Handles incoming messages for this channel.
        /// </summary>
        /// <param name="Message">The received message.</param>
        /// <param name="IsRequest">Indicates if the message was a request.</param>
        /// <param name="IsResponse">Indicates if the message was a response.</param>
        /// <param name="MessageID">The message ID of the received message.</param>
        /// <param name="CorrelationID">Correlation ID for associating a request/response pair including for auxiliary responses</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        internal ValueTask __onRX(object Message, bool IsRequest, bool IsResponse, uint MessageID, uint CorrelationID, bool IsCancelable)
        {
            // Dispatch goes straight to the subclass with no disposed check, so _OnRX can run on a
            // disposed channel.
            return _OnRX(Message, IsRequest, IsResponse, MessageID, CorrelationID, IsCancelable);
        }

        /// <summary>
        /// The message ID counter used for generating unique message IDs.
        /// </summary>
        private volatile int msgidcnt = 0;

        /// <summary>
        /// Sends a message through this channel.
        /// </summary>
        /// <param name="Message">The message to send.</param>
        /// <param name="IsRequest">Indicates if the message is a request.</param>
        /// <param name="IsResponse">Indicates if the message is a response.</param>
        /// <param name="CorrelationID">Correlation ID for associating a request/response pair including for auxiliary responses</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        protected ValueTask __txMessage(object Message, bool IsRequest, bool IsResponse, uint CorrelationID, MessagePriority priority, CancellationToken cancellationToken, ISerializer Serializer = null)
        {
            // This consumes a counter value for every request, and for responses unless
            // generateIdForResponses is false, in which case the response goes out with MessageID
            // 0.
            return __txMessage(Message, IsRequest, IsResponse, CorrelationID, (IsResponse && !generateIdForResponses) ? 0 : GenerateMessageID(), priority, cancellationToken, Serializer);
        }

        /// <summary>
        /// Sends a message through this channel.
        /// </summary>
        /// <param name="Message">The message to send.</param>
        /// <param name="IsRequest">Indicates if the message is a request.</param>
        /// <param name="IsResponse">Indicates if the message is a response.</param>
        /// <param name="CorrelationID">Correlation ID for associating a request/response pair including for auxiliary responses</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        protected ValueTask __txMessage(object Message, bool IsRequest, bool IsResponse, uint CorrelationID, uint MessageID, MessagePriority priority, CancellationToken cancellationToken, ISerializer Serializer = null)
        {
            // This also throws before setParams has run, because Connection is still null then.
            if (IsDisposed || Connection is null)
                throw new ObjectDisposedException("Channel");
            // The callback is copied once so it cannot change between the null check and the call.
            // A true return means it handled the message itself, and nothing is sent. It receives
            // the Serializer argument as passed, which may be null, not the channel's fallback.
            var txi = tx_intercept_cb;
            if (txi != null && txi(Message, IsRequest, IsResponse, CorrelationID, Serializer))
                return ValueTask.CompletedTask;
            // The numerically smaller of the requested priority and MinimumPriority is used, so no
            // message is sent with a value above MinimumPriority.
            var _priority = (MessagePriority)Math.Min((int)priority, (int)MinimumPriority);
            // When the connection is the concrete Connection type, the call goes to it directly.
            // Otherwise it goes through the IConnection interface. A per-call Serializer takes
            // precedence over the channel's own.
            var bc = _basic_connection;
            if(bc != null)
                return bc.TxMessage(this, Message, IsRequest, IsResponse, CorrelationID, MessageID, _priority, cancellationToken, Serializer ?? this.Serializer);
            return Connection.TxMessage(this, Message, IsRequest, IsResponse, CorrelationID, MessageID, _priority, cancellationToken, Serializer ?? this.Serializer);
        }

        /// <summary>
        /// Disposes all resources used by this channel.
        /// </summary>
        public void Dispose()
        {
            // This waits at most 5000 ms and ignores whether disposal finished, so teardown may
            // still be running after Dispose returns.
            this.DisposeAsync((string?)null).AsTask().Wait(5000);
        }
        
        /// <summary>
        /// Disposes all resources used by this channel.
        /// </summary>
        public void Dispose(string msg)
        {
            // The same five-second bounded wait applies here, with the message forwarded to the
            // Disposed handlers.
            this.DisposeAsync(msg).AsTask().Wait(5000);
        }

        /// <summary>
        /// Disposes all resources used by this channel.
        /// </summary>
        public ValueTask DisposeAsync()
        {
            return this.DisposeAsync((string?)null);
        }

        /// <summary>
        /// Tx intercept handler callback, for direct fast replies without the message machinery.
        /// </summary>
        internal OnTxInterceptDelegate? tx_intercept_cb = null;

        /// <summary>
        /// Pairs a response with the serializer to be used for it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class ResponseSerializer
        {
            public readonly ISerializer Serializer;
            public readonly object Response;
            /// <summary>
            /// Response is accepted as null even though the field is declared non-nullable.
            /// </summary>
            public ResponseSerializer(ISerializer Serializer, object? Response)
            {
                this.Serializer = Serializer;
                this.Response = Response;
            }
        }
        /// <summary>
        /// A true return means the interceptor consumed the outgoing message and __txMessage skips
        /// the connection.
        /// </summary>
        internal delegate bool OnTxInterceptDelegate(object? Message, bool IsRequest, bool IsResponse, uint CorrelationID, ISerializer Serializer);

        private Connection? _basic_connection = null;

        public async ValueTask DisposeAsync(String Message)
        {
            try
            {
                // When CanBeDisposed is false, disposal does nothing and IsDisposed stays false,
                // so the channel stays usable.
                if (!CanBeDisposed)
                    return;

                // This hook runs before the disposed check, so it runs again on every repeated
                // DisposeAsync call, not just the first. Its exceptions are discarded.
                try { await _OnBeforeDispose(); } catch { }

                // Only the first caller to get past this lock continues tearing down. Later or
                // concurrent calls return here.
                lock (this)
                {
                    if (IsDisposed)
                        return;
                    IsDisposed = true;
                }

                // IsDisposed is already true at this point, so any send attempted from this hook
                // or after it throws ObjectDisposedException.
                try { await _OnBeforeDisposeUnregisterChannel(); } catch { }

                // The channel is removed from its connection before _OnDisposed and the Disposed
                // event, and the close message is passed along.
                Connection?.UnregisterChannel(this, true, Message);

                try { await _OnDisposed(Message); } catch { }

                var evt = Disposed;
                // Disposed handlers are bounded by TimeoutAfter with two seconds. Any exception
                // from them or from the timeout ends up in the outer catch, so the returned task
                // never faults.
                if (evt != null)
                    await evt(this, Message).TimeoutAfter(TimespanEx.FromSeconds(2));
            }
            catch
            {
                // Ignore exceptions - channel is being torn down anyway
            }
        }

        /// <summary>
        /// Cancels a request previously made with the given request id
        /// </summary>
        /// <param name="RequestId">Request ID of the pending request to cancel</param>
        internal virtual bool __CancelRequest(uint RequestId)
        {
            // The base channel has no cancellable requests, so every ID reports as not cancelled.
            return false;
        }
        /// <summary>
        /// Request status for a given request id
        /// </summary>
        /// <param name="RequestId">Request ID of the pending request to query status for</param>
        /// <param name="isRunning">Boolean parameter flag which when set, indicates the request is currently running</param>
        /// <param name="Progress">Float value indicating how much progress has been reached for an operational request</param>
        /// <param name="Status">A human readable status for a pending request</param>
        /// <param name="Data">Request-specific data</param>
        internal virtual bool __StatusRequest(uint RequestId, out bool isRunning, out float Progress, out string Status, out string Data)
        {
            // These are the defaults reported when the request is unknown. The false return tells
            // the caller not to use them.
            isRunning = false;
            Progress = 0;
            Status = Data = null;
            return false;
        }

        /// <summary>
        /// Invokes when an incoming message is received for this channel.
        /// </summary>
        /// <param name="Message">The received message. This is the payload, not the entire message</param>
        /// <param name="IsRequest">Indicates if the message was a request. This is the flag set on the incoming message</param>
        /// <param name="IsResponse">Indicates if the message was a response. This is the flag set on the incoming message</param>
        /// <param name="MessageID">The message ID, to be sent in turn with a response</param>
        /// <param name="CorrelationID">Correlation ID for associating a request/response pair including for auxiliary responses</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        protected abstract ValueTask _OnRX(object Message, bool IsRequest, bool IsResponse, uint MessageID, uint CorrelationID, bool IsCancelable);

        /// <summary>
        /// Invokes when the channel is being closed, but disposal has not yet been invoked
        /// </summary>
        protected virtual ValueTask _OnBeforeDispose()
        {
            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// Invokes after the channel is marked as disposed, before it is unregistered from its connection
        /// </summary>
        protected virtual ValueTask _OnBeforeDisposeUnregisterChannel()
        {
            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// Method invoked when disposal of this channel is completed, but before notifying the
        /// Disposed event delegate
        /// </summary>
        protected virtual ValueTask _OnDisposed(String Message)
        {
            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// Gets a value indicating whether the channel has been disposed.
        /// </summary>
        public bool IsDisposed { get; private set; } = false;
    }
}

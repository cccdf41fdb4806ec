/*
 * Abstract base for transport-specific fibers. It holds identity and connection settings, some
 * given to the constructor and the rest set by derived classes. It raises connection and disposal
 * events and declares abstract messaging, streaming, consumer and routing-key operations. Message
 * serialization is the main concrete logic: PackMessage picks a serializer from the message's
 * runtime type and returns the bytes along with that type and a serializer id, and UnPackMessage
 * needs both to rebuild the object. Explicit IFiber members convert TimeSpan timeouts to
 * TimespanEx and forward to the abstract methods.
 */
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.SPChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using StreamingDirection = Welbelio.Glow.SDK.Fiber.StreamingDirection;

namespace Welbelio.Glow.Fiber
{
    /// <summary>
    /// This is the base class for all Fiber implementations. It provides message packing/unpacking and the common state and events, while derived classes implement the transport specific logic.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class Fiber : IFiber, IDisposable
    {
        /// <summary>
        /// Credentials are stored after the constructor passes them through TrimOrNull. Only
        /// derived classes can read them; the base class does nothing else with them.
        /// </summary>
        protected string AuthKey;
        protected string AuthKeyId;

        // =========================
        // Dispose events
        // =========================
        public delegate void OnDisposeEventDelegate(Fiber Fiber);

        /// <summary>
        /// Enumeration of supported serializers for messages.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private enum eFiberSerializers : byte
        {
            /// <summary>
            /// Tags stored next to each payload. PackMessage writes them and UnPackMessage
            /// dispatches on them, so each value must mean the same thing to sender and receiver.
            /// PackMessage produces Raw only for a null message.
            /// </summary>
            Raw = 0b_0,
            MessagePack = 0b_1,
            Json = 0b_10,
            FastMessage = 0b_11,
        }

        /// <summary>
        /// Connection state comes entirely from the derived transport; the base class never reads
        /// it.
        /// </summary>
        public abstract bool IsConnected { get; }

        /// <summary>
        /// Start-up is left to the transport; nothing in the base class calls it.
        /// </summary>
        public abstract Task StartAsync();

        /// <summary>
        /// The constructor sets these identity values once; derived classes may overwrite them
        /// through the protected setters.
        /// </summary>
        public string QuantumSpace { get; protected set; } = null;
        public long QuantumSpaceId { get; protected set; }
        public string EntityId { get; protected set; } = null;
        public string EntityType { get; protected set; } = null;

        /// <summary>
        /// The constructor does not set these, so they stay null, false or zero until a derived
        /// class fills them. Port is kept as a string, not a number.
        /// </summary>
        public string Hostname { get; protected set; } = null;
        public string Port { get; protected set; } = null;
        public string ConnectionString { get; protected set; } = null;
        public string Transport { get; protected set; } = null;
        public bool   IsP2PEnabled { get; protected set; } = false;
        public int    P2PPortRange_Start { get; protected set; }
        public int    P2PPortRange_End { get; protected set; }


        /// <summary>
        /// Only Dispose sets this, and nothing clears it; Dispose checks it so that later calls
        /// return immediately.
        /// </summary>
        public bool IsDisposed { get; private set; } = false;//Logically deleted (disposed) and no longer in use. 


        /// <summary>
        /// Raised by Dispose after _OnDisposed, through TaskEx.RunSafe rather than directly on the
        /// disposing thread.
        /// </summary>
        public event OnDisposeEventDelegate Disposed;

        /// <summary>
        /// Constructs an Fiber with the specified parameters.
        /// </summary>
        protected Fiber(string qSpaceName, long qSpaceId, string EntityId, string EntityType, string ConnectionString, string AuthKeyId, string AuthKey)
        {
            // Values are stored as given, with no null or empty checks; only the two credentials
            // go through TrimOrNull.
            this.QuantumSpace = qSpaceName;
            this.QuantumSpaceId = qSpaceId;
            this.EntityId = EntityId;
            this.EntityType = EntityType;
            this.ConnectionString = ConnectionString;
            this.AuthKeyId = AuthKeyId.TrimOrNull();
            this.AuthKey = AuthKey.TrimOrNull();
        }


		// =========================
		// Connectivity events
		// =========================
		public delegate void OnConnectionEstablishedEventDelegate(Fiber Fiber);
        public event OnConnectionEstablishedEventDelegate OnConnectionEstablished;
        /// <summary>
        /// Raisers for derived transports. The null-conditional call makes raising with no
        /// subscribers a no-op. Handlers run synchronously on the raising thread, so an exception
        /// from a handler reaches the derived caller.
        /// </summary>
        protected void InvokeEvent_OnConnectionEstablished() => OnConnectionEstablished?.Invoke(this);

        public delegate void OnConnectionLostEventDelegate(Fiber Fiber);
        public event OnConnectionLostEventDelegate OnConnectionLost;
        protected void InvokeEvent_OnConnectionLost() => OnConnectionLost?.Invoke(this);

        // =========================
        // BroadcastCallAsync overloads
        // =========================
        public ValueTask<IEnumerable<FiberMsg>> BroadcastCallAsync(
            string ExchangeName,
            string RoutingKey,
            FiberMsg Message,
            CancellationToken cancellationToken,
            TimespanEx? Timeout = null,
            string AcceptOnlyFromEntityType = null,
            bool EarlyExit = false,
            bool enableP2PForRoutingKey = false)
            => BroadcastCallAsync<FiberMsg>(
                ExchangeName,
                RoutingKey,
                Message,
                cancellationToken,
                Timeout,
                AcceptOnlyFromEntityType,
                EarlyExit,
                enableP2PForRoutingKey);

        #region Message Setup
        /// <summary>
        /// Setup a message for transmission. This method can be overridden by derived classes to add custom behavior or modify the message before it gets sent.
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public virtual bool SetupMessage(ref FiberMsg Message)
        {
            // The base implementation accepts every message unchanged; an override can replace the
            // instance through the ref parameter.
            return true;
        }

        /// <summary>
        /// Static, so it needs no connection. The checks run in order: a message that implements
        /// IFastMessage is packed with Pack even if it is also one of the wrapper types.
        /// </summary>
        public static byte[] PackMessage(FiberMsg Message, out Type msgType, out byte SerializerID)
        {
            if ( Message == null )
            {
                // A null message gives null bytes, a null type and the Raw id; UnPackMessage
                // returns null for a null payload before it looks at the id.
                msgType = null;
                SerializerID = (byte)eFiberSerializers.Raw;
                return null;
            }

            // Uses the runtime type, not the declared FiberMsg, so the receiver can create the
            // concrete class.
            msgType = Message.GetType();

            if ( Message is IFastMessage fm )
            {
                SerializerID = (int)eFiberSerializers.FastMessage;
                //We use the FastMessage interface for high-performance serialization.
                byte[] buf = new byte[fm.Length];
                // The buffer is sized from fm.Length before Pack runs. Pack gets the offset by
                // ref, but its final value is not used, so the whole buffer is returned even if
                // fewer bytes were written.
                int offset = 0;
                fm.Pack(ref offset, buf.AsSpan());
                return buf;
            }
            else if ( msgType == typeof(FiberMsgpack) )
            {
                // The type match is exact, so subclasses of FiberMsgpack fall through to the
                // default branch. The wrapper is dropped and msgType becomes the inner message's
                // type, which the receiver deserializes into.
                Message = ((FiberMsgpack)Message).Message;
                msgType = Message.GetType();
                SerializerID = (int)eFiberSerializers.MessagePack;
                return Message.ToMsgPackUnsafe();
            }
            else if ( msgType == typeof(FiberMsgPackedWithJson) )
            {
                // Unwrapped like the MessagePack wrapper, but tagged Json: the bytes are the JSON
                // of the inner message, which UnPackMessage reads back with FromJSONUnsafe.
                Message = ((FiberMsgPackedWithJson)Message).Message;
                msgType = Message.GetType();
                SerializerID = (int)eFiberSerializers.Json;
                return System.Text.Encoding.UTF8.GetBytes(Message.ToJSON());
            }

            // Default to MessagePack for generic messages.
            SerializerID = (int)eFiberSerializers.MessagePack;
            // Plain messages end up here with their own runtime type as msgType. They get the same
            // MessagePack tag the wrapper uses, so on the wire they look the same as wrapped
            // messages.
            return Message.ToMsgPackUnsafe();
        }

        // =========================
        // Unpack messages
        // =========================
        public object UnPackMessage(byte[] Payload, Type msgType, byte SerializerID)
        {
            // A null payload returns null whatever the serializer id is.
            if ( Payload == null ) return null;

            // Returns the same array instance, not a copy, and ignores msgType.
            if ( SerializerID == (int)eFiberSerializers.Raw )
                return Payload;

            if ( SerializerID == (int)eFiberSerializers.MessagePack )
                return Payload.FromMsgPackUnsafe(msgType);

            if ( SerializerID == (int)eFiberSerializers.Json )
                //it's a FiberMsgPackedWithJson
                return Payload.FromJSONUnsafe(msgType);

            if ( SerializerID == (int)eFiberSerializers.FastMessage )
            {
                // msgType must be a concrete type with a public parameterless constructor that
                // implements IFastMessage; otherwise CreateInstance or the cast throws. UnPack
                // reads from offset 0, and any bytes left after it are not checked.
                var msg = (IFastMessage)Activator.CreateInstance(msgType);
                int offset = 0;
                msg.UnPack(ref offset, Payload.AsSpan());
                return msg;
            }

            // An unrecognized serializer id is treated as MessagePack rather than rejected.
            return Payload.FromMsgPackUnsafe(msgType);
        }
		#endregion

		#region Connectivity Info
		/// <summary>
		/// Built by the transport from its own state, returning the ConnectionInfo and EndpointInfo
		/// descriptors used for monitoring.
		/// </summary>
		public abstract ConnectionInfo GetConnectionInfo(bool ignoreP2PSelfConnections);
		#endregion

		#region Messaging
		public abstract ValueTask<bool> SendMessage(string ExchangeName, string RoutingKey, FiberMsg Message, TimespanEx? Timeout = null, ushort ConsumerSelectionKey = 0, bool EarlyExit = false, bool enableP2PForRoutingKey = false, MessagePriority priority = MessagePriority.NormalPriority);
        public abstract ValueTask<FiberMsg> CallAsync(string ExchangeName, string RoutingKey, FiberMsg Message, CancellationToken cancellationToken, TimespanEx? Timeout = null, int DeliveryRetries = 0, TimespanEx? DeliveryRetryTimeout = null, uint PreferredConsumer = 0, string AcceptOnlyFromEntityType = null, AsyncRef<uint> ResponseProducerId = null, AsyncRef<string> ResponseProducerEntityId = null, bool EarlyExit = false, bool enableP2PForRoutingKey = false, bool doNotUseP2P = false, MessagePriority priority = MessagePriority.NormalPriority);
        /// <summary>
        /// Timeouts here use TimespanEx. The explicit IFiber members below convert TimeSpan values
        /// before forwarding to these methods.
        /// </summary>
        public abstract ValueTask<IEnumerable<TResp>> BroadcastCallAsync<TResp>(string ExchangeName, string RoutingKey, FiberMsg Message, CancellationToken cancellationToken, TimespanEx? Timeout = null, string AcceptOnlyFromEntityType = null, bool EarlyExit = false, bool enableP2PForRoutingKey = false) where TResp : SDK.Fiber.FiberMsg;
		#endregion

		#region Streaming
		/// <summary>
		/// A stream can be opened in two ways: by exchange and routing key with an initial message,
		/// or by an existing stream id.
		/// </summary>
		public abstract Task<Stream> CreateStream(string ExchangeName, string RoutingKey, FiberMsg Message, StreamingDirection Direction, CancellationToken cancellationToken, TimespanEx? Timeout = null, long? Length = null);
        public abstract Task<Stream> CreateStream(object streamID, StreamingDirection Direction, CancellationToken cancellationToken, TimespanEx? Timeout = null, long? Length = null);
        /// <summary>
        /// RejectStream and AcceptStream return a FiberMsg, which QueueConsumer passes back to its
        /// callers as object.
        /// </summary>
        public abstract FiberMsg RejectStream(object Response);
        public abstract FiberMsg AcceptStream(object Response, StreamingDirection Direction, object Context, Func<object, Stream, CancellationToken, Task> NewStreamHandler, TimespanEx? Timeout = null, long? Length = null);
        public abstract void CloseStream(object streamId);
        #endregion

        #region Client Consumers
        /// <summary>
        /// Returns the concrete QueueConsumer; the explicit IFiber.RegisterConsumer below exposes
        /// it as IQueueConsumer.
        /// </summary>
        public abstract QueueConsumer RegisterConsumer(string ExchangeName, string QueueName, string[] RoutingKeys, bool IsShared, QueueTypes QueueType, QueueRxAsyncDelegate Callback);
        public abstract QueueConsumer GetExistingConsumer(string QueueName);
		#endregion

		#region RoutingKey
		public abstract string BuildRoutingKey(string arg1, bool cacheIt = false);
        public abstract string BuildRoutingKey(string arg1, string arg2, bool cacheIt = false);
        public abstract string BuildRoutingKey(string arg1, string arg2, string arg3, bool cacheIt = false);
        public abstract string BuildRoutingKey(string arg1, string arg2, string arg3, string arg4, bool cacheIt = false);
        public abstract string BuildRoutingKey(params string[] args);

        public abstract string BuildRoutingKey(ulong DeploymentVersion, string arg1, bool cacheIt = false);
        public abstract string BuildRoutingKey(ulong DeploymentVersion, string arg1, string arg2, bool cacheIt = false);
        public abstract string BuildRoutingKey(ulong DeploymentVersion, string arg1, string arg2, string arg3, bool cacheIt = false);
        public abstract string BuildRoutingKey(ulong DeploymentVersion, string arg1, string arg2, string arg3, string arg4, bool cacheIt = false);
        public abstract string BuildRoutingKey(ulong DeploymentVersion, params string[] args);
        #endregion

        IQueueConsumer IFiber.RegisterConsumer(string ExchangeName, string QueueName, string[] RoutingKeys, bool IsShared, QueueTypes QueueType, QueueRxAsyncDelegate Callback)
            => RegisterConsumer(ExchangeName, QueueName, RoutingKeys, IsShared, QueueType, Callback);

        /// <summary>
        /// Converts TimeSpan? with TimespanEx.FromTimeSpan and leaves EarlyExit and
        /// enableP2PForRoutingKey at false. This non-generic adapter goes through the FiberMsg
        /// overload above, which calls the generic abstract method with TResp set to FiberMsg.
        /// </summary>
        ValueTask<IEnumerable<FiberMsg>> IFiber.BroadcastCallAsync(string ExchangeName, string RoutingKey, FiberMsg Message, CancellationToken cancellationToken, TimeSpan? Timeout, string AcceptOnlyFromEntityType) 
            => BroadcastCallAsync(ExchangeName, RoutingKey, Message, cancellationToken, TimespanEx.FromTimeSpan(Timeout), AcceptOnlyFromEntityType);

        ValueTask<IEnumerable<T>> IFiber.BroadcastCallAsync<T>(string ExchangeName, string RoutingKey, FiberMsg Message, CancellationToken cancellationToken, TimeSpan? Timeout, string AcceptOnlyFromEntityType) 
            => BroadcastCallAsync<T>(ExchangeName, RoutingKey, Message, cancellationToken, TimespanEx.FromTimeSpan(Timeout), AcceptOnlyFromEntityType);

        /// <summary>
        /// Logically deletes (disposes) the current instance and raises the <see cref="Disposed"/> event.
        /// </summary>
        public void Dispose()
        {
            if ( IsDisposed )
                return;
            // The flag is set before the hook runs, so IsDisposed already reads true inside
            // _OnDisposed and inside Disposed handlers.
            IsDisposed = true;
            try
            {
                // Exceptions from the derived hook are swallowed so that the Disposed event is
                // still raised.
                _OnDisposed();
            }
            catch { }

            // Dispose blocks for at most 2000 ms (2 seconds) on the handlers; if they take longer,
            // Dispose returns while they keep running.
            TaskEx.RunSafe(() =>
            {
                Disposed?.Invoke(this);
            }, "TaskEx.RunSafe exception caught", true)
            .Wait(2000);//freeze awaiter for a few seconds until it completes
        }
        /// <summary>
        /// Cleanup hook for derived classes, called from Dispose before Disposed is raised; empty
        /// by default.
        /// </summary>
        protected virtual void _OnDisposed() { }
    }
}

/*
 * Represents one remote peer in a P2PMesh along with the sockets that reach it: outgoing clients
 * this side dials and incoming connections the peer opened. SelectBestConnection picks the open
 * connection with the lowest RTT, preferring outgoing ones, and caches it. Connection, IsOpen,
 * RTT, Load and every send method read only that cache, so it must be refreshed after connections
 * open or close. Every connection gets the same handlers, which turn P2P queue traffic into
 * ordinary QueueMsg deliveries and pass tunnel, stream, status and cancel traffic to the client
 * connection. DisposeAsync detaches the peer from the mesh and disposes all its sockets.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Kaleidoscope.Client.P2P.Messages;
using Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using static Welbelio.SPChannel.Serializers.MsgPack;
using Welbelio.SPChannel.Transport.Sockets;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using SecurityModes = Welbelio.SPChannel.Transport.Sockets.SecurityModes;

namespace Welbelio.Glow.Kaleidoscope.Client.P2P;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed partial class P2PPeer : IAsyncDisposable
{
    /// <summary>
    /// Sends are refused with PeerUnavailabeException when the chosen connection's RTT is above
    /// this; for example, an RTT of 16 s throws "peer unavailable with rtt 16000ms".
    /// </summary>
    private static readonly TimespanEx maxAllowedSendRTT = TimespanEx.FromSeconds(15);

    public readonly P2PMesh Mesh;
    public readonly ClientUID ClientId;
    public readonly string EntityId;
    public readonly string EntityType;
    public readonly int EntityIdHashCode;
    public readonly long QuantumSpaceFence;
    public readonly string ServiceName;

    public byte[]? IncommingConnectionRequestSignature;
    public long IncommingConnectionRequestSignatureUnixTimestamp;
    public byte[]? OutgoingConnectionRequestSignature;
    public long OutgoingConnectionRequestSignatureUnixTimestamp;

    public byte[]? PublicKey;

    private uint _InFlightRequests;
    public uint InFlightRequests => _InFlightRequests;

    public bool IsDisposed { get; private set; }

    #region Connections
    /// <summary>
    /// Written by SelectBestConnection and cleared by OnIncomingConnectionClosed, possibly on other
    /// threads; volatile so readers of Connection see the latest reference without locking. It
    /// stays null until SelectBestConnection first finds an open connection.
    /// </summary>
    private volatile Connection? __cachedActiveConnection;

    public readonly HashSetTS<Connection> IncomingConnections = new();
    /// <summary>
    /// Keyed by "ip:port", the same string Connect and HasConnection build, so the peer holds at
    /// most one outgoing client per endpoint.
    /// </summary>
    public readonly DictionaryTS<string, Welbelio.SPChannel.Transport.Sockets.Client> OutgoingConnections = new();

    /// <summary>
    /// Returns the cached choice without re-evaluating it, and null once disposed, so the send
    /// methods then throw ObjectDisposedException.
    /// </summary>
    private Connection? chooseConnection()
    {
        if (IsDisposed) return null;

        return __cachedActiveConnection;
    }

    public Connection? SelectBestConnection()
    {
        // Closed incoming connections are pruned before the disposed check, so the set shrinks
        // even when nothing is selected.
        IncomingConnections.RemoveWhere(i => !i.IsOpen);
        if (IsDisposed)
        {
            return __cachedActiveConnection = null;
        }

        var outgoing = OutgoingConnections;
        if (outgoing.Count > 0)
        {
            // prefer outgoing connections, they are persistent and reconnecting automatically when lost
            var entry = outgoing
                .Where(c => c.Value.IsOpen)
                .OrderBy(v => v.Value.RTT)
                .FirstOrDefault();

            // When the dictionary has no open entry, FirstOrDefault returns a default pair whose
            // Value is null, and the code falls through to the incoming set. For example, outgoing
            // A open at 40 ms and B closed at 10 ms selects A.
            if (entry.Value is not null)
            {
                return __cachedActiveConnection = entry.Value;
            }
        }
        {
            // Reached only when no outgoing client is open; the open incoming connection with the
            // lowest RTT wins.
            var entry = IncomingConnections.Where(c => c.IsOpen).OrderBy(c => c.RTT).FirstOrDefault();
            if (entry is not null) return __cachedActiveConnection = entry;
        }
        return __cachedActiveConnection = null;
    }
    #endregion

    public Connection? Connection => chooseConnection();
    public bool IsOpen => Connection?.IsOpen ?? false;

    /// <summary>
    /// MaxValue when there is no connection, so a peer without one compares as the slowest.
    /// </summary>
    public TimespanEx RTT => Connection?.RTT ?? TimespanEx.MaxValue;
    public byte Load => Connection?.RemoteHostLoad ?? 0;

    #region Logging
    private LogLevel LogLevel => Mesh.ClientConnection.LogLevel;
    #endregion

    public P2PPeer(P2PMesh Mesh, ClientUID ClientId, string EntityId, string EntityType, long QuantumSpaceFence, string ServiceName)
    {
        this.Mesh = Mesh;
        this.ClientId = ClientId;
        this.EntityId = EntityId;
        this.EntityType = EntityType;
        this.QuantumSpaceFence = QuantumSpaceFence;
        this.ServiceName = ServiceName;

        // The hash is computed once here because EntityId is readonly.
        EntityIdHashCode = Welbelio.Extensions.ComputeSimpleHash(EntityId);
    }

    public bool HasConnection(string ip, int port) => OutgoingConnections.ContainsKey($"{ip}:{port}");
    /// <summary>
    /// Creates a persistent client to ip:port unless one already exists for that key. Any
    /// exception, including the 5 s timeout on the first connect, is swallowed, so callers never
    /// see a failure.
    /// </summary>
    public async Task Connect(string ip, int port)
    {
        try
        {
            // Returns early if DisposeAsync has already set IsDisposed.
            lock (this) if (IsDisposed) return;
            var key = $"{ip}:{port}";

            Welbelio.SPChannel.Transport.Sockets.Client? newConnection = null;
            lock (this)
            {
                // The client is registered under the lock before it connects, so a concurrent
                // Connect to the same endpoint returns here instead of dialing twice.
                if (OutgoingConnections.ContainsKey(key)) return;

                var securityFlags = SecurityModes.RSA_AES;

                var protocol = new Welbelio.SPChannel.Protocol(P2PProtocol.Name, P2PProtocol.Version, P2PProtocol.Types);
                // PublicKey is passed as a Base64 string when it is set; otherwise null is passed.
                newConnection = new Welbelio.SPChannel.Transport.Sockets.Client(ip, port, protocol, securityFlags, null, null, null, PublicKey is null ? null : Convert.ToBase64String(PublicKey), null);
                newConnection.Tag = this;
                newConnection.LogLevel = LogLevel.Error;
                newConnection.SocketOptions.NoDelay = true;
                newConnection.MaxMessageSize = Welbelio.Glow.Kaleidoscope.Protocol.MaxMessageSize;
                newConnection.IsPersistent = true;
                newConnection.UnencryptedForLocalConnections = true;

                // These are the same handlers incoming connections get, so messages are processed
                // identically whichever side dialed.
                newConnection.Negotiator = Negotiator;
                newConnection.MainChannel.OnMessageReceived = OnMessageReceived;
                newConnection.MainChannel.OnRequestReceived = OnRequestReceived;

                OutgoingConnections[key] = newConnection;

                // This only logs a warning; the connection is still kept.
                if (OutgoingConnections.Count > 20)
                    DebugEx.TraceWarning($"[P2P.Client] Too many outgoing connections detected ({OutgoingConnections.Count})");
            }

            // The handshake is awaited outside the lock so the lock is not held for up to 5 s.
            if (newConnection is not null) await Welbelio.Extensions.TimeoutAfter(newConnection.Connect(), TimespanEx.Seconds_5);
        }
        catch { }
    }

    /// <summary>
    /// Only sets the Tag and wires the handlers. Unlike SetupAcceptedIncomingConnection, it neither
    /// adds the connection to IncomingConnections nor watches for its close, so
    /// SelectBestConnection never picks it.
    /// </summary>
    public void SetupIncomingConnection(Connection conn)
    {
        if (conn is null) return;

        conn.Tag = this;
        conn.MainChannel.OnMessageReceived = OnMessageReceived;
        conn.MainChannel.OnRequestReceived = OnRequestReceived;
    }

    public void SetupAcceptedIncomingConnection(Connection conn)
    {
        if (conn is null) return;

        conn.Tag = this;
        conn.MainChannel.OnMessageReceived = OnMessageReceived;
        conn.MainChannel.OnRequestReceived = OnRequestReceived;

        // The close handler is what later removes the connection from the set and from the cache.
        conn.OnConnectionClose += OnIncomingConnectionClosed;
        IncomingConnections.Add(conn);

        if (IncomingConnections.Count > 20)
            DebugEx.TraceWarning($"[P2P.Client] Too many incoming connections detected ({IncomingConnections.Count})");
    }

    private void OnIncomingConnectionClosed(IConnection connection, string Message)
    {
        var c = connection as Connection;
        if (c is not null)
            IncomingConnections.Remove(c);

        // When the closed connection was the active one, the cache is cleared at once and a new
        // choice is computed in the background. Sends made in between find no connection and throw
        // ObjectDisposedException.
        if (__cachedActiveConnection == c)
        {
            __cachedActiveConnection = null;
            TaskEx.RunSafe(() => SelectBestConnection());
        }
    }

    #region Message Handling
    private async ValueTask OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        // A peer-sent QueueMsg is rebuilt as a Kaleidoscope QueueMsg attributed to this peer, with
        // DeliveryId 0 and the IsP2P and DoNotAck flags. ReplyTo carries this peer's ClientId with
        // the sender's component and CorrelationId. Messages with unknown routing codes are
        // dropped.
        if (Message is Messages.QueueMsg msg)
        {
            var consumer = Mesh.P2PRoutingKeyCodes.TryGetOrDefault(msg.P2PRoutingKeyCode, null);
            if (consumer is null) return;
            var qmsg = new Welbelio.Glow.Kaleidoscope.Messages.QueueMsg()
            {
                DeliveryId = 0,
                Flags = Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags.IsP2P | Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags.DoNotAck,
                ProducerClientId = ClientId,
                ProducerEntityId = EntityId,
                ProducerEntityType = EntityType,
                ProducerQuantumSpaceFence = QuantumSpaceFence,
                ProducerServiceName = ServiceName,
                ReplyTo = new ReplyInfo { ClientId = ClientId, ComponentId = msg.ReplyToProducerComponentId, CorrelationId = msg.CorrelationId },
                Payload = msg.Payload,
                MsgType = msg.MsgType,
                Serializer = msg.Serializer,
                Timeout = 0,
                ToF = 0,
            };
            // IsCancellable is the only flag carried over from the wire message.
            if (msg.Flags.HasFlag(Messages.QueueMsg.QueueMsgFlags.IsCancellable))
                qmsg.Flags |= Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags.IsCancellable;

            await consumer.HandleQueueMsg(Connection, Channel, qmsg, this);
        }
        else if (Message is Messages.QueueMsgResult res)
        {
            // A result is dropped unless its component id names a local Producer.
            if (Mesh.ClientConnection._Components.TryGetOrDefault(res.ReplyToProducerComponentId, null) is not Producer producer) return;

            // ReplyTo names the local ClientId here, unlike the QueueMsg branch, because the reply
            // targets a component on this side.
            var qmsg = new Welbelio.Glow.Kaleidoscope.Messages.QueueMsg()
            {
                DeliveryId = res.DeliveryId,
                Flags = Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags.IsP2P | Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags.DoNotAck,
                ProducerClientId = ClientId,
                ProducerEntityId = EntityId,
                ProducerEntityType = EntityType,
                ProducerQuantumSpaceFence = QuantumSpaceFence,
                ProducerServiceName = ServiceName,
                ReplyTo = new ReplyInfo { ClientId = Mesh.ClientConnection.ClientId, ComponentId = res.ReplyToProducerComponentId, CorrelationId = res.CorrelationId },
                Payload = res.Payload,
                MsgType = res.MsgType,
                Serializer = res.Serializer,
                Timeout = 0,
                ToF = 0,
            };

            // MsgType travels as the key made by GetMsgTypeKey in CreateP2pQueueMessage and is
            // turned back into a Type here.
            var type = Mesh.ClientConnection?.GetMsgTypeFromKey(qmsg.MsgType);
            producer.HandleDeliveryCb(qmsg, type!);
        }
        else if (Message is QueueMsgAckBatch ackBatch)
        {
            DebugEx.Assert("Should not be here");
        }
        else if (Message is RequestStatusUpdateMsg statusUpdate) // handle listing query
        {
            var su = Message as RequestStatusUpdateMsg;
            // A status update is forwarded only when its ConsumerClientId is this peer's own
            // ClientId; any other is dropped.
            if (su.ConsumerClientId != ClientId) return;
            await Mesh.ClientConnection.MainChannel_OnMessageReceived(Connection, Channel, su);
        }
        else if (Message is RequestCancelationMsg cancelation)
        {
            var cm = Message as RequestCancelationMsg;
            var requester = cm.ReplyTo;
            // A cancellation is forwarded only when its requester is this peer.
            if (requester.ClientId != ClientId) return;
            await Mesh.ClientConnection.MainChannel_OnMessageReceived(Connection, Channel, cancelation);
        }
        else
        {
            DebugEx.Assert("Unknown message received");
        }
    }

    private async ValueTask<object?> OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
    {
        // Only the tunnel and stream open/activate requests are served over P2P. They go to the
        // client connection's handler, and any other request returns null.
        if (Request is Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelRequest
            or Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelRequest
            or Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelRequest
            or Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamRequest)
            return await Mesh.ClientConnection.MainChannel_OnRequestReceived(Connection, Channel, Request, cancellationToken);
        else
            DebugEx.Assert("Unknown request received");

        return null;
    }
    #endregion

    /// <summary>
    /// Builds the wire form of a queue message: the Type is reduced to its key, and IsCancellable
    /// is the only flag that can be set.
    /// </summary>
    public Messages.QueueMsg CreateP2pQueueMessage(
          uint P2PRoutingKeyCode
        , byte[] Message
        , Type MsgType
        , uint ReplyToProducerComponentId = 0
        , ulong CorrelationId = 0
        , byte Serializer = 0
        , bool isCancellable = false
    ) => new()
    {
        P2PRoutingKeyCode = P2PRoutingKeyCode,
        MsgType = Mesh.ClientConnection.GetMsgTypeKey(MsgType),
        CorrelationId = CorrelationId,
        ReplyToProducerComponentId = ReplyToProducerComponentId,
        Payload = Message,
        Serializer = Serializer,
        Flags = !isCancellable ? Messages.QueueMsg.QueueMsgFlags.None : Messages.QueueMsg.QueueMsgFlags.IsCancellable,
    };

    public ValueTask SendQueueMessageAsync(Messages.QueueMsg msg, CancellationToken cancellationToken, MessagePriority priority = MessagePriority.NormalPriority)
    {
        // The cached Connection is read, so this throws ObjectDisposedException both after
        // disposal and when no connection has been selected yet.
        var conn = Connection;
        var channel = conn?.MainChannel;
        if (channel is null || IsDisposed) throw new ObjectDisposedException(nameof(P2PPeer));

        // The RTT is checked on each call, against the connection used for that call.
        if (conn.RTT > maxAllowedSendRTT)
            throw new PeerUnavailabeException(conn.RTT);

        // Queue messages always go out with the Serializer_Index brought in from MsgPack.
        return channel.SendMessageAsync(msg, cancellationToken, Serializer_Index, priority);
    }
    public ValueTask SendMessageAsync(object msg, CancellationToken cancellationToken, MessagePriority priority = MessagePriority.NormalPriority)
    {
        var conn = Connection;
        var channel = conn?.MainChannel;
        if (channel is null || IsDisposed) throw new ObjectDisposedException(nameof(P2PPeer));

        if (conn.RTT > maxAllowedSendRTT)
            throw new PeerUnavailabeException(conn.RTT);

        return channel.SendMessageAsync(msg, cancellationToken, priority);
    }

    public ValueTask SendMessageAsync(object msg, ISerializer serializer, MessagePriority priority = MessagePriority.NormalPriority)
        => SendMessageAsync(msg, CancellationToken.None, serializer, priority);
    public ValueTask SendMessageAsync(object msg, CancellationToken cancellationToken, ISerializer serializer, MessagePriority priority = MessagePriority.NormalPriority)
    {
        var conn = Connection;
        var channel = conn?.MainChannel;
        if (channel is null || IsDisposed) throw new ObjectDisposedException(nameof(P2PPeer));

        if (conn.RTT > maxAllowedSendRTT)
            throw new PeerUnavailabeException(conn.RTT);

        return channel.SendMessageAsync(msg, cancellationToken, serializer, priority);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class PeerUnavailabeException : Exception
    {
        public PeerUnavailabeException(TimespanEx rtt)
            : base($"peer unavailable with rtt {rtt.MillisecondsI}ms") { }
    }

    /// <summary>
    /// Sums the call counters of every incoming and outgoing connection. Reset is passed to each
    /// one, so resetting clears them all.
    /// </summary>
    public (ulong CallsMade, ulong CallsFailed) GetMetrics(bool Reset)
    {
        ulong CallsMade = 0, CallsFailed = 0;

        foreach (var item in IncomingConnections)
        {
            var r = item.GetMetrics(Reset);
            CallsMade += r.Item1;
            CallsFailed += r.Item2;
        }
        foreach (var (_, item) in OutgoingConnections)
        {
            var r = item.GetMetrics(Reset);
            CallsMade += r.Item1;
            CallsFailed += r.Item2;
        }

        return new(CallsMade, CallsFailed);
    }

    public async ValueTask DisposeAsync()
    {
        // Setting IsDisposed and leaving Mesh.Peers under the lock means only the first caller
        // goes on to tear down the connections.
        lock (this)
        {
            if (IsDisposed) return;
            IsDisposed = true;

            Mesh.Peers.Remove(ClientId);
        }

        // GetAndClear empties each collection; the taken connections are then disposed in
        // parallel, and failures are ignored.
        try { await ParallelEx.AsyncConsumption(OutgoingConnections.GetAndClear(), c => c.Value.DisposeAsyncSafe().AsTask()); } catch { }
        try { await ParallelEx.AsyncConsumption(IncomingConnections.GetAndClear(), c => c.DisposeAsyncSafe().AsTask()); } catch { }
    }
}

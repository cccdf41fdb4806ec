using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Kaleidoscope.Client.P2P;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages.ChannelManagement;

namespace Welbelio.Glow.Kaleidoscope.Client;

/// <summary>
/// A client's link to the Kaleidoscope brokers of one quantum space: one SPChannel connection per
/// configured host (sockets or named pipes), each negotiated with a Hello request, plus the
/// optional P2P mesh. Producers and consumers (components) register here and are restored on every
/// (re)opened broker connection. Replies, status updates and cancellations that arrive on a main
/// channel are handed to the component they name; streams and tunnels offered with
/// AcceptStream/AcceptTunnel are opened here when the other side asks for them.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ClientConnection : IDisposable
{
    static ClientConnection()
    {
        // The generated resolver of this assembly is internal, so it is registered from here.
        Welbelio.Extensions.GeneratedResolvers.RegisterResolver(global::MessagePack.GeneratedMessagePackResolver.Instance);
    }

    public delegate void OnConnectionOpenEventDelegate(ClientConnection connection);
    public delegate void OnConnectionCloseEventDelegate(ClientConnection connection, string Message);

    /// <summary>Raised when the first broker connection opens (after its Hello negotiation).</summary>
    public event OnConnectionOpenEventDelegate OnConnectionOpenEvent;
    /// <summary>Raised when the last open broker connection closes.</summary>
    public event OnConnectionCloseEventDelegate OnConnectionCloseEvent;

    /// <summary>
    /// One broker (Kaleidoscope node) this client is connected to.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class KaleidoscopeInfo
    {
        public readonly string Host;
        public Connection SPCConnection { get; internal set; }
        public KaleidoscopeUID KaleidoscopeId { get; internal set; }
        public string KaleidoscopeEntityId { get; internal set; }

        /// <summary>Open and its Hello answered (a tunnel opens before this client says Hello on it).</summary>
        public bool IsOpen => (SPCConnection?.IsOpen ?? false) && KaleidoscopeId.IsValid();
        public string RemoteEndpoint => SPCConnection?.RemoteEndpoint ?? Host;
        public TimespanEx? RTT => IsOpen ? SPCConnection.RTT : null;

        // P2P discovery state kept per broker (see P2PMesh)
        public TimespanEx lastClientSetHashCodeTimestamp;
        public uint lastClientSetHashCode;
        public readonly HashSet<ClientUID> Peers = new();

        internal KaleidoscopeInfo(string Host)
        {
            this.Host = Host;
        }
    }

    #region Identity
    public readonly string QuantumSpace;
    public readonly long QuantumSpaceId;
    public readonly ClientUID ClientId = ClientUID.Generate();
    public readonly string EntityId;
    public readonly string EntityType;
    public readonly long QuantumSpaceFence;
    public readonly string ServiceName;
    #endregion

    #region Settings
    public readonly string RemoteHosts;
    public readonly string Port;
    public readonly Transports Transport;
    public readonly string CertificateServerName;
    public readonly IEnumerable<System.Security.Cryptography.X509Certificates.X509Certificate2> CustomCertificates;
    public readonly string ServerPublicKey;
    public readonly string AuthKeyId;
    private readonly string AuthKey;
    public readonly IDiscoveryService DiscoveryService;
    public readonly bool IsPersistentChannel;

    /// <summary>
    /// More (host, port) pairs to connect to besides RemoteHosts; read when the connection starts.
    /// </summary>
    public readonly ListTS<(string host, int port)> ExtraHosts = new();

    public LogLevel LogLevel { get; set; } = LogLevel.Debug;
    public string LastConnectionErrorMessage { get; private set; }
    #endregion

    public readonly P2PMesh P2PMesh;

    /// <summary>Brokers by configured host entry.</summary>
    public readonly DictionaryTS<string, KaleidoscopeInfo> Kaleidoscopes = new();

    internal readonly DictionaryTS<uint, ClientComponent> _Components = new();

    private readonly Connection tunnelConnection;
    private readonly DictionaryTS<uint, Type> msgTypes = new();
    private readonly DictionaryTS<Type, uint> msgTypeKeys = new();
    private readonly PeriodicWorker periodicWorker;
    private readonly object startLock = new();
    private Task<bool> startTask;

    public bool IsDisposed { get; private set; }

    public bool IsOpen => Kaleidoscopes.Values.Any(k => k.IsOpen);

    /// <summary>The broker connections (by host entry) whose Hello has been answered so far.</summary>
    public IEnumerable<KeyValuePair<string, Connection>> AllSPCCConnections
        => Kaleidoscopes.Where(k => k.Value.SPCConnection != null && k.Value.KaleidoscopeId.IsValid()).Select(k => new KeyValuePair<string, Connection>(k.Key, k.Value.SPCConnection));

    /// <summary>The main channel of the open broker connection with the lowest RTT.</summary>
    public ParallelAsyncChannel ActiveMainChannel
        => Kaleidoscopes.Values.Where(k => k.IsOpen).OrderBy(k => k.SPCConnection.RTT).FirstOrDefault()?.SPCConnection?.MainChannel;

    public ClientConnection(
        string QuantumSpace,
        long QuantumSpaceId,
        IEnumerable<Type> FiberProtocol,
        string RemoteHosts,
        string Port,
        string EntityId,
        string EntityType,
        string CertificateServerName,
        IEnumerable<System.Security.Cryptography.X509Certificates.X509Certificate2> CustomCertificates,
        string ServerPublicKey,
        string AuthKeyId,
        string AuthKey,
        IDiscoveryService DiscoveryService,
        Transports Transport,
        bool IsP2PEnabled,
        long QuantumSpaceFence = 0,
        string ServiceName = null,
        bool IsPersistentChannel = true)
        : this(QuantumSpace, QuantumSpaceId, FiberProtocol, EntityId, EntityType, QuantumSpaceFence, ServiceName)
    {
        this.RemoteHosts = RemoteHosts;
        this.Port = Port;
        this.CertificateServerName = CertificateServerName;
        this.CustomCertificates = CustomCertificates;
        this.ServerPublicKey = ServerPublicKey;
        this.AuthKeyId = AuthKeyId;
        this.AuthKey = AuthKey;
        this.DiscoveryService = DiscoveryService;
        this.Transport = Transport;
        this.IsPersistentChannel = IsPersistentChannel;

        if (IsP2PEnabled)
            P2PMesh = new P2PMesh(this);
    }

    /// <summary>
    /// A client over an existing connection (e.g. a tunnel to a broker); no reconnects and no P2P.
    /// </summary>
    public ClientConnection(string QuantumSpace, long QuantumSpaceId, IEnumerable<Type> FiberProtocol, Connection TunnelConnection, string EntityId, string EntityType)
        : this(QuantumSpace, QuantumSpaceId, FiberProtocol, EntityId, EntityType, 0, null)
    {
        tunnelConnection = TunnelConnection ?? throw new ArgumentNullException(nameof(TunnelConnection));
        RemoteHosts = TunnelConnection.RemoteEndpoint;
        var k = new KaleidoscopeInfo(RemoteHosts ?? "tunnel");
        setupConnection(k, TunnelConnection);
        Kaleidoscopes[k.Host] = k;
        // a tunnel its owner has connected already gets this client's Hello now
        if (TunnelConnection.IsOpen)
            _ = StartConnection();
    }

    private ClientConnection(string QuantumSpace, long QuantumSpaceId, IEnumerable<Type> FiberProtocol, string EntityId, string EntityType, long QuantumSpaceFence, string ServiceName)
    {
        this.QuantumSpace = QuantumSpace;
        this.QuantumSpaceId = QuantumSpaceId;
        this.EntityId = EntityId;
        this.EntityType = EntityType;
        this.QuantumSpaceFence = QuantumSpaceFence;
        this.ServiceName = ServiceName;

        GetMsgTypeKey(typeof(byte[]));
        if (FiberProtocol != null)
            foreach (var t in FiberProtocol)
                GetMsgTypeKey(t);

        periodicWorker = new PeriodicWorker(periodicWorkerHandler, TimespanEx.Seconds_5);
    }

    #region Message types
    /// <summary>
    /// The wire key of a message type: a hash of its full name, the same in every process.
    /// </summary>
    public uint GetMsgTypeKey(Type MsgType)
    {
        if (MsgType == null)
            return 0;
        if (msgTypeKeys.TryGetValue(MsgType, out var key))
            return key;

        key = (MsgType.FullName ?? MsgType.Name).ComputeSimpleUHash();
        msgTypeKeys[MsgType] = key;
        msgTypes[key] = MsgType;
        return key;
    }

    public Type GetMsgTypeFromKey(uint Key)
        => msgTypes.TryGetOrDefault(Key);
    #endregion

    #region Connecting
    public Task<bool> StartConnection()
    {
        lock (startLock)
        {
            if (startTask == null || startTask.IsCompleted)
                startTask = _doStartConnection();
            return startTask;
        }
    }

    private async Task<bool> _doStartConnection()
    {
        if (IsDisposed)
            return false;

        if (tunnelConnection != null)
        {
            if (!tunnelConnection.IsOpen && tunnelConnection is Welbelio.SPChannel.Transport.TunnelChannel.TunnelConnection tc)
                await tc.Connect().ConfigureAwait(false);
            // over a broker tunnel the Hello goes on the main channel (the tunnel's owner may have
            // connected it before this client existed)
            var tk = (KaleidoscopeInfo)tunnelConnection.Tag;
            if (!tunnelConnection.IsOpen || tk.KaleidoscopeId.IsValid())
                return IsOpen;
            try { await negotiate(tk, tunnelConnection, tunnelConnection.MainChannel).ConfigureAwait(false); }
            catch (NegotiationFailedException) { return false; }
            connection_OnConnectionOpen(tunnelConnection);
            return IsOpen;
        }

        // the P2P listener must be up before the brokers hear our Hello (it carries its port and key)
        if (P2PMesh != null && !P2PMesh.IsRunning)
            await P2PMesh.StartServer().ConfigureAwait(false);

        int.TryParse(Port, out var defaultPort);

        var hosts = (RemoteHosts ?? "").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).ToList();
        foreach (var (host, port) in ExtraHosts)
            hosts.Add(host + ":" + port);

        var tasks = new List<Task<bool>>();
        foreach (var host in hosts)
        {
            var k = Kaleidoscopes.TryGetOrDefault(host);
            if (k == null)
            {
                k = new KaleidoscopeInfo(host);
                Connection c = Transport == Transports.NamedPipes
                    ? createNamedPipesClient(host, defaultPort)
                    : createSocketsClient(host, defaultPort);
                setupConnection(k, c);
                Kaleidoscopes[host] = k;
            }

            if (k.IsOpen)
                continue;

            tasks.Add(connect(k));
        }

        // persistent links keep retrying on their own, so this returns with the first broker that
        // connects (or when every attempt has ended)
        while (tasks.Count > 0)
        {
            var done = await Task.WhenAny(tasks).ConfigureAwait(false);
            tasks.Remove(done);
            if (done.Result)
                break;
        }

        if (!IsOpen)
            LastConnectionErrorMessage = Kaleidoscopes.Values.Select(k => k.SPCConnection?.LastConnectionError).FirstOrDefault(e => e != null) ?? LastConnectionErrorMessage;

        return IsOpen;
    }

    private async Task<bool> connect(KaleidoscopeInfo k)
    {
        try
        {
            return k.SPCConnection switch
            {
                Welbelio.SPChannel.Transport.Sockets.Client sc => await sc.Connect().ConfigureAwait(false),
                Welbelio.SPChannel.Transport.NamedPipes.Client nc => await nc.Connect().ConfigureAwait(false),
                _ => k.IsOpen,
            };
        }
        catch (Exception ex)
        {
            LastConnectionErrorMessage = ex.Message;
            if (LogLevel <= LogLevel.Warning)
                DebugEx.TraceWarning($"[Kaleidoscope.Client] Could not connect to '{k.Host}': {ex.Message}");
            return false;
        }
    }

    private Welbelio.SPChannel.Protocol getProtocol()
        => new Welbelio.SPChannel.Protocol(Protocol.Name, Protocol.Version, Protocol.Types);

    private Connection createSocketsClient(string host, int defaultPort)
    {
        var securityMode = Welbelio.SPChannel.Transport.Sockets.SecurityModes.RSA_AES;
        if (!string.IsNullOrWhiteSpace(CertificateServerName))
            securityMode |= Welbelio.SPChannel.Transport.Sockets.SecurityModes.SSL;

        var c = new Welbelio.SPChannel.Transport.Sockets.Client(host, defaultPort, getProtocol(), securityMode,
            CertificateServerName, CustomCertificates, null, ServerPublicKey, DiscoveryService);
        c.SocketOptions.NoDelay = true;
        c.UnencryptedForLocalConnections = true;
        return c;
    }

    private Connection createNamedPipesClient(string host, int defaultPort)
    {
        var parts = host.Split(':', 2);
        var port = parts.Length > 1 ? parts[1] : defaultPort.ToString();
        return new Welbelio.SPChannel.Transport.NamedPipes.Client(parts[0], port, getProtocol());
    }

    private void setupConnection(KaleidoscopeInfo k, Connection c)
    {
        k.SPCConnection = c;
        c.Tag = k;
        c.IsPersistent = tunnelConnection == null && IsPersistentChannel;
        c.MaxMessageSize = Protocol.MaxMessageSize;
        if (tunnelConnection == null)
            c.Negotiator = (connection, channel, isNew) => negotiate(k, connection, channel);
        c.MainChannel.OnMessageReceived = MainChannel_OnMessageReceived;
        c.MainChannel.OnRequestReceived = MainChannel_OnRequestReceived;
        if (tunnelConnection == null)
            c.OnConnectionOpen += connection_OnConnectionOpen;
        c.OnConnectionClose += connection_OnConnectionClose;
    }

    /// <summary>
    /// Client side of the broker handshake: Hello with this client's identity, auth key id and
    /// signature and its P2P endpoint; the broker answers with its own id.
    /// </summary>
    private async Task negotiate(KaleidoscopeInfo k, Connection connection, CommonRPCChannelBase channel)
    {
        var req = new Messages.Hello.Request()
        {
            Version = Protocol.Version.ToString(),
            QuantumSpaceId = QuantumSpaceId,
            ClientId = ClientId,
            EntityId = EntityId,
            EntityType = EntityType,
            AuthKeyId = AuthKeyId,
            AuthSignature = AuthKey,
            P2PPublicKey = P2PMesh?.PublicKey,
            P2PPort = P2PMesh?.Port ?? 0,
            QuantumSpaceFence = QuantumSpaceFence,
            ServiceName = ServiceName,
        };

        var rsp = await channel.SendRequestAsync<Messages.Hello.Response>(req, TimespanEx.Seconds_30).ConfigureAwait(false);
        if (rsp == null)
            throw new NegotiationFailedException("No hello response from broker");
        if (!rsp.IsSuccess)
        {
            LastConnectionErrorMessage = rsp.Message;
            if (LogLevel <= LogLevel.Warning)
                DebugEx.TraceWarning($"[Kaleidoscope.Client] '{connection.RemoteEndpoint}' refused the connection: {rsp.Message}");
            throw new NegotiationFailedException(rsp.Message ?? "Broker rejected the connection");
        }

        k.KaleidoscopeId = rsp.KaleidoscopeId;
        k.KaleidoscopeEntityId = rsp.KaleidoscopeEntityId;
    }

    private void connection_OnConnectionOpen(IConnection connection)
    {
        if (IsDisposed)
            return;

        if (LogLevel <= LogLevel.Information)
            DebugEx.TraceLog($"[Kaleidoscope.Client] Connected to '{connection.RemoteEndpoint}'.");

        if (Kaleidoscopes.Values.Count(k => k.IsOpen) == 1)
            OnConnectionOpenEvent?.Invoke(this);

        // every component re-declares itself on the (re)opened link
        foreach (var (_, component) in _Components)
            TaskEx.RunSafe(() => component.RestoreComponent(connection).AsTask());
    }

    private void connection_OnConnectionClose(IConnection connection, string Message)
    {
        if (IsDisposed)
            return;

        if (LogLevel <= LogLevel.Information)
            DebugEx.TraceLog($"[Kaleidoscope.Client] Connection to '{connection.RemoteEndpoint}' closed ({Message}).");

        if (!IsOpen)
            OnConnectionCloseEvent?.Invoke(this, Message);
    }
    #endregion

    #region Messaging
    /// <summary>
    /// Publishes a message to an exchange through the best broker connection and reports how it was
    /// routed.
    /// </summary>
    public async ValueTask<DeliveryInformation> SendMessageExAsync(string ExchangeName, string RoutingKey, byte[] Message, Type MsgType,
        CancellationToken cancellationToken = default, TimespanEx? timeout = null, ReplyInfo replyTo = default, byte Serializer = 0,
        uint PreferredConsumer = 0, bool EarlyExit = false, bool CancellableMessage = false, MessagePriority priority = MessagePriority.NormalPriority)
    {
        var channel = ActiveMainChannel;
        if (channel == null || IsDisposed)
            return new DeliveryInformation() { IsSuccess = false, Message = "not connected", ErrorCode = ExchangeMsgAck.ErrorCodes.CouldNotSendMessage };

        var flags = ExchangeMsg.ExchangeMsgFlags.None;
        if (replyTo.IsValid())
            flags |= ExchangeMsg.ExchangeMsgFlags.IsRequest;
        if (EarlyExit)
            flags |= ExchangeMsg.ExchangeMsgFlags.EarlyExit;
        if (CancellableMessage)
            flags |= ExchangeMsg.ExchangeMsgFlags.IsCancellable;

        var msg = new ExchangeMsg()
        {
            ExchangeName = ExchangeName,
            RoutingKey = RoutingKey,
            Flags = flags,
            Timeout = timeout?.MillisecondsI ?? 0,
            PreferredConsumer = PreferredConsumer,
            ReplyTo = replyTo,
            MsgType = GetMsgTypeKey(MsgType),
            Serializer = Serializer,
            Payload = Message,
        };

        try
        {
            var ack = await channel.SendRequestAsync<ExchangeMsgAck>(msg, timeout, cancellationToken, null, priority).ConfigureAwait(false);
            if (ack == null)
                return new DeliveryInformation() { IsSuccess = false, Message = "no acknowledgement", ErrorCode = ExchangeMsgAck.ErrorCodes.CouldNotSendMessage };

            return new DeliveryInformation()
            {
                IsSuccess = ack.IsSuccess,
                DeliveredToQueuesCount = ack.DeliveredToQueuesCount,
                DeliveredToConsumerEstimationCount = ack.DeliveredToConsumerEstimationCount,
                DeliveredToQueues = ack.DeliveredToQueues,
                ErrorCode = ack.ErrorCode,
            };
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception ex)
        {
            return new DeliveryInformation() { IsSuccess = false, Message = ex.Message, ErrorCode = ExchangeMsgAck.ErrorCodes.CouldNotSendMessage };
        }
    }

    /// <summary>
    /// The channel to reach a client on: its P2P link when one is open, otherwise a broker.
    /// </summary>
    public CommonRPCChannel GetBestTxChannel(ClientUID clientId)
    {
        if (P2PMesh != null && P2PMesh.TryGetConnectedClient(clientId, out var peer))
        {
            var channel = peer.Connection?.MainChannel;
            if (channel != null)
                return channel;
        }
        return ActiveMainChannel;
    }

    internal async ValueTask MainChannel_OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        try
        {
            switch (Message)
            {
                case QueueMsg qmsg:
                    handleReply(qmsg);
                    break;

                case QueueMsgBatch batch:
                    foreach (var m in batch.Items())
                        handleReply(m);
                    break;

                case RequestStatusUpdateMsg su:
                    if (su.Updates != null)
                        foreach (var u in su.Updates)
                            if (_Components.TryGetOrDefault(u.ComponentId) is Producer producer)
                                producer.HandleRequestStatusUpdate(su.ConsumerClientId, su.ConsumerComponentId, u.CorrelationId, u.SeqNo, u.Progress, u.State, u.Status);
                    break;

                case RequestCancelationMsg cm:
                    if (_Components.TryGetOrDefault(cm.ConsumerComponentId) is BasicQueueConsumer consumer)
                        consumer.CancelRequest(cm.ReplyTo);
                    break;

                default:
                    DebugEx.Assert("[Kaleidoscope.Client] Unknown message received: " + Message?.GetType().Name);
                    break;
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "[Kaleidoscope.Client] Unhandled exception while handling a message");
        }
    }

    private void handleReply(QueueMsg msg)
    {
        if (msg == null)
            return;
        if (_Components.TryGetOrDefault(msg.ReplyTo.ComponentId) is Producer producer)
            producer.HandleDeliveryCb(msg, GetMsgTypeFromKey(msg.MsgType));
    }

    internal async ValueTask<object?> MainChannel_OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
    {
        try
        {
            switch (Request)
            {
                case OpenStreamChannelRequest sreq:
                    return acceptStreamChannel(Channel, sreq);

                case OpenTunnelRequest treq:
                    return acceptTunnelChannel(Channel, treq);

                case ActivateStreamRequest areq:
                    return activateStream(areq);

                case ActivateTunnelRequest atreq:
                    return activateTunnel(atreq);

                default:
                    DebugEx.Assert("[Kaleidoscope.Client] Unknown request received: " + Request?.GetType().Name);
                    return null;
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "[Kaleidoscope.Client] Unhandled exception while handling a request");
            return null;
        }
    }
    #endregion

    #region Streams and tunnels
    private sealed class AcceptedStream
    {
        public IStreamChannel Channel;
        public StreamingDirection Direction;
        public object Context;
        public Func<object, Stream, CancellationToken, Task> Handler;
        public long? Length;
        public TimespanEx ExpiresAt;
    }

    private sealed class AcceptedTunnel
    {
        public TunnelChannel Channel;
        public object Context;
        public Func<object, TunnelChannel, Task> Handler;
        public TimespanEx ExpiresAt;
    }

    private static readonly TimespanEx DefaultAcceptTimeout = TimespanEx.FromMinutes(1);

    private readonly DictionaryTS<string, AcceptedStream> acceptedStreams = new();
    private readonly DictionaryTS<string, AcceptedTunnel> acceptedTunnels = new();
    private readonly DictionaryTS<string, Channel> openChannels = new();

    private static string newToken() => Guid.NewGuid().ToString("N");

    public OpenStreamChannelAnswer RejectStream(object Response)
        => new OpenStreamChannelAnswer() { IsAccepted = false, UserResponse = Response };

    /// <summary>
    /// Offers a stream to the requester: the answer carries a token with which the other side opens
    /// it (OpenStream) within Timeout (one minute by default); NewStreamHandler then gets the
    /// stream of the given Direction (this side's) once the requester has activated it, i.e. once
    /// the whole path (through a broker or P2P) stands.
    /// </summary>
    public OpenStreamChannelAnswer AcceptStream(object Response, StreamingDirection Direction, object Context, Func<object, Stream, CancellationToken, Task> NewStreamHandler,
        TimespanEx? Timeout = null, long? Length = null)
    {
        var token = newToken();
        acceptedStreams[token] = new AcceptedStream()
        {
            Direction = Direction,
            Context = Context,
            Handler = NewStreamHandler,
            Length = Length,
            ExpiresAt = TimespanEx.GetTimeStamp() + (Timeout ?? DefaultAcceptTimeout),
        };

        return new OpenStreamChannelAnswer()
        {
            IsAccepted = true,
            UserResponse = Response,
            ClientId = ClientId,
            StreamToken = token,
            StreamLength = Length,
        };
    }

    /// <summary>
    /// Opens the stream offered in an answer, directly over P2P when the offering client is a
    /// connected peer, otherwise relayed by a broker. Direction is this side's.
    /// </summary>
    public async Task<Stream> OpenStream(OpenStreamChannelAnswer Answer, StreamingDirection Direction, CancellationToken cancellationToken, TimespanEx? Timeout = null, long? Length = null)
    {
        if (Answer == null || !Answer.IsAccepted || !Answer.ClientId.IsValid() || string.IsNullOrWhiteSpace(Answer.StreamToken) || IsDisposed)
            return null;

        var channel = GetBestTxChannel(Answer.ClientId);
        if (channel == null)
            return null;

        var req = new OpenStreamChannelRequest()
        {
            ClientId = Answer.ClientId,
            StreamToken = Answer.StreamToken,
            RequesterDirection = Direction,
            StreamLength = Length ?? Answer.StreamLength,
        };

        IStreamChannel stream = Direction == StreamingDirection.Out
            ? await channel.CreateNewChannelAsync<StreamOutChannel>(req, Timeout, cancellationToken).ConfigureAwait(false)
            : await channel.CreateNewChannelAsync<StreamInChannel>(req, Timeout, cancellationToken).ConfigureAwait(false);
        if (stream == null)
            return null;

        if (req.StreamLength != null)
            stream.SetStreamLength(req.StreamLength);

        var activation = await channel.SendRequestAsync<ActivateStreamResponse>(new ActivateStreamRequest()
        {
            ClientId = Answer.ClientId,
            StreamToken = Answer.StreamToken,
            StreamLength = req.StreamLength,
        }, Timeout, cancellationToken, null).ConfigureAwait(false);
        if (activation == null || !activation.IsAccepted)
        {
            await stream.DisposeAsyncSafe().ConfigureAwait(false);
            return null;
        }

        openChannels[Answer.StreamToken] = (Channel)stream;
        return stream.Stream;
    }

    private ChannelOpenResponse acceptStreamChannel(CommonRPCChannel Channel, OpenStreamChannelRequest req)
    {
        if (req.StreamToken == null || !acceptedStreams.TryGetValue(req.StreamToken, out var accepted) || accepted == null || accepted.Channel != null)
            return Channel.DenyNewChannel("Unknown stream", 1);

        if (accepted.ExpiresAt < TimespanEx.GetTimeStamp())
        {
            acceptedStreams.Remove(req.StreamToken);
            return Channel.DenyNewChannel("Stream offer expired", 2);
        }

        // this side's direction as accepted; an unset one is the opposite of the requester's
        var direction = accepted.Direction != StreamingDirection.InOut
            ? accepted.Direction
            : (req.RequesterDirection == StreamingDirection.In ? StreamingDirection.Out : StreamingDirection.In);

        ChannelOpenResponse rsp;
        IStreamChannel stream = direction == StreamingDirection.Out
            ? Channel.AcceptNewChannel<StreamOutChannel>(req, out rsp)
            : Channel.AcceptNewChannel<StreamInChannel>(req, out rsp);
        if (stream == null)
            return Channel.DenyNewChannel("Could not create stream", 3);

        var length = req.StreamLength ?? accepted.Length;
        if (length != null)
            stream.SetStreamLength(length);

        // the handler starts when the requester activates the stream
        accepted.Channel = stream;
        return rsp;
    }

    private ActivateStreamResponse activateStream(ActivateStreamRequest req)
    {
        if (req.StreamToken == null || !acceptedStreams.TryGetValue(req.StreamToken, out var accepted) || accepted?.Channel == null || req.ClientId != ClientId)
            return new ActivateStreamResponse() { IsAccepted = false };
        acceptedStreams.Remove(req.StreamToken);

        var stream = accepted.Channel;
        openChannels[req.StreamToken] = (Channel)stream;

        if (accepted.Handler != null)
            TaskEx.RunSafe(() => accepted.Handler(accepted.Context, stream.Stream, stream.StreamDisposeRequestedToken));

        return new ActivateStreamResponse() { IsAccepted = true };
    }

    public void CloseStream(object streamId)
    {
        var token = streamId switch
        {
            OpenStreamChannelAnswer a => a.StreamToken,
            string s => s,
            _ => null,
        };
        if (token == null)
            return;

        if (acceptedStreams.Remove(token, out var accepted) && accepted.Channel != null)
            TaskEx.RunSafe(() => accepted.Channel.DisposeAsyncSafe().AsTask());
        if (openChannels.TryGetValue(token, out var channel))
        {
            openChannels.Remove(token);
            TaskEx.RunSafe(() => channel.DisposeAsyncSafe().AsTask());
        }
    }

    public OpenTunnelAnswer RejectTunnel(object Response)
        => new OpenTunnelAnswer() { IsAccepted = false, UserResponse = Response };

    /// <summary>
    /// Offers a tunnel to the requester; NewTunnelHandler gets the tunnel once the other side has
    /// opened (OpenTunnel) and activated it within Timeout (one minute by default).
    /// </summary>
    public OpenTunnelAnswer AcceptTunnel(object Response, object Context, Func<object, TunnelChannel, Task> NewTunnelHandler, TimespanEx? Timeout = null)
    {
        var token = newToken();
        acceptedTunnels[token] = new AcceptedTunnel()
        {
            Context = Context,
            Handler = NewTunnelHandler,
            ExpiresAt = TimespanEx.GetTimeStamp() + (Timeout ?? DefaultAcceptTimeout),
        };

        return new OpenTunnelAnswer()
        {
            IsAccepted = true,
            UserResponse = Response,
            ClientId = ClientId,
            TunnelToken = token,
        };
    }

    public async Task<TunnelChannel> OpenTunnel(OpenTunnelAnswer Answer, CancellationToken cancellationToken, TimespanEx? Timeout = null, Action<TunnelChannel> ChannelSetup = null)
    {
        if (Answer == null || !Answer.IsAccepted || !Answer.ClientId.IsValid() || string.IsNullOrWhiteSpace(Answer.TunnelToken) || IsDisposed)
            return null;

        var channel = GetBestTxChannel(Answer.ClientId);
        if (channel == null)
            return null;

        var req = new OpenTunnelRequest() { ClientId = Answer.ClientId, TunnelToken = Answer.TunnelToken };
        var tunnel = await channel.CreateNewChannelAsync<TunnelChannel>(req, Timeout, cancellationToken, channelCreator: () =>
        {
            var t = new TunnelChannel();
            ChannelSetup?.Invoke(t);
            return t;
        }).ConfigureAwait(false);

        if (tunnel == null)
            return null;

        var activation = await channel.SendRequestAsync<ActivateTunnelResponse>(new ActivateTunnelRequest()
        {
            ClientId = Answer.ClientId,
            TunnelToken = Answer.TunnelToken,
        }, Timeout, cancellationToken, null).ConfigureAwait(false);
        if (activation == null || !activation.IsAccepted)
        {
            await tunnel.DisposeAsyncSafe().ConfigureAwait(false);
            return null;
        }

        openChannels[Answer.TunnelToken] = tunnel;
        return tunnel;
    }

    private ChannelOpenResponse acceptTunnelChannel(CommonRPCChannel Channel, OpenTunnelRequest req)
    {
        if (req.TunnelToken == null || !acceptedTunnels.TryGetValue(req.TunnelToken, out var accepted) || accepted == null || accepted.Channel != null)
            return Channel.DenyNewChannel("Unknown tunnel", 1);

        if (accepted.ExpiresAt < TimespanEx.GetTimeStamp())
        {
            acceptedTunnels.Remove(req.TunnelToken);
            return Channel.DenyNewChannel("Tunnel offer expired", 2);
        }

        var tunnel = Channel.AcceptNewChannel<TunnelChannel>(req, out var rsp);
        if (tunnel == null)
            return Channel.DenyNewChannel("Could not create tunnel", 3);

        // the handler starts when the requester activates the tunnel
        accepted.Channel = tunnel;
        return rsp;
    }

    private ActivateTunnelResponse activateTunnel(ActivateTunnelRequest req)
    {
        if (req.TunnelToken == null || !acceptedTunnels.TryGetValue(req.TunnelToken, out var accepted) || accepted?.Channel == null || req.ClientId != ClientId)
            return new ActivateTunnelResponse() { IsAccepted = false };
        acceptedTunnels.Remove(req.TunnelToken);

        var tunnel = accepted.Channel;
        openChannels[req.TunnelToken] = tunnel;

        if (accepted.Handler != null)
            TaskEx.RunSafe(() => accepted.Handler(accepted.Context, tunnel));

        return new ActivateTunnelResponse() { IsAccepted = true };
    }

    public void CloseTunnel(object tunnelId)
    {
        var token = tunnelId switch
        {
            OpenTunnelAnswer a => a.TunnelToken,
            string s => s,
            _ => null,
        };
        if (token == null)
            return;

        if (acceptedTunnels.Remove(token, out var accepted) && accepted.Channel != null)
            TaskEx.RunSafe(() => accepted.Channel.DisposeAsyncSafe().AsTask());
        if (openChannels.TryGetValue(token, out var channel))
        {
            openChannels.Remove(token);
            TaskEx.RunSafe(() => channel.DisposeAsyncSafe().AsTask());
        }
    }

    /// <summary>
    /// A tunnel to the broker itself (the broker decides from UserData what it leads to).
    /// </summary>
    public async Task<TunnelChannel> OpenBrokerTunnel(object UserData, AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null)
    {
        var channel = ActiveMainChannel;
        if (channel == null || IsDisposed)
        {
            ErrorMessage?.SetValue("not connected");
            return null;
        }

        var req = new Messages.Tunnel.OpenTunnel.Request() { UserData = UserData?.ToString() };
        return await channel.CreateNewChannelAsync<TunnelChannel>(req, ErrorCode: ErrorCode, ErrorMessage: ErrorMessage).ConfigureAwait(false);
    }
    #endregion

    #region Periodic work and metrics
    private async ValueTask periodicWorkerHandler(CancellationToken ct)
    {
        if (IsDisposed)
            return;

        var now = TimespanEx.GetTimeStamp();
        foreach (var (token, accepted) in acceptedStreams)
            if (accepted.ExpiresAt < now && acceptedStreams.Remove(token) && accepted.Channel != null)
                await accepted.Channel.DisposeAsyncSafe().ConfigureAwait(false);
        foreach (var (token, accepted) in acceptedTunnels)
            if (accepted.ExpiresAt < now && acceptedTunnels.Remove(token) && accepted.Channel != null)
                await accepted.Channel.DisposeAsyncSafe().ConfigureAwait(false);
        openChannels.RemoveWhere(kv => kv.Value.IsDisposed);

        foreach (var (_, component) in _Components)
        {
            try
            {
                await component.periodicWork().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "[Kaleidoscope.Client] component periodic work failed");
            }
        }
    }

    /// <summary>Bytes received and sent over the broker connections and the P2P links.</summary>
    public (ulong totalReceived, ulong totalSent) GetMetrics(bool Reset)
    {
        ulong received = 0, sent = 0;
        foreach (var (_, k) in Kaleidoscopes)
        {
            var c = k.SPCConnection;
            if (c == null)
                continue;
            var (s, r) = c.GetMetrics(Reset);
            sent += s;
            received += r;
        }

        if (P2PMesh != null)
        {
            var (bi, bo) = P2PMesh.GetMetrics(Reset);
            received += bi;
            sent += bo;
        }

        return (received, sent);
    }
    #endregion

    public void Dispose()
    {
        lock (startLock)
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
        }

        periodicWorker.DisposeSafe();

        foreach (var (_, component) in _Components.ToList())
            component.DisposeAsyncSafe().AsTask().Wait(1500);

        if (P2PMesh != null)
            P2PMesh.DisposeAsyncSafe().AsTask().Wait(1500);

        foreach (var (_, channel) in openChannels.ToList())
            channel.DisposeSafe();
        openChannels.Clear();

        foreach (var (_, k) in Kaleidoscopes)
        {
            var c = k.SPCConnection;
            if (c == null)
                continue;
            c.OnConnectionOpen -= connection_OnConnectionOpen;
            c.OnConnectionClose -= connection_OnConnectionClose;
            c.DisposeSafe();
        }
    }
}

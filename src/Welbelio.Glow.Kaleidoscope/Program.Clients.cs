using System.Net;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.Exchanges;
using Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;
using Hello = Welbelio.Glow.Kaleidoscope.Messages.Hello;
using GetClients = Welbelio.Glow.Kaleidoscope.Messages.GetClients;
using GetRoutingTargets = Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets;
using GetClientP2PInfo = Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo;
using SignP2PConnectionRequest = Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest;

namespace Welbelio.Glow.Kaleidoscope;

/// <summary>
/// The client side of the broker: the socket listener, the Hello negotiation that places a client
/// in its quantum space, and the main-channel requests that reach the exchanges and queues.
/// </summary>
public static partial class Program
{
    /// <summary>This broker's key (Blaze's Entity AuthKey generator, the Kaleidoscope row): the
    /// listener's private key, the salt and the entity master key that entity keys are checked against.</summary>
    internal static API.Internal.Kaleidoscope.AuthKey? AuthKey;
    internal static bool AllowExternalDebuggers;
    internal static bool AllowUnauthenticatedExternalDebuggers;

    private static Server? spServer;
    /// <summary>The client listener's key; P2P connection claims are signed with it.</summary>
    private static string? spServerPrivateKey;

    private static async Task<bool> StartServerAsync(int port, string? listenAddress, string privateKey)
    {
        spServerPrivateKey = privateKey;
        var server = new Server(port, Registry.SPServerProtocol, SecurityModes.RSA_AES, PrivateKey: privateKey);
        // The client library talks unencrypted to a broker on the same machine.
        server.AllowUnencryptedForLocalConnections = true;
        server.SocketOptions.NoDelay = true;
        if (!string.IsNullOrWhiteSpace(listenAddress))
            server.SocketOptions.BindIP = [IPAddress.Parse(listenAddress)];
        server.Negotiator = ClientNegotiator;
        server.OnConnectionAccepted += (IServer _s, IServerConnection _c, bool isNew) =>
        {
            var connection = (IConnection)_c;
            connection.MaxMessageSize = Protocol.MaxMessageSize;
            if (isNew)
                connection.OnConnectionClose += Client_OnConnectionClose;
        };

        Registry.SPServer = spServer = server;
        Registry.SPServerPort = port.ToString();
        return await server.StartAsync().ConfigureAwait(false);
    }

    private static async Task StopServerAsync()
    {
        var server = spServer;
        spServer = null;
        if (server != null)
            await server.StopAsync(true).ConfigureAwait(false);
    }

    /// <summary>
    /// Server side of the handshake: the client's Hello names its quantum space and identity; the
    /// answer carries this broker's id. A rejected client gets IsSuccess false and is dropped.
    /// </summary>
    private static async Task ClientNegotiator(Connection connection, SequentialChannel channel, bool isNewConnection)
    {
        var (hello, _) = await channel.GetRequest<Hello.Request>(TimespanEx.FromSeconds(20)).ConfigureAwait(false);
        var (rsp, client) = await acceptHello(connection, hello, false).ConfigureAwait(false);
        await channel.SendResponseAsync(hello, rsp).ConfigureAwait(false);
        if (client == null)
        {
            await Task.Delay(250).ConfigureAwait(false);
            throw new NegotiationFailedException(rsp.Message);
        }
        await addToCluster(client).ConfigureAwait(false);
    }

    /// <summary>
    /// The Hello of a client on a broker tunnel: it comes on the tunnel's main channel once the
    /// tunnel is open (its owner may connect the tunnel before the client exists, as the FireflySrv
    /// debugger does). The tunnel serves the quantum space it was opened for.
    /// </summary>
    private static async ValueTask<object?> BrokerTunnelHello(IConnection connection, object request, long qSpaceId)
    {
        if (request is not Hello.Request hello || connection.Tag != null)
            return null;
        if (hello.QuantumSpaceId != qSpaceId)
            return new Hello.Response() { Version = Protocol.Version.ToString(), IsSuccess = false, Message = "The tunnel serves another quantum space" };
        var (rsp, client) = await acceptHello((Connection)connection, hello, true).ConfigureAwait(false);
        if (client != null)
            await addToCluster(client).ConfigureAwait(false);
        return rsp;
    }

    /// <summary>
    /// Places the client of a Hello in its quantum space; a client on a broker tunnel was let in by
    /// the tunnel's opener (Lighthouse opens one only for a debugger whose user may attach it) and
    /// is a debugger.
    /// </summary>
    private static async Task<(Hello.Response, ConnectedClientData?)> acceptHello(Connection connection, Hello.Request hello, bool viaBrokerTunnel)
    {
        static Hello.Response reject(string reason) => new Hello.Response() { Version = Protocol.Version.ToString(), IsSuccess = false, Message = reason };

        if (hello == null || !hello.ClientId.IsValid())
            return (reject("Invalid hello"), null);
        if (!IsRunning || IsShuttingDown)
            return (reject("Kaleidoscope is shutting down"), null);

        bool isDebugger = viaBrokerTunnel || AllowExternalDebuggers && string.Equals(hello.EntityType, nameof(SDK.EntityTypes.ReactorDebugger), StringComparison.OrdinalIgnoreCase);
        var authError = viaBrokerTunnel ? null : await CheckClientAuthAsync(connection, hello, isDebugger).ConfigureAwait(false);
        if (authError != null)
            return (reject(authError), null);

        var qSpace = await QuantumSpaceInfo.GetOrCreateQuantumSpace(hello.QuantumSpaceId).ConfigureAwait(false);
        var client = new ConnectedClientData(connection, qSpace, hello, isDebugger);
        connection.Tag = client;
        connection.MainChannel.OnRequestReceived = Client_OnRequestReceived;
        connection.MainChannel.OnMessageReceived = Client_OnMessageReceived;

        return (new Hello.Response()
        {
            Version = Protocol.Version.ToString(),
            IsSuccess = true,
            KaleidoscopeEntityId = Registry.EntityId,
            KaleidoscopeId = Registry.KaleidoscopeId,
        }, client);
    }

    private static async Task addToCluster(ConnectedClientData client)
    {
        // the cluster is told of the client; a node that cannot be reached (a closed link not yet
        // dropped from the mesh) must not refuse it
        try { await client.QuantumSpace.AddConnectedClient(client).ConfigureAwait(false); }
        catch (Exception ex) { DebugEx.TraceWarning($"[Kaleidoscope] Could not tell the cluster of client {client.ClientId}: {ex.Message}"); }
    }

    /// <summary>
    /// Null when the client may connect, else the reason. Without a key a client is let in only
    /// when the settings allow unauthenticated clients, when it is an allowed debugger, or when it
    /// comes from this machine and is this broker's own fiber or a part of the same Reactor. A key
    /// must be present, come with its signature and not be blocked; a service's key must be one
    /// Lighthouse issued for the client's space; an entity key must be signed as this broker's key
    /// allows and not be blocked in Lighthouse.
    /// </summary>
    private static async Task<string?> CheckClientAuthAsync(Connection connection, Hello.Request hello, bool isDebugger)
    {
        if (string.IsNullOrWhiteSpace(hello.AuthKeyId))
        {
            if (Registry.Configs.AllowUnauthenticatedClient)
                return null;
            if (isDebugger && AllowUnauthenticatedExternalDebuggers)
                return null;
            // from this machine: over loopback, or to the address it listens on from that same address
            if ((Registry.IsRunningInReactor || hello.EntityId == Registry.EntityId) && (await connection.IsLoopbackAsync().ConfigureAwait(false) || connection.RemoteHost == connection.LocalHost))
                return null;
            return "Authentication required";
        }

        if (string.IsNullOrWhiteSpace(hello.AuthSignature))
            return "Invalid authentication signature";

        var keyId = hello.AuthKeyId;
        var blocked = await Registry.DB_Master.ExecuteQueryAsync(db => Task.FromResult(db.BlockedAuthKeys.Any(k => k.KeyId == keyId))).ConfigureAwait(false);
        if (blocked)
            return "Authentication key is blocked";
        if (keyId == ServiceAuthKey.AuthKeyId)
            return await CheckServiceAuthKeyAsync(hello).ConfigureAwait(false);
        if (!IsEntityKeySignatureValid(hello))
            return "Invalid authentication signature";
        return await CheckEntityAuthKeyAsync(hello).ConfigureAwait(false);
    }

    /// <summary>
    /// An entity key's connection signature (EntityAuthKey.CreateConnectionSignature) is
    /// "Signature:signed": Signature is this broker's key's signature of "EntityType:KeyId:Salt" (as
    /// the Entity AuthKey generator signs it), signed is the entity master key's signature of the
    /// authority public key, the entity id, the fence and the lower-cased service name.
    /// </summary>
    private static bool IsEntityKeySignatureValid(Hello.Request hello)
    {
        var key = AuthKey;
        var parts = hello.AuthSignature.Split(':');
        if (key == null || parts.Length != 2)
            return false;
        var authorityPublicKey = Welbelio.Cryptography.Asymmetric.Common.ExportPublicKeyFromPrivate(key.PrivateKey);
        var entityPublicKey = Welbelio.Cryptography.Asymmetric.Common.ExportPublicKeyFromPrivate(key.EntityPrivateKey);
        return authorityPublicKey != null && entityPublicKey != null
            && Welbelio.Cryptography.Asymmetric.Common.VerifyDataStr(authorityPublicKey, $"{hello.EntityType}:{hello.AuthKeyId}:{key.Salt}", parts[0])
            && Welbelio.Cryptography.Asymmetric.Common.VerifyDataStr(entityPublicKey, $"{authorityPublicKey}{hello.EntityId}{hello.QuantumSpaceFence.ToStringInvariant()}{hello.ServiceName?.ToLowerInvariant()}", parts[1]);
    }

    /// <summary>
    /// Lighthouse keeps the blocked entity keys (Configure.BlockedEntityAuthKeys) and is asked
    /// (EntityAuthKeyCheck) whether the key is blocked. Lighthouse's own key is not asked of it, and
    /// while no Lighthouse answers, this broker's own BlockedAuthKeys decide alone.
    /// </summary>
    private static async Task<string?> CheckEntityAuthKeyAsync(Hello.Request hello)
    {
        if (string.Equals(hello.EntityType, nameof(SDK.EntityTypes.Lighthouse), StringComparison.OrdinalIgnoreCase))
            return null;
        try
        {
            var fiber = Registry.SystemFiberMQ;
            var rsp = await fiber.CallAsync(API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                                            fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                                            new API.Internal.Lighthouse.FiberMessages.EntityAuthKeyCheck.Request { KeyId = hello.AuthKeyId },
                                            CancellationToken.None, TimespanEx.FromSeconds(10)).ConfigureAwait(false) as API.Internal.Lighthouse.FiberMessages.EntityAuthKeyCheck.Response;
            return rsp == null || rsp.IsOK ? null : "Authentication key is blocked";
        }
        catch (Exception ex)
        {
            DebugEx.TraceWarning($"[Kaleidoscope] Could not ask Lighthouse whether auth key '{hello.AuthKeyId}' is blocked: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// A service's key (issued by Lighthouse, qSpace.Manage.ServiceAuthKey.Add) comes whole as the
    /// signature; Lighthouse is asked (ServiceAuthKeyLogin) whether the space holds a key with its nonce.
    /// </summary>
    private static async Task<string?> CheckServiceAuthKeyAsync(Hello.Request hello)
    {
        try
        {
            var key = ServiceAuthKey.DeserializeFromString(hello.AuthSignature);
            var fiber = Registry.SystemFiberMQ;
            var rsp = await fiber.CallAsync(API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                                            fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                                            new API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin.Request { QuantumSpaceId = hello.QuantumSpaceId, ServiceName = hello.ServiceName, Nonce = key.Nonce },
                                            CancellationToken.None, TimespanEx.FromSeconds(10)).ConfigureAwait(false) as API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin.Response;
            return rsp != null && rsp.IsSuccess && rsp.IsKeyValid ? null : "Invalid service auth key";
        }
        catch (Exception ex)
        {
            return "Could not check the service auth key (" + ex.Message + ")";
        }
    }

    private static void Client_OnConnectionClose(IConnection connection, string message)
    {
        if (connection.Tag is ConnectedClientData client)
            TaskEx.RunSafe(() => client.QuantumSpace.RemoveConnectedClient(client.ClientId));
    }

    private static async ValueTask Client_OnMessageReceived(IConnection connection, CommonRPCChannel channel, object message)
    {
        if (connection.Tag is not ConnectedClientData client)
            return;
        try
        {
            switch (message)
            {
                case ExchangeMsg exmsg:
                    await Exchange.HandleExchangeMsg(client.QuantumSpace, client, exmsg, true).ConfigureAwait(false);
                    break;
                case RequestCancelationMsg cancel:
                    await forwardMessage(client.QuantumSpace, cancel.ConsumerClientId, cancel).ConfigureAwait(false);
                    break;
                case RequestStatusUpdateMsg status:
                    await forwardMessage(client.QuantumSpace, status.ProducerClientId, status).ConfigureAwait(false);
                    break;
                default:
                    DebugEx.TraceWarning($"[Kaleidoscope] Unknown message from client {client.ClientId}: {message?.GetType().Name}");
                    break;
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception while handling a client message");
        }
    }

    private static async ValueTask forwardMessage(QuantumSpaceInfo qSpace, ClientUID target, object message)
    {
        var rcl = qSpace.GetClient(target);
        if (rcl != null)
            await rcl.SendMessageAsync(message).ConfigureAwait(false);
    }

    private static async ValueTask<object?> Client_OnRequestReceived(IConnection connection, CommonRPCChannel channel, object request, CancellationToken cancellationToken)
    {
        if (connection.Tag is not ConnectedClientData client)
            return null;
        var qSpace = client.QuantumSpace;
        if (!Registry.IgnoredMetricTypes.Contains(request.GetType()))
            Interlocked.Increment(ref qSpace.RequestCount);

        switch (request)
        {
            case ExchangeMsg exmsg:
                return await Exchange.HandleExchangeMsg(qSpace, client, exmsg, false).ConfigureAwait(false);

            case DeclareExchangeRequest decl:
                return new DeclareExchangeResponse() { IsSuccess = await qSpace.DeclareExchange(decl.ExchangeName, decl.BindRoutingKeys, decl.BindQueueName).ConfigureAwait(false) };

            case DeleteBindingsRequest del:
                return new DeleteBindingsResponse() { IsSuccess = await qSpace.UnBindQueue(del.ExchangeName, del.BindRoutingKeys, del.BindQueueName).ConfigureAwait(false) };

            case SubscribeToQueueRequest sub:
                return await subscribeToQueue(client, channel, sub).ConfigureAwait(false);

            case OpenTunnelRequest or OpenStreamChannelRequest:
                return await relayTunnel(client, channel, request, cancellationToken).ConfigureAwait(false);

            case ActivateTunnelRequest act:
                return await (qSpace.GetClient(act.ClientId)?.SendRequestAsync<ActivateTunnelResponse>(act, null, cancellationToken) ?? ValueTask.FromResult<ActivateTunnelResponse>(new() { IsAccepted = false })).ConfigureAwait(false);

            case ActivateStreamRequest act:
                return await (qSpace.GetClient(act.ClientId)?.SendRequestAsync<ActivateStreamResponse>(act, null, cancellationToken) ?? ValueTask.FromResult<ActivateStreamResponse>(new() { IsAccepted = false })).ConfigureAwait(false);

            case GetClients.Request gc:
                return getClients(qSpace, gc);

            case GetRoutingTargets.Request rt:
                return getRoutingTargets(qSpace, rt);

            case GetClientP2PInfo.Request pi:
                return getClientP2PInfo(client, pi);

            case SignP2PConnectionRequest.Request sr:
                return signP2PConnectionRequest(client, sr);

            case Messages.Tunnel.OpenTunnel.Request ot:
                return openBrokerTunnel(channel, ot);

            default:
                DebugEx.TraceWarning($"[Kaleidoscope] Unknown request from client {client.ClientId}: {request?.GetType().Name}");
                return null;
        }
    }

    /// <summary>
    /// Declares the queue (if new), opens the consumer channel the client asked for and adds the
    /// client as a consumer on it.
    /// </summary>
    private static async Task<object> subscribeToQueue(ConnectedClientData client, CommonRPCChannel channel, SubscribeToQueueRequest sub)
    {
        if (string.IsNullOrWhiteSpace(sub.QueueName))
            return channel.DenyNewChannel("Invalid queue name", (int)SubscribeToQueueRequest.ErrorCodes.InvalidQueueName);

        var qSpace = client.QuantumSpace;
        if (!await qSpace.DeclareQueue(sub.QueueName, sub.AutoDelete, sub.QueueType).ConfigureAwait(false))
            return channel.DenyNewChannel("Could not declare queue", (int)SubscribeToQueueRequest.ErrorCodes.CouldNotDeclareQueue);

        var consumerChannel = channel.AcceptNewChannel<AsyncChannel>(sub, out var rsp);
        if (consumerChannel == null)
            return channel.DenyNewChannel("Could not open channel", (int)SubscribeToQueueRequest.ErrorCodes.CouldNotOpenChannel);

        if (!await qSpace.AddConnectedQueueConsumer(client, sub.QueueName, consumerChannel, sub.P2PRoutingKeyCode).ConfigureAwait(false)
            && qSpace.TryGetQueueOrDefault(sub.QueueName.Trim())?.GetConsumer(client.ClientId) == null)
        {
            await consumerChannel.DisposeAsyncSafe().ConfigureAwait(false);
            return channel.DenyNewChannel("Could not add queue consumer", (int)SubscribeToQueueRequest.ErrorCodes.CouldNotAddQueueConsumer);
        }

        return rsp;
    }

    /// <summary>
    /// A tunnel or stream between two clients: the broker opens a tunnel to the target (which
    /// checks the offer's token), accepts the requester's channel and links the two.
    /// </summary>
    private static async Task<object> relayTunnel(ConnectedClientData client, CommonRPCChannel channel, object request, CancellationToken cancellationToken)
    {
        var targetId = request is OpenTunnelRequest t ? t.ClientId : ((OpenStreamChannelRequest)request).ClientId;
        var target = client.QuantumSpace.GetClient(targetId);
        if (target == null)
            return channel.DenyNewChannel("Client not found", 1);

        try
        {
            var tnl = await target.CreateTunnelAsync(request, default, cancellationToken).ConfigureAwait(false);
            if (tnl == null)
                return channel.DenyNewChannel("could not create tunnel with final endpoint/client", 2);
            var chann = channel.AcceptNewChannel<TunnelChannel>(request, Welbelio.SPChannel.Serializers.MsgPack.Serializer, out var rsp);
            if (chann == null)
            {
                await tnl.DisposeAsyncSafe().ConfigureAwait(false);
                return channel.DenyNewChannel("Could not create tunnel", 3);
            }
            TunnelChannel.LinkChannels(chann, tnl);
            return rsp;
        }
        catch (Exception ex)
        {
            return channel.DenyNewChannel(ex.Message, 4);
        }
    }

    /// <summary>
    /// The clients of the space with their P2P endpoints; NotModified when the caller already
    /// holds the set with this hash.
    /// </summary>
    private static GetClients.Response getClients(QuantumSpaceInfo qSpace, GetClients.Request req)
    {
        var connected = qSpace.ConnectedClients.Values.ToList();
        uint hash = 0;
        foreach (var c in connected)
            hash ^= c.ClientId.Value;

        if (req.KnownSetHashCode != 0 && req.KnownSetHashCode == hash)
            return new GetClients.Response() { IsSuccess = true, NotModified = true, ClientSetHashCode = hash };

        return new GetClients.Response()
        {
            IsSuccess = true,
            ClientSetHashCode = hash,
            Clients = connected.Select(c => new GetClients.Response.ClientInfo()
            {
                ClientId = c.ClientId,
                IP = c.Connection.RemoteHost,
                IsP2PEnabled = c.P2PPort > 0 && c.P2PPublicKey != null,
                P2PPort = c.P2PPort,
            }).ToList(),
        };
    }

    /// <summary>
    /// For each routing key of the exchange: the queues bound to it with their P2P-enabled
    /// consumers, split into shared and broadcast queues; NoModification when the caller already
    /// holds the key's current hash. A key is left out when it is unknown or one of its queues
    /// cannot be reached P2P, so the producer sends it through the broker.
    /// </summary>
    private static GetRoutingTargets.Response getRoutingTargets(QuantumSpaceInfo qSpace, GetRoutingTargets.Request req)
    {
        var targets = new Dictionary<string, GetRoutingTargets.Response.RoutingKeyTargetInfo>();
        var exchange = Registry.Configs.AllowClientP2P ? qSpace.TryGetExchangeOrDefault(req.ExchangeName.ToNormalizedString()) : null;
        if (exchange != null && req.RoutingKeys != null)
        {
            foreach (var (rk, knownHash) in req.RoutingKeys)
            {
                var hash = exchange.ComputeP2PHashCode(rk);
                if (hash == 0)
                    continue;
                if (knownHash == hash)
                {
                    targets[rk] = new() { NoModification = true, HashCode = hash };
                    continue;
                }

                var info = new GetRoutingTargets.Response.RoutingKeyTargetInfo() { HashCode = hash, SharedQueues = new(), BroadcastQueues = new() };
                bool reachable = true;
                foreach (var qname in exchange.GetBindings(rk))
                {
                    var queue = qSpace.TryGetQueueOrDefault(qname);
                    if (queue == null || !queue.IsP2PEnabled)
                    {
                        reachable = false;
                        break;
                    }
                    var clients = queue.GetConsumers().Where(c => c.IsP2PEnabled && c.ClientData != null)
                                       .ToDictionary(c => c.ClientData!.ClientId, c => new GetRoutingTargets.Response.RoutingKeyTargetClientInfo() { P2PRoutingKeyCode = c.P2PRoutingKeyCode });
                    var queueInfo = new GetRoutingTargets.Response.RoutingKeyTargetQueueInfo() { Clients = clients };
                    if (queue.QueueType is Client.QueueTypes.OrderedBroadcastQueue or Client.QueueTypes.AsyncBroadcastQueue)
                        info.BroadcastQueues[qname] = queueInfo;
                    else
                        info.SharedQueues[qname] = queueInfo;
                }
                if (reachable)
                    targets[rk] = info;
            }
        }
        return new GetRoutingTargets.Response() { IsSuccess = true, RoutingTargets = targets };
    }

    /// <summary>
    /// How the requester reaches a client of its space directly: the target's identity, P2P key,
    /// address and port, with this broker's signature of the claims "requester → target".
    /// </summary>
    private static GetClientP2PInfo.Response getClientP2PInfo(ConnectedClientData client, GetClientP2PInfo.Request req)
    {
        var target = client.QuantumSpace.GetConnectedClient(req.ClientId);
        if (!Registry.Configs.AllowClientP2P || target == null || target.P2PPort <= 0 || target.P2PPublicKey == null)
            return new GetClientP2PInfo.Response() { IsSuccess = false };

        var (signature, timestamp) = signP2PClaims(client, target);
        return new GetClientP2PInfo.Response()
        {
            IsSuccess = true,
            EntityId = target.EntityId,
            EntityType = target.EntityType,
            QuantumSpaceFence = target.QuantumSpaceFence,
            ServiceName = target.ServiceName,
            PublicKey = target.P2PPublicKey,
            IP = target.Connection.RemoteHost,
            Port = target.P2PPort,
            ConnectionRequestSignature = signature,
            ConnectionRequestSignatureUnixTimestamp = timestamp,
        };
    }

    /// <summary>The broker's signature of the claims "requester → ToClientId", for a P2P handshake answer.</summary>
    private static SignP2PConnectionRequest.Response signP2PConnectionRequest(ConnectedClientData client, SignP2PConnectionRequest.Request req)
    {
        var target = client.QuantumSpace.GetClient(req.ToClientId);
        if (!Registry.Configs.AllowClientP2P || target == null)
            return new SignP2PConnectionRequest.Response() { IsSuccess = false, ErrorMessage = "Client not found" };

        var (signature, timestamp) = signP2PClaims(client, target);
        if (signature == null)
            return new SignP2PConnectionRequest.Response() { IsSuccess = false, ErrorMessage = "Could not sign" };
        return new SignP2PConnectionRequest.Response() { IsSuccess = true, Signature = signature, SignatureUnixTimestamp = timestamp };
    }

    private static (byte[]? signature, long unixTimestamp) signP2PClaims(ClientData from, ClientData to)
    {
        var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var claims = new Client.P2P.P2PConnectionClaims()
        {
            QuantumSpaceId = from.QuantumSpaceId,
            FromClientId = from.ClientId.ToString(),
            FromEntityId = from.EntityId,
            FromEntityType = from.EntityType,
            FromQuantumSpaceFence = from.QuantumSpaceFence,
            FromServiceName = from.ServiceName,
            ToClientId = to.ClientId.ToString(),
            ToEntityId = to.EntityId,
            ToEntityType = to.EntityType,
            ToQuantumSpaceFence = to.QuantumSpaceFence,
            ToServiceName = to.ServiceName,
            UnixTimestamp = timestamp,
        }.GetSerialized();
        return (Welbelio.Cryptography.Asymmetric.Common.SignData(spServerPrivateKey, claims, Welbelio.Cryptography.Hashing.SHA.SHA_512), timestamp);
    }

    /// <summary>
    /// A tunnel to the broker itself (Lighthouse opens one for a debugger): the far end talks to
    /// this broker as a client over it and sends its Hello on the main channel once connected.
    /// </summary>
    private static object openBrokerTunnel(CommonRPCChannel channel, Messages.Tunnel.OpenTunnel.Request req)
    {
        var tunnel = channel.AcceptNewChannel<TunnelChannel>(req, Welbelio.SPChannel.Serializers.MsgPack.Serializer, out var rsp);
        if (tunnel == null)
            return channel.DenyNewChannel("Could not create tunnel", 1);

        var connection = new Welbelio.SPChannel.Transport.TunnelChannel.TunnelConnection(true, tunnel, Registry.SPServerProtocol);
        connection.MaxMessageSize = Protocol.MaxMessageSize;
        long.TryParse(req.UserData, out var qSpaceId);
        connection.MainChannel.OnRequestReceived = (c, _, request, _) => BrokerTunnelHello(c, request, qSpaceId);
        connection.OnConnectionClose += Client_OnConnectionClose;
        tunnel.Disposed += (_, _) => connection.DisposeAsyncSafe().AsTask();
        // the far end negotiates once it has this answer, so the connect is not awaited here
        TaskEx.RunSafe(() => connection.Connect());
        return rsp;
    }

    /// <summary>
    /// This broker's own fiber (to itself, in the system space) for the entity and announcement
    /// busses; Lighthouse reaches it through them (restart, connectivity, Blaze tunnels).
    /// </summary>
    private static async Task StartSystemFiberAsync(string? listenAddress, int port)
    {
        try
        {
            // the address it listens on (loopback when it listens on all of them)
            var host = string.IsNullOrWhiteSpace(listenAddress) || IPAddress.Any.Equals(IPAddress.Parse(listenAddress)) || IPAddress.IPv6Any.Equals(IPAddress.Parse(listenAddress)) ? "127.0.0.1" : listenAddress;
            var fiber = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("Glow.System",
                                                                  0L,
                                                                  Registry.FiberProtocol,
                                                                  Registry.EntityId,
                                                                  Registry.EntityType,
                                                                  $"Host={host};Port={port};p2p=false;",
                                                                  null,
                                                                  null,
                                                                  null,
                                                                  null,
                                                                  Microsoft.Extensions.Logging.LogLevel.Warning,
                                                                  false,
                                                                  0L,
                                                                  null,
                                                                  true);
            Registry.SystemFiberMQ = fiber;
            await fiber.StartAsync().TimeoutAfter(TimespanEx.Seconds_10).ConfigureAwait(false);

            if (fiber.RegisterConsumer(API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                                       API.Internal.Fiber.EntityBus.Constants.ExchangeName + " => " + Registry.EntityType + " [Shared]",
                                       [fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicSharedToken, Registry.EntityType, true)],
                                       true,
                                       SDK.Fiber.QueueTypes.OrderedQueue,
                                       EntityBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register entitybus shared consumer");

            if (fiber.RegisterConsumer(API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                                       API.Internal.Fiber.EntityBus.Constants.ExchangeName + " => " + Registry.EntityId,
                                       [
                                           fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                                           fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId, true),
                                           fiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId, true),
                                       ],
                                       false,
                                       SDK.Fiber.QueueTypes.OrderedQueue,
                                       EntityBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register entitybus personal consumer");

            if (fiber.RegisterConsumer(API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
                                       API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName + " => " + Registry.EntityId,
                                       [fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true)],
                                       false,
                                       SDK.Fiber.QueueTypes.OrderedQueue,
                                       AnnouncementBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register announcementbus consumer");
        }
        catch (Exception ex)
        {
            DebugEx.TraceError(ex, "Could not start the system fiber");
        }
    }
}

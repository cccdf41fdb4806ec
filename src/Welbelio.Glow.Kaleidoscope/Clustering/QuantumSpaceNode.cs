/*
 * Represents a peer node within one quantum space and relays traffic between that peer and the
 * local quantum space. It holds up to two channels to the peer, an outgoing and an incoming one,
 * and sends over whichever exists, preferring the outgoing one. Both channels feed the same
 * handlers, which dispatch by message type: forwarding to connected clients, mirroring client,
 * exchange, queue and consumer state, delivering queue messages, and splicing tunnels. Dispose
 * detaches and closes both channels.
 */
using Welbelio.Glow.Kaleidoscope.Clustering.Messages;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;
using Welbelio.SPChannel;
using QuantumSpace = Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;
using Welbelio.SPChannel.Channels;
using MsgPack = Welbelio.SPChannel.Serializers.MsgPack;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Kaleidoscope.Clustering;

internal class QuantumSpaceNode : IDisposable
{
    public readonly KaleidoscopeUID NodeId;
    public readonly QuantumSpaceInfo qSpace;
    public readonly ClusterNode clusterNode;

    /// <summary>
    /// Each field is replaced with Interlocked.Exchange, so only one caller receives, and disposes,
    /// the previous channel.
    /// </summary>
    private ParallelAsyncChannel? TxChannel;
    private ParallelAsyncChannel? RxChannel;
    /// <summary>
    /// Prefers the outgoing channel and falls back to the incoming one; it is null when neither is
    /// set, for example after Dispose.
    /// </summary>
    public ParallelAsyncChannel? Channel => TxChannel ?? RxChannel;

    public QuantumSpaceNode(QuantumSpaceInfo qSpace, ClusterNode clusterNode)
    {
        NodeId = (KaleidoscopeUID)clusterNode.NodeId;
        this.qSpace = qSpace;
        this.clusterNode = clusterNode;
    }

    /// <summary>
    /// Used by SendRequest and CreateNewChannelAsync whenever the caller passes no timeout.
    /// </summary>
    public readonly TimespanEx DefaultRequestTimeout = TimespanEx.FromSeconds(20);

    /// <summary>
    /// Disposes the previous outgoing channel, ignoring any dispose error so the swap still
    /// completes, then attaches the shared handlers to the new one.
    /// </summary>
    public void SetTxChannel(ParallelAsyncChannel TxChannel)
    {
        try
        {
            Interlocked.Exchange(ref this.TxChannel, TxChannel)?.Dispose();
        }
        catch { }
        TxChannel.OnMessageReceived = OnMessageReceived;
        TxChannel.OnRequestReceived = OnRequestReceived;
    }

    /// <summary>
    /// Same swap-and-wire sequence as SetTxChannel, for the incoming channel.
    /// </summary>
    public void SetRxChannel(ParallelAsyncChannel RxChannel)
    {
        try
        {
            Interlocked.Exchange(ref this.RxChannel, RxChannel)?.Dispose();
        }
        catch { }
        RxChannel.OnMessageReceived = OnMessageReceived;
        RxChannel.OnRequestReceived = OnRequestReceived;
    }

    /// <summary>
    /// Unlike the request paths, a one-way send with no channel throws instead of returning a null
    /// result.
    /// </summary>
    public ValueTask SendMessage(object Message,
                                CancellationToken cancellationToken = default,
                                ISerializer? Serializer = null)
    {
        var chan = Channel;
        if (chan == null) throw new Exception("null channel");
        return chan.SendMessageAsync(Message, cancellationToken, Serializer);
    }




    /// <summary>
    /// Returns null without sending when no channel is set, so a null result does not by itself
    /// mean the peer answered. A null Timeout falls back to the 20-second default.
    /// </summary>
    public ValueTask<TRsp?> SendRequest<TRsp>(object Request,
                                                TimespanEx? Timeout = null,
                                                CancellationToken cancellationToken = default,
                                                ISerializer? Serializer = null) where TRsp : class
    {
        var chan = Channel;
        if (chan == null) return new ValueTask<TRsp?>(default(TRsp?));
        return chan.SendRequestAsync<TRsp>(Request, Timeout ?? this.DefaultRequestTimeout, cancellationToken, Serializer);
    }



    /// <summary>
    /// Asks the peer to open a sub-channel of type TChannel. It yields null at once when no channel
    /// is set, and otherwise applies the same timeout default.
    /// </summary>
    public Task<TChannel?> CreateNewChannelAsync<TChannel>(object Request,
                                                     TimespanEx? Timeout = null,
                                                     CancellationToken cancellationToken = default,
                                                     ISerializer? Serializer = null) where TChannel : Channel, new()
    {
        var chan = Channel;
        if (chan == null) return Task.FromResult<TChannel?>(default);
        return chan.CreateNewChannelAsync<TChannel>(Request, Timeout ?? this.DefaultRequestTimeout, cancellationToken, Serializer);
    }




    /// <summary>
    /// Only forwarded messages are expected one-way. The inner message goes to the locally
    /// connected client and is dropped silently if that client is no longer connected.
    /// </summary>
    public async ValueTask OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        if (Message is IForwardedMessage fwdmsg)
        {
            var client = qSpace.GetConnectedClient(fwdmsg.ClientId);
            if (client != null)
            {
                await client.ForwardMessage(fwdmsg.Message, CancellationToken.None);
            }
        }
        else
            Welbelio.DebugEx.Assert("Unknown message received");
    }


    /// <summary>
    /// Tests the request's runtime type branch by branch; each branch returns the reply sent back
    /// to the peer, and an unknown request yields null.
    /// </summary>
    public async ValueTask<object?> OnRequestReceived(IConnection Connection,
                                                        CommonRPCChannel Channel,
                                                        object Request,
                                                        CancellationToken cancellationToken)
    {
        if (Request is IForwardedMessage fwdmsg)
        {
            var client = qSpace.GetConnectedClient(fwdmsg.ClientId);
            // A missing client surfaces as an exception rather than a reply object.
            if (client == null) throw new Exception("client not found");
            return await client.ForwardRequest(fwdmsg.Message, cancellationToken);
        }
        else if (Request is ClientConnected cc)
        {
            // Registers a client connected on another node; the returned flag becomes the reply,
            // as does the removal result for ClientDisconnected.
            var success = qSpace.AddRemoteClient(cc.KaleidoscopeId,
                                                    cc.ClientId,
                                                    cc.EntityId,
                                                    cc.EntityType,
                                                    cc.QuantumSpaceFence,
                                                    cc.ServiceName,
                                                    cc.IsDebugger);
            return new GenericResponse
            {
                IsSuccess = success,
            };
        }
        else if (Request is ClientDisconnected dc)
        {
            var success = qSpace.RemoveRemoteClient(dc.KaleidoscopeId,
                                                        dc.ClientId);
            return new GenericResponse
            {
                IsSuccess = success,
            };
        }
        else if (Request is ForwardQueueMessage qmsg)
        {
            // Delivers a queue message to a consumer held on this node. A missing queue fails
            // without a kick; a client with no active consumer channel fails with KickClient set.
            var target_Queue = qSpace.Queues.TryGetOrDefaultReadonly(qmsg.QueueName);
            if (target_Queue == null)
            {
                return new ForwardQueueMsgAck
                {
                    IsSuccess = false,
                    KickClient = false,
                };
            }
            var consumerChannel = target_Queue.GetConsumer(qmsg.ClientId)?.ActiveChannel;
            if (consumerChannel == null)
            {
                return new ForwardQueueMsgAck
                {
                    IsSuccess = false,
                    KickClient = true,
                };
            }
            try
            {
                // Success is reported only after the send completes.
                await consumerChannel.SendMessageAsync(qmsg.Message, cancellationToken, MsgPack.Serializer_Index).ConfigureAwait(false);
                return new ForwardQueueMsgAck
                {
                    IsSuccess = true,
                    KickClient = false,
                };
            }
            catch
            {
                // A failed send kicks only if the channel is still open and nothing has arrived
                // for over 40 seconds. For example, 55 seconds of silence disposes the channel and
                // sets KickClient, while 10 seconds gives a plain failure.
                if (!consumerChannel.IsDisposed && consumerChannel.Connection.TimeSinceLastReceive > TimespanEx.FromSeconds(40))
                {
                    Welbelio.DebugEx.TraceLog($"[{qmsg.QueueName}] Forwarding for Client failed to respond. Kicking out channel for {consumerChannel?.Connection?.RemoteHost ?? "Unknown"}");
                    await consumerChannel.DisposeAsyncSafe().ConfigureAwait(false);
                    return new ForwardQueueMsgAck
                    {
                        IsSuccess = false,
                        KickClient = true,
                    };
                }
                else
                {
                    return new ForwardQueueMsgAck
                    {
                        IsSuccess = false,
                        KickClient = false,
                    };
                }
            }
        }
        else if (Request is NodeSync sync)
        {
            // Applies a state snapshot in dependency order: clients, then exchanges without
            // bindings, then queues, and bindings last, so queues listed in the snapshot exist
            // before they are bound.
            if (sync.Clients != null)
                foreach (var c in sync.Clients)
                {
                    qSpace.AddRemoteClient(c.KaleidoscopeId, c.ClientId, c.EntityId!, c.EntityType!, c.QuantumSpaceFence, c.ServiceName, c.IsDebugger);
                }
            if (sync.Exchanges != null)
                foreach (var e in sync.Exchanges)
                {
                    await qSpace._DeclareExchange(false, e.ExchangeName, null, null).ConfigureAwait(false);
                }
            if (sync.Queues != null)
                foreach (var q in sync.Queues)
                {
                    await qSpace._DeclareQueue(false, q.QueueName, q.AutoDelete, q.QueueType).ConfigureAwait(false);
                }
            if (sync.Exchanges != null)
                foreach (var e in sync.Exchanges)
                {
                    var exch = qSpace.TryGetExchangeOrDefault(e.ExchangeName);
                    if (exch != null && e.RoutingKeys != null)
                    {
                        // One array is reused for every routing key and refilled before each call.
                        // For example, RoutingKeys {"a": ["q1","q2"]} gives BindQueue(["a"],
                        // "q1"), then BindQueue(["a"], "q2").
                        string[] rks = [string.Empty];
                        foreach (var rk in e.RoutingKeys)
                        {
                            rks[0] = rk.Key;
                            foreach (var q in rk.Value)
                            {
                                exch!.BindQueue(rks, q);
                            }
                        }
                    }
                }
            // Reports success regardless of the individual add, declare and bind results, which
            // are ignored.
            return new GenericResponse
            {
                IsSuccess = true,
            };
        }
        else if (Request is DeclareExchange qdeclex)
        {
            // The exchange, queue and unbind requests pass the same leading false flag as the
            // snapshot path and echo the outcome.
            var success = await qSpace._DeclareExchange(false, qdeclex.ExchangeName, qdeclex.BindRoutingKeys, qdeclex.BindQueueName).ConfigureAwait(false);
            return new GenericResponse
            {
                IsSuccess = success,
            };
        }
        else if (Request is DeclareQueue qdeclq)
        {
            var success = await qSpace._DeclareQueue(false, qdeclq.QueueName, qdeclq.AutoDelete, qdeclq.QueueType).ConfigureAwait(false);
            return new GenericResponse
            {
                IsSuccess = success,
            };
        }
        else if (Request is UnBindQueue qunbindq)
        {
            var success = await qSpace._UnBindQueue(false, qunbindq.ExchangeName, qunbindq.RoutingKeys, qunbindq.QueueName).ConfigureAwait(false);
            return new GenericResponse
            {
                IsSuccess = success,
            };
        }
        else if (Request is ConsumerAdd qc_add)
        {
            // Registers a consumer attached on another node for the named queue.
            var success = qSpace.AddRemoteQueueConsumer(qc_add.ClientId, qc_add.QueueName, qc_add.P2PRoutingKeyCode);
            return new GenericResponse
            {
                IsSuccess = success,
            };
        }
        else if (Request is ConsumerRemove qc_rmv)
        {
            // Removing a consumer from a queue that does not exist here counts as success.
            var target_Queue = qSpace.Queues.TryGetOrDefaultReadonly(qc_rmv.QueueName);
            if (target_Queue == null)
            {
                return new GenericResponse
                {
                    IsSuccess = true,
                };
            }
            var success = target_Queue.RemoveRemoteQueueConsumer(qc_rmv.ClientId);
            return new GenericResponse
            {
                IsSuccess = success,
            };
        }
        else if (Request is QuantumSpace.CreateTunnelOrStream ctos)
        {
            // Channel here is the handler's parameter, the channel the request arrived on, not the
            // Channel property.
            var target = qSpace.GetConnectedClient(ctos.ClientId);
            if (target == null)
                return Channel.DenyNewChannel("Client not found", 0);
            try
            {
                var tnl = await target.CreateTunnelAsync(ctos.OpenTunnelRequest ?? ((object?)ctos.OpenStreamChannelRequest), default, cancellationToken);
                if (tnl == null)
                    return Channel.DenyNewChannel("could not create tunnel with final endpoint/client", 0);
                // Accepts the peer's new channel; rsp is the acceptance reply returned to the
                // peer.
                var chann = Channel.AcceptNewChannel<TunnelChannel>(ctos, MsgPack.Serializer, out var rsp);
                if (chann == null)
                {
                    // The tunnel already opened to the client is disposed before denying, so it is
                    // not left open.
                    await tnl.DisposeAsyncSafe();
                    return Channel.DenyNewChannel("Could not create tunnel", 0);
                }
                // Joins the peer-facing channel to the client-facing tunnel so traffic passes
                // between them.
                TunnelChannel.LinkChannels(chann, tnl);

                return rsp;
            }
            catch (Exception ex)
            {
                // Any failure while creating or linking becomes a denial carrying the exception
                // message.
                return Channel.DenyNewChannel(ex.Message, 0);
            }
        }
        return null;
    }

    /// <summary>
    /// Clears both channel fields and disposes them, ignoring dispose errors. Afterwards
    /// SendMessage throws and the request methods return null.
    /// </summary>
    public void Dispose()
    {
        try
        {
            Interlocked.Exchange(ref TxChannel, null)?.Dispose();
        }
        catch { }
        try
        {
            Interlocked.Exchange(ref RxChannel, null)?.Dispose();
        }
        catch { }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.Kaleidoscope.Client.P2P;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.Exchanges;
using Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Kaleidoscope.Client;

/// <summary>
/// Consumes one broker queue: on every broker connection it subscribes with its own channel
/// (SubscribeToQueueRequest), binds the queue to its exchanges' routing keys and hands each
/// message to the handler. Messages arriving over P2P (by routing-key code) take the same path.
/// The handler's result is reported back to the broker (QueueMsgResult) and, for requests, sent to
/// the producer as the reply. An exclusive consumer gets a queue of its own (the name suffixed with
/// the client id), so every exclusive consumer bound to a key gets each message.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class BasicQueueConsumer : QueueConsumer
{
    public delegate ValueTask<RxHandlerResult> OnMessageReceivedDelegate(BasicQueueConsumer Consumer, QueueMsg Msg, Type PayloadType, CancellationToken cancellationToken, IHandlerContext ctx);

    public readonly string QueueName;
    public readonly bool IsExclusive;
    public readonly bool DisableP2P;
    public readonly TimespanEx AutoDelete;
    public readonly QueueTypes QueueType;
    public readonly uint P2PRoutingKeyCode;

    public bool IsFrozen { get; private set; }

    private readonly OnMessageReceivedDelegate handler;
    private readonly DictionaryTS<string, HashSet<string>> bindings = new();
    private readonly DictionaryTS<IConnection, AsyncChannel> channels = new();
    private readonly DictionaryTS<ReplyInfo, RunningRequest> running = new();
    // queue channels hand over messages without waiting for the previous one, so an ordered
    // queue's messages are lined up here, in arrival order, and handled one at a time
    private readonly RequestQueueConsumer<(IConnection, CommonRPCChannel, object)> orderedRx;

    private static readonly TimespanEx DefaultAutoDelete = TimespanEx.FromMinutes(1);

    public BasicQueueConsumer(ClientConnection ClientConnection, string ExchangeName, string QueueName, string[] RoutingKeys,
        OnMessageReceivedDelegate Handler, bool IsExclusive = false, bool DisableP2P = false, TimespanEx? AutoDelete = null, QueueTypes QueueType = QueueTypes.AsyncQueue)
        : base(ClientConnection)
    {
        this.handler = Handler ?? throw new ArgumentNullException(nameof(Handler));
        this.IsExclusive = IsExclusive;
        this.QueueName = IsExclusive ? QueueName + "@" + ClientConnection.ClientId : QueueName;
        this.DisableP2P = DisableP2P;
        this.AutoDelete = AutoDelete ?? DefaultAutoDelete;
        this.QueueType = QueueType;
        if (isOrdered)
            orderedRx = new(m => rx(m.Item1, m.Item2, m.Item3));

        if (ExchangeName != null && RoutingKeys != null)
            bindings[ExchangeName] = RoutingKeys.Where(k => k != null).ToHashSet();

        if (!DisableP2P && ClientConnection.P2PMesh != null)
            P2PRoutingKeyCode = ClientConnection.P2PMesh.RegisterQueueConsumer(this);

        Task.Run(RestoreComponent).Wait(100);
    }

    private bool isOrdered => QueueType is QueueTypes.OrderedQueue or QueueTypes.OrderedBroadcastQueue or QueueTypes.SingleMasterQueue;

    #region Subscription
    protected override async Task __RestoreComponent(IConnection connection)
    {
        if (IsDisposed || connection == null || !connection.IsOpen)
            return;

        try
        {
            var old = channels.TryGetOrDefault(connection);
            if (old == null || old.IsDisposed)
            {
                var req = new SubscribeToQueueRequest()
                {
                    QueueName = QueueName,
                    AutoDelete = AutoDelete,
                    QueueType = QueueType,
                    P2PRoutingKeyCode = P2PRoutingKeyCode,
                };

                var errorMessage = new AsyncRef<string>();
                var channel = await connection.MainChannel.CreateNewChannelAsync<AsyncChannel>(req, ErrorMessage: errorMessage, channelCreator: () => new AsyncChannel()
                {
                    OnMessageReceived = consumerChannel_OnMessageReceived,
                }).ConfigureAwait(false);

                if (channel == null)
                {
                    DebugEx.TraceWarning($"[Kaleidoscope.Client] Could not subscribe to queue '{QueueName}' ({errorMessage.Value})");
                    return;
                }

                channel.Closed += consumerChannel_Closed;
                channels[connection] = channel;

                if (IsFrozen)
                    await channel.SendRequestAsync<Messages.FreezeThaw.Response>(new Messages.FreezeThaw.Request() { Freeze = true }).ConfigureAwait(false);
            }

            foreach (var (exchange, keys) in bindings)
            {
                string[] routingKeys;
                lock (keys)
                    routingKeys = keys.ToArray();
                await bind(connection, exchange, routingKeys).ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "BasicQueueConsumer RestoreComponent() unhandled exception");
        }
    }

    private Task consumerChannel_Closed(Channel Channel, string Message)
    {
        foreach (var (c, ch) in channels)
            if (ch == Channel)
                channels.Remove(c);
        return Task.CompletedTask;
    }

    private async Task<bool> bind(IConnection connection, string exchange, string[] routingKeys)
    {
        var rsp = await connection.MainChannel.SendRequestAsync<DeclareExchangeResponse>(new DeclareExchangeRequest()
        {
            ExchangeName = exchange,
            BindRoutingKeys = routingKeys,
            BindQueueName = QueueName,
        }).ConfigureAwait(false);
        return rsp?.IsSuccess ?? false;
    }

    public override async Task<bool> BindQueue(string Exchange, string[] RoutingKeys)
    {
        if (IsDisposed || Exchange == null || RoutingKeys == null)
            return false;

        var keys = RoutingKeys.Where(k => k != null).ToArray();
        var set = bindings.TryGetOrDefault(Exchange);
        if (set == null)
            lock (bindings)
                if (!bindings.TryGetValue(Exchange, out set))
                    bindings[Exchange] = set = new HashSet<string>();
        lock (set)
            set.AddFromSource(keys);

        var success = true;
        foreach (var (_, connection) in ClientConnection.AllSPCCConnections)
        {
            if (connection.IsOpen)
                success &= await bind(connection, Exchange, keys).ConfigureAwait(false);
        }
        return success;
    }

    public override async Task<bool> UnbindQueue(string Exchange, string[] RoutingKeys)
    {
        if (IsDisposed || Exchange == null || RoutingKeys == null)
            return false;

        var keys = RoutingKeys.Where(k => k != null).ToArray();
        var set = bindings.TryGetOrDefault(Exchange);
        if (set != null)
            lock (set)
                set.ExceptWith(keys);

        var success = true;
        foreach (var (_, connection) in ClientConnection.AllSPCCConnections)
        {
            if (!connection.IsOpen)
                continue;
            var rsp = await connection.MainChannel.SendRequestAsync<DeleteBindingsResponse>(new DeleteBindingsRequest()
            {
                ExchangeName = Exchange,
                BindRoutingKeys = keys,
                BindQueueName = QueueName,
            }).ConfigureAwait(false);
            success &= rsp?.IsSuccess ?? false;
        }
        return success;
    }

    public Task Freeze() => freezeThaw(true);

    public Task Thaw() => freezeThaw(false);

    private async Task freezeThaw(bool freeze)
    {
        IsFrozen = freeze;
        foreach (var (_, channel) in channels)
        {
            try
            {
                await channel.SendRequestAsync<Messages.FreezeThaw.Response>(new Messages.FreezeThaw.Request() { Freeze = freeze }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "BasicQueueConsumer freeze/thaw failed");
            }
        }
    }
    #endregion

    #region Receiving
    private ValueTask consumerChannel_OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        if (orderedRx == null)
            return rx(Connection, Channel, Message);
        orderedRx.TryEnqueue((Connection, Channel, Message));
        return default;
    }

    private async ValueTask rx(IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        switch (Message)
        {
            case QueueMsg msg:
                await ack(Channel, msg).ConfigureAwait(false);
                await dispatch(Connection, Channel, msg).ConfigureAwait(false);
                break;

            case QueueMsgBatch batch:
                await ack(Channel, batch.Items().ToArray()).ConfigureAwait(false);
                foreach (var m in batch.Items())
                    await dispatch(Connection, Channel, m).ConfigureAwait(false);
                break;

            default:
                DebugEx.Assert("[Kaleidoscope.Client] Unknown message received on queue channel: " + Message?.GetType().Name);
                break;
        }
    }

    /// <summary>Tells the broker the messages arrived (unless they ask not to be acked).</summary>
    private static async ValueTask ack(CommonRPCChannel Channel, params QueueMsg[] msgs)
    {
        var ids = msgs.Where(m => m != null && !m.Flags.HasFlag(QueueMsg.QueueMsgFlags.DoNotAck)).Select(m => m.DeliveryId).ToList();
        if (ids.Count == 0)
            return;
        try
        {
            await Channel.SendMessageAsync(new QueueMsgAckBatch() { DeliveryIds = ids }).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "BasicQueueConsumer could not ack messages");
        }
    }

    /// <summary>Ordered queues are handled one message at a time, the others in parallel.</summary>
    private ValueTask dispatch(IConnection Connection, CommonRPCChannel Channel, QueueMsg msg)
    {
        if (isOrdered)
            return HandleQueueMsg(Connection, Channel, msg, null);

        TaskEx.RunSafe(() => HandleQueueMsg(Connection, Channel, msg, null).AsTask());
        return default;
    }

    private sealed class RunningRequest : IHandlerContext
    {
        public readonly BasicQueueConsumer Consumer;
        public readonly QueueMsg Msg;
        public readonly P2PPeer Peer;
        public readonly CancellationTokenSource Cancellation = new();
        public byte SeqNo;
        public byte Progress;
        public byte State;
        public string Status;

        public RunningRequest(BasicQueueConsumer Consumer, QueueMsg Msg, P2PPeer Peer)
        {
            this.Consumer = Consumer;
            this.Msg = Msg;
            this.Peer = Peer;
        }

        public RequestStatusUpdateMsg.RequestStatusUpdate GetUpdate() => new()
        {
            ComponentId = Msg.ReplyTo.ComponentId,
            CorrelationId = Msg.ReplyTo.CorrelationId,
            SeqNo = unchecked(++SeqNo),
            Progress = Progress,
            State = State,
            Status = Status,
        };

        public void UpdateProgress(byte progress, byte state, string status)
        {
            Progress = progress;
            State = state;
            Status = status;
            TaskEx.RunSafe(() => Consumer.sendStatusUpdates(Msg.ReplyTo.ClientId, Peer, [GetUpdate()]).AsTask(), reportErrors: false);
        }
    }

    /// <summary>
    /// Runs the handler for one message (from a broker queue channel, or from a P2P peer when peer
    /// is set) and sends its result and reply.
    /// </summary>
    public async ValueTask HandleQueueMsg(IConnection Connection, CommonRPCChannel Channel, QueueMsg msg, P2PPeer peer)
    {
        if (msg == null || IsDisposed)
            return;

        var isRequest = msg.ReplyTo.IsValid();
        RunningRequest req = new(this, msg, peer);
        if (isRequest)
            running[msg.ReplyTo] = req;

        RxHandlerResult result;
        var status = QueueMsgResult.StatusCodes.Consumed;
        try
        {
            result = await handler(this, msg, ClientConnection.GetMsgTypeFromKey(msg.MsgType), req.Cancellation.Token, isRequest ? req : null).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (req.Cancellation.IsCancellationRequested)
        {
            result = RxHandlerResult.Drop;
            status = QueueMsgResult.StatusCodes.Canceled;
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "BasicQueueConsumer handler failed");
            result = RxHandlerResult.Drop;
        }
        finally
        {
            if (isRequest)
                running.Remove(msg.ReplyTo);
            req.Cancellation.Dispose();
        }

        var response = result.Response;
        if (response == RequeueRequest || response == Producer.RejectAndRequeueRequest)
        {
            status = QueueMsgResult.StatusCodes.Rejected;
            response = null;
        }
        else if (response == Producer.RejectRequest)
            response = null;

        try
        {
            if (peer != null)
            {
                // a direct message: the reply goes straight back to the producing peer
                if (response != null && isRequest)
                    await peer.SendMessageAsync(new P2P.Messages.QueueMsgResult()
                    {
                        DeliveryId = msg.DeliveryId,
                        StatusCode = (byte)status,
                        ReplyToProducerComponentId = msg.ReplyTo.ComponentId,
                        CorrelationId = msg.ReplyTo.CorrelationId,
                        MsgType = ClientConnection.GetMsgTypeKey(result.MsgType),
                        Serializer = result.Serializer,
                        Payload = response,
                    }, CancellationToken.None).ConfigureAwait(false);
                return;
            }

            // the broker gets the outcome; a reply travels with it to the producer
            if (Channel == null || Channel.IsDisposed)
                return;
            await Channel.SendMessageAsync(new QueueMsgResult()
            {
                DeliveryId = msg.DeliveryId,
                StatusCode = (byte)status,
                Response = response == null || !isRequest ? null : new ExchangeMsg()
                {
                    Flags = ExchangeMsg.ExchangeMsgFlags.IsResponse,
                    ReplyTo = msg.ReplyTo,
                    MsgType = ClientConnection.GetMsgTypeKey(result.MsgType),
                    Serializer = result.Serializer,
                    Payload = response,
                },
            }).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "BasicQueueConsumer could not send the result");
        }
    }

    /// <summary>The producer gave up on a request: its handler's token is cancelled.</summary>
    internal void CancelRequest(ReplyInfo replyTo)
    {
        if (running.TryGetValue(replyTo, out var req))
        {
            try
            {
                req.Cancellation.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    private async ValueTask sendStatusUpdates(ClientUID producer, P2PPeer peer, List<RequestStatusUpdateMsg.RequestStatusUpdate> updates)
    {
        var msg = new RequestStatusUpdateMsg()
        {
            ConsumerClientId = ClientConnection.ClientId,
            ConsumerComponentId = ComponentId,
            ProducerClientId = producer,
            Updates = updates,
        };

        if (peer != null)
        {
            await peer.SendMessageAsync(msg, CancellationToken.None).ConfigureAwait(false);
            return;
        }

        var channel = ClientConnection.GetBestTxChannel(producer);
        if (channel != null)
            await channel.SendMessageAsync(msg).ConfigureAwait(false);
    }
    #endregion

    /// <summary>
    /// Repeats the last status of every running request to its producer, which keeps the
    /// producer's sliding timeout of cancellable calls from running out while the handler works.
    /// </summary>
    protected internal override async ValueTask periodicWork()
    {
        if (IsDisposed || running.Count == 0)
            return;

        foreach (var group in running.Values.GroupBy(r => (r.Msg.ReplyTo.ClientId, r.Peer)))
        {
            try
            {
                await sendStatusUpdates(group.Key.ClientId, group.Key.Peer, group.Select(r => r.GetUpdate()).ToList()).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "BasicQueueConsumer could not send status updates", false);
            }
        }
    }

    protected override async ValueTask _OnDisposeAsync()
    {
        if (P2PRoutingKeyCode != 0)
            ClientConnection.P2PMesh?.UnRegisterQueueConsumer(P2PRoutingKeyCode);

        foreach (var (_, req) in running)
        {
            try
            {
                req.Cancellation.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        foreach (var (_, channel) in channels.ToList())
            await channel.DisposeAsyncSafe().ConfigureAwait(false);
        channels.Clear();
        orderedRx?.Dispose();
    }
}

using Welbelio.Glow.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Client.P2P;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.TunnelChannel;
using Xunit;
using GetRoutingTargets = Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets;
using GetClientP2PInfo = Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo;
using SignP2PConnectionRequest = Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest;

namespace Kaleidoscope.Tests;

/// <summary>The P2P look-ups and the broker tunnel that clients ask the broker for.</summary>
[Collection(BrokerCollection.Name)]
public sealed class ClientRequestTests(BrokerFixture broker)
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private static byte[]? Claims(ClientConnection from, ClientConnection to, long unixTimestamp) => new P2PConnectionClaims()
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
        UnixTimestamp = unixTimestamp,
    }.GetSerialized();

    [Fact]
    public async Task P2PRequests_AreAnswered()
    {
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "p2p";
        var serverKey = broker.ServerPublicKey;

        using var consumerClient = await broker.ConnectAsync("consumer-" + id, p2p: true, serverPublicKey: serverKey);
        using var producerClient = await broker.ConnectAsync("producer-" + id, p2p: true, serverPublicKey: serverKey);
        await using var consumer = new BasicQueueConsumer(consumerClient, exchange, queue, [key],
            (_, _, _, _, _) => ValueTask.FromResult(RxHandlerResult.Drop), QueueType: QueueTypes.AsyncQueue);
        await consumer.RestoreComponent().WaitAsync(Wait);
        Assert.NotEqual(0u, consumer.P2PRoutingKeyCode);

        var main = producerClient.ActiveMainChannel;

        // routing targets: the consumer's queue with the consumer in it, then "unchanged"
        var rt = await main.SendRequestAsync<GetRoutingTargets.Response>(new GetRoutingTargets.Request()
        {
            ExchangeName = exchange,
            RoutingKeys = new() { [key] = 0 },
        }).AsTask().WaitAsync(Wait);
        Assert.NotNull(rt);
        Assert.True(rt.IsSuccess);
        var target = rt.RoutingTargets[key];
        Assert.False(target.NoModification);
        Assert.NotEqual(0u, target.HashCode);
        var clients = target.SharedQueues[queue].Clients;
        Assert.Equal(consumer.P2PRoutingKeyCode, clients[consumerClient.ClientId].P2PRoutingKeyCode);

        var rt2 = await main.SendRequestAsync<GetRoutingTargets.Response>(new GetRoutingTargets.Request()
        {
            ExchangeName = exchange,
            RoutingKeys = new() { [key] = target.HashCode, ["unbound"] = 0 },
        }).AsTask().WaitAsync(Wait);
        Assert.True(rt2!.RoutingTargets[key].NoModification);
        Assert.False(rt2.RoutingTargets.ContainsKey("unbound"));

        // P2P info of the consumer, signed "producer -> consumer"
        var info = await main.SendRequestAsync<GetClientP2PInfo.Response>(new GetClientP2PInfo.Request() { ClientId = consumerClient.ClientId }).AsTask().WaitAsync(Wait);
        Assert.NotNull(info);
        Assert.True(info.IsSuccess);
        Assert.Equal(consumerClient.EntityId, info.EntityId);
        Assert.Equal(consumerClient.P2PMesh.Port, info.Port);
        Assert.Equal(consumerClient.P2PMesh.PublicKey, info.PublicKey);
        Assert.False(string.IsNullOrWhiteSpace(info.IP));
        Assert.True(Welbelio.Cryptography.Asymmetric.Common.VerifyData(serverKey, Claims(producerClient, consumerClient, info.ConnectionRequestSignatureUnixTimestamp), info.ConnectionRequestSignature));

        // signature for an answer "consumer -> producer"
        var sig = await consumerClient.ActiveMainChannel.SendRequestAsync<SignP2PConnectionRequest.Response>(new SignP2PConnectionRequest.Request() { ToClientId = producerClient.ClientId }).AsTask().WaitAsync(Wait);
        Assert.NotNull(sig);
        Assert.True(sig.IsSuccess, sig.ErrorMessage);
        Assert.True(Welbelio.Cryptography.Asymmetric.Common.VerifyData(serverKey, Claims(consumerClient, producerClient, sig.SignatureUnixTimestamp), sig.Signature));
        Assert.False(Welbelio.Cryptography.Asymmetric.Common.VerifyData(serverKey, Claims(producerClient, consumerClient, sig.SignatureUnixTimestamp), sig.Signature));
    }

    [Fact]
    public async Task BrokerTunnel_CarriesAClientConnection()
    {
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "tunnel";

        using var outer = await broker.ConnectAsync("outer-" + id);
        var tunnel = await outer.OpenBrokerTunnel(BrokerFixture.QuantumSpaceId).WaitAsync(Wait);
        Assert.NotNull(tunnel);

        var protocol = new Welbelio.SPChannel.Protocol(Protocol.Name, Protocol.Version, Protocol.Types);
        using var inner = new ClientConnection("tests", BrokerFixture.QuantumSpaceId, null, new TunnelConnection(false, tunnel, protocol), "inner-" + id, "Test");
        Assert.True(await inner.StartConnection().WaitAsync(Wait), inner.LastConnectionErrorMessage);
        // both ends leave the negotiation about 100 ms after its last message (later on a loaded
        // machine); a request sent over the tunnel before the broker's end is open is dropped (the
        // consumer would only recover on its next periodic restore, seconds later)
        await Task.Delay(1000);

        // the client behind the tunnel consumes what a socket client publishes
        var got = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
        await using var consumer = new BasicQueueConsumer(inner, exchange, queue, [key], (_, msg, _, _, _) =>
        {
            got.TrySetResult(BitConverter.ToInt32(msg.Payload));
            return ValueTask.FromResult(RxHandlerResult.Drop);
        }, QueueType: QueueTypes.OrderedQueue);
        await consumer.RestoreComponent().WaitAsync(Wait);

        var d = await outer.SendMessageExAsync(exchange, key, BitConverter.GetBytes(5), typeof(byte[])).AsTask().WaitAsync(Wait);
        Assert.True(d.IsSuccess, d.Message);
        Assert.Equal(5, await got.Task.WaitAsync(Wait));
    }
    [Fact]
    public async Task FiberStream_OpenedByRequest_CarriesTheAcceptorsBytes()
    {
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "stream";
        var data = Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray();
        string cs = $"Host=127.0.0.1;Port={broker.Port};p2p=false;";

        using var acceptor = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("tests", BrokerFixture.QuantumSpaceId, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types,
                                                                         "acceptor-" + id, Welbelio.Glow.API.Internal.EntityNames.Prism, cs, null, null, null, null);
        using var requester = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("tests", BrokerFixture.QuantumSpaceId, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types,
                                                                          "requester-" + id, Welbelio.Glow.API.Internal.EntityNames.Prism, cs, null, null, null, null);
        await acceptor.StartAsync().WaitAsync(Wait);
        await requester.StartAsync().WaitAsync(Wait);

        // the acceptor answers each request with a stream it writes the data to
        Assert.NotNull(acceptor.RegisterConsumer(exchange, queue, [key], true, Welbelio.Glow.SDK.Fiber.QueueTypes.OrderedQueue, (f, _, _, _) =>
            Task.FromResult(acceptor.AcceptStream(null, Welbelio.Glow.SDK.Fiber.StreamingDirection.Out, null, (_, s, _) =>
            {
                _ = Task.Run(async () => { await using (s) await s.WriteAsync(data); });
                return Task.CompletedTask;
            }))));

        // the consumer binds in the background; ask until the request reaches it
        Stream? stream = null;
        var until = DateTime.UtcNow + Wait;
        do
        {
            stream = await requester.CreateStream(exchange, key, new Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileSimpleRequest(),
                                                  Welbelio.Glow.SDK.Fiber.StreamingDirection.In, CancellationToken.None, Welbelio.TimespanEx.FromSeconds(5), data.Length).WaitAsync(Wait);
            if (stream == null) await Task.Delay(200);
        } while (stream == null && DateTime.UtcNow < until);
        Assert.NotNull(stream);

        await using (stream)
        {
            var got = new MemoryStream();
            await stream.CopyToAsync(got).WaitAsync(Wait);
            Assert.Equal(data, got.ToArray());
        }
    }
}

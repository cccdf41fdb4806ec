using Welbelio;
using Welbelio.Glow.Lighthouse;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.TunnelChannel;
using Xunit;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using OpenKaleidoscopeTunnel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenKaleidoscopeTunnel;
using Ping = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;

namespace Lighthouse.Tests;

/// <summary>
/// The FireflySrv debugger's path to the bus: a Debugging tunnel opened on a quantum space's
/// channel, connected by its owner before the fiber over it exists, carries that fiber's consumer.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class DebugTunnelTests(LighthouseFixture fx)
{
    [Fact]
    public async Task DebugTunnel_ConnectedBeforeItsFiber_ConsumerAnswersCallsOverTheBus()
    {
        var qs = BusTests.DefaultSpace();
        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(admin, qs.Id);
        var tunnel = await channel.CreateNewChannelAsync<TunnelChannel>(new OpenKaleidoscopeTunnel.Request
        {
            TunnelType = OpenKaleidoscopeTunnel.Request.TunnelTypes.Debugging,
            AttachingToService = "dbgsvc",
            Debugger_PrismSchema = new(),
        }, Welbelio.SPChannel.Serializers.MsgPack.Serializer).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.NotNull(tunnel);

        var k = Welbelio.Glow.Kaleidoscope.Protocol.Types;
        var connection = new TunnelConnection(false, tunnel!, new Protocol(Welbelio.Glow.Kaleidoscope.Protocol.Name, Welbelio.Glow.Kaleidoscope.Protocol.Version, k)) { IsPersistent = false };
        Assert.True(await connection.Connect(TimespanEx.FromSeconds(30)));

        using var debugger = new KFiber(qs.Name, qs.Id, Registry.FiberProtocol, "Firefly-Debugger", "Firefly", connection);
        var exchange = "dbg" + Guid.NewGuid().ToString("N")[..8];
        var key = debugger.BuildRoutingKey("shared", "dbgsvc", false);
        Assert.NotNull(debugger.RegisterConsumer(exchange, exchange + " => dbgsvc", [key], true, Welbelio.Glow.SDK.Fiber.QueueTypes.AsyncQueue,
            (_, req, _, _) => Task.FromResult<Welbelio.Glow.SDK.Fiber.FiberMsg>(new Ping.Response { IsSuccess = ((Ping.Request)req).Health == 42 })));

        var caller = new KFiber(qs.Name, qs.Id, Registry.FiberProtocol, "PR-" + Guid.NewGuid().ToString("N")[..12], "Prism", fx.KaleidoscopeConnectionString, null!, null!, null!, null!);
        try
        {
            await caller.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
            Ping.Response? rsp = null;
            // the consumer's binding reaches the broker over the tunnel: on a busy machine that takes a while
            for (var deadline = DateTime.UtcNow.AddSeconds(60); rsp is null && DateTime.UtcNow < deadline;)
            {
                try { rsp = await caller.CallAsync(exchange, key, new Ping.Request { Health = 42 }, CancellationToken.None, Timeout: TimespanEx.FromSeconds(5)).AsTask().WaitAsync(TimeSpan.FromSeconds(10)) as Ping.Response; }
                catch (Welbelio.Glow.Fiber.DeliveryFailedException) { await Task.Delay(250); }
            }
            Assert.NotNull(rsp);
            Assert.True(rsp!.IsSuccess);
        }
        finally { caller.Dispose(); }
    }
}

using Welbelio;
using Xunit;
using Xunit.Abstractions;
using CollectThreadStack = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack;

namespace Firefly.Tests;

/// <summary>
/// Lighthouse's thread-stack collection (qSpaceChannel Diagnostics.CollectThreadStack): a request on
/// the service bus, addressed as (Firefly, entity id, service), answered by the SrvHost running the
/// example service with the stacks of its own threads.
/// </summary>
[Collection(ServiceCollectionDef.Name)]
public sealed class ServiceBusTests(ServiceFixture fx, ITestOutputHelper output)
{
    [Fact]
    public async Task CollectThreadStack_returns_the_service_threads()
    {
        // its own host (not the shared one): a SrvHost of the same service left running would answer
        // the other tests' calls addressed to a stopped host, as they share the service's queue
        const string entityId = "firefly-tests-bus";
        await using var h = await ServiceFixture.ActionHost.StartAsync(fx, entityId, addressed: true);
        using var lighthouse = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("Glow.System", 0, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types,
            "LH-firefly-tests", "Lighthouse", fx.ConnectionString, null!, null!, null!, null!, IsP2PEnabled: false);
        await lighthouse.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));

        var rsp = await lighthouse.CallAsync(Welbelio.Glow.API.Internal.Fiber.ServiceBus.Constants.ExchangeName,
            lighthouse.BuildRoutingKey("Firefly", entityId, ServiceFixture.ServiceName, true),
            new CollectThreadStack.Request(), CancellationToken.None, TimespanEx.FromSeconds(60));

        var threads = rsp as CollectThreadStack.Response;
        if (threads is null || !threads.IsSuccess)
            output.WriteLine(h.Log());
        Assert.NotNull(threads);
        Assert.True(threads!.IsSuccess, threads.Message);
        Assert.Contains(threads.Threads, t => t.ManagedThreadId > 0 && t.Stack.Count > 0);
    }
}

using Welbelio;
using Welbelio.Glow.SDK;
using Xunit;
using Xunit.Abstractions;

namespace Firefly.Tests;

/// <summary>
/// Firefly's ProcessDotnetHost starting the SrvHost for the example service,
/// stopping it, and starting it again (a kill followed by a new host, as the supervisor's restart
/// does). Calls are addressed to the host's own entity topic so that the shared action host of the
/// other tests cannot answer for it.
/// </summary>
[Collection(ServiceCollectionDef.Name)]
public sealed class ProcessHostTests(ServiceFixture fx, ITestOutputHelper output)
{
    [Fact]
    public async Task Host_starts_serves_stops_and_restarts()
    {
        const string entityId = "firefly-tests-restart";
        var h = await ServiceFixture.ActionHost.StartAsync(fx, entityId, addressed: true);
        try
        {
            Assert.True(h.Host.IsStarted);
            Assert.IsType<PhotonActionResponse>(await h.CallAsync(Methods.GET, "Status", null, null, 10));

            // graceful stop (SIGTERM): the process ends and nothing answers on its topic
            await h.Host.StopAsync(TimespanEx.FromSeconds(20)).WaitAsync(TimeSpan.FromSeconds(30));
            Assert.False(h.Host.IsStarted, "host still running after StopAsync");
            var late = await h.CallAsync(Methods.GET, "Status", null, null, 2);
            Assert.True(late is null, $"answered after the stop: {late?.GetType().Name} {(late as Welbelio.Glow.SDK.Fiber.FiberErrorMsg)?.Message}");
            await h.Host.DisposeAsync();

            // restart: a new process for the same entity answers again
            await h.ReplaceHostAsync(fx.NewProcessHost(entityId));
            await h.WaitReadyAsync(TimeSpan.FromSeconds(60));
            Assert.True(h.Host.IsStarted);

            // a killed host is started again as well
            h.Host.Kill();
            var until = DateTime.UtcNow.AddSeconds(15);
            while (h.Host.IsStarted && DateTime.UtcNow < until) await Task.Delay(100);
            Assert.False(h.Host.IsStarted, "host still running after Kill");
            await h.Host.DisposeAsync();
            await h.ReplaceHostAsync(fx.NewProcessHost(entityId));
            await h.WaitReadyAsync(TimeSpan.FromSeconds(60));
            var rsp = Assert.IsType<PhotonActionResponse>(await h.CallAsync(Methods.POST, "Hello", "{\"Name\":\"again\"}", null, 10));
            Assert.Equal(HttpStatusCode.OK, rsp.StatusCode);
        }
        finally
        {
            output.WriteLine(h.Log());
            await h.DisposeAsync();
        }
    }
}

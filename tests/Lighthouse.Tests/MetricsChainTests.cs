using Welbelio.Glow.Lighthouse;
using Xunit;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using CommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;
using Ping = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;
using ServicePing = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing;

namespace Lighthouse.Tests;

/// <summary>
/// The metrics a Firefly-hosted service pings (SrvHost's ServicePing, with its modules' actions)
/// reach the space's service log, which the dashboard and the services page read, and the module
/// and endpoint tables of the metrics database (Entries_QSM, Entries_QSMEp) when the metrics
/// manager's slot is written.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class MetricsChainTests(LighthouseFixture fx)
{
    [Fact]
    public async Task ServicePing_WithModuleActions_ReachesServiceLogAndEndpointTables()
    {
        var qs = Registry.QuantumSpaces2.TryGetOrDefault("default", null)!;
        var service = "metricsvc" + Guid.NewGuid().ToString("N")[..6];
        using var fiber = new KFiber("Glow.System", 0L, Registry.FiberProtocol, "FF-" + Guid.NewGuid().ToString("N")[..16].ToUpperInvariant(), "Firefly",
                                     fx.KaleidoscopeConnectionString, null!, null!, null!, null!, QuantumSpaceFence: qs.Id, ServiceName: service);
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));

        // as Firefly and its SrvHost ping: the node, then the service with its modules' actions
        Assert.True((await PingAsync<Ping.Response>(fiber, new Ping.Request())).IsSuccess);
        Assert.True((await PingAsync<ServicePing.Response>(fiber, new ServicePing.Request
        {
            Health = 255,
            MemoryUsed_MB = 42,
            RequestCount = 3,
            ResponseStatusCodes_2xx = 3,
            Modules =
            [
                new() { Name = "Greeting", Actions = [new() { Name = "Status", RequestCount = 3, ResponseStatusCodes_2xx = 3 }] },
            ],
        })).IsSuccess);

        var sample = Assert.Single(qs.ServiceMetricsLog[service].AccumulatedPeriodSamples.ToArray());
        Assert.Equal(42u, sample.Memory_Used_MB);
        Assert.True(qs.ServiceMetricsLog[service].Modules["Greeting"].Endpoints.ContainsKey("Status"));

        // the metrics manager's slot, as its worker writes it
        var entry = typeof(MetricsManager).GetMethod("workerEntry", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!;
        await (ValueTask)entry.Invoke(Registry.MetricsManager, [CancellationToken.None])!;

        await using var db = Registry.DB_Metrics.GetDB();
        var lower = service.ToLowerInvariant();
        var endpoint = db.MetricMetadata.Single(m => m.QuantumSpaceId == qs.Id && m.EntityId == null && m.ServiceName == lower && m.ModuleName == "greeting" && m.EndpointName == "status");
        var module = db.MetricMetadata.Single(m => m.QuantumSpaceId == qs.Id && m.EntityId == null && m.ServiceName == lower && m.ModuleName == "greeting" && m.EndpointName == null);
        Assert.Equal(3ul, db.Entries_QSMEp.Single(e => e.MetadataId == endpoint.Id).RequestCount);
        Assert.Equal(3ul, db.Entries_QSM.Single(e => e.MetadataId == module.Id).RequestCount);
    }

    [Fact]
    public async Task SnapshotPass_ReactorDefaultSpace_DeployedActiveServiceCountedOnce()
    {
        // The Reactor's space Default: its deployed service is both active (pinged under its own
        // name) and listed by the space (key in lower case); the pass must roll it up once.
        var qs = Registry.QuantumSpaces2.TryGetOrDefault("default", null)!;
        var service = "MetricSvc" + Guid.NewGuid().ToString("N")[..6];
        using var fiber = new KFiber("Glow.System", 0L, Registry.FiberProtocol, "FF-" + Guid.NewGuid().ToString("N")[..16].ToUpperInvariant(), "Firefly",
                                     fx.KaleidoscopeConnectionString, null!, null!, null!, null!, QuantumSpaceFence: qs.Id, ServiceName: service);
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
        Assert.True((await PingAsync<Ping.Response>(fiber, new Ping.Request())).IsSuccess);
        lock (qs.Services)
            qs.Services[service.ToLowerInvariant()] = new QuantumSpaceInfo.ServiceInfo { QuantumSpace = qs, Name = service };

        var pass = typeof(Program).GetMethod("qSpaceMetricsSnapshotHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!;
        var wasReactor = Registry.IsRunningInReactor;
        Registry.IsRunningInReactor = true;
        try
        {
            var log = qs.ServiceMetricsLog;
            bool OwnRecordOnTop() => log.TryGetOrDefault(service)?.MetricsLog.FrontOrDefault().EntityTypes.HasFlag(Welbelio.Glow.SDK.EntityTypes.Endpoint) == true;
            for (int i = 0; i < 20 && !OwnRecordOnTop(); i++)
            {
                Assert.True((await PingAsync<ServicePing.Response>(fiber, new ServicePing.Request { Health = 255, RequestCount = 1, ResponseStatusCodes_2xx = 1 })).IsSuccess);
                pass.Invoke(null, null);
                await Task.Delay(100);
            }
            // the record the pass leaves on top is the service's own, with its pinged samples
            Assert.True(OwnRecordOnTop());
        }
        finally
        {
            Registry.IsRunningInReactor = wasReactor;
            lock (qs.Services)
                qs.Services.Remove(service.ToLowerInvariant());
        }
    }

    static async Task<T> PingAsync<T>(KFiber fiber, Welbelio.Glow.SDK.Fiber.FiberMsg request) where T : Welbelio.Glow.SDK.Fiber.FiberMsg
    {
        var rsp = await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.PingBus.Constants.ExchangeName, fiber.BuildRoutingKey(CommonConstants.LighthousePrimary, true),
                                        request, CancellationToken.None).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        return Assert.IsType<T>(rsp);
    }
}

using System.Net;
using Microsoft.AspNetCore.SignalR.Client;
using Welbelio;
using Welbelio.Glow.Lighthouse;
using Welbelio.SPChannel.Channels;
using Xunit;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using CommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;
using Ping = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;
using ServicePing = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing;
using ResourceMetrics = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetFireflyResourceMetrics;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;
using IPFiltering = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering;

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

    [Fact]
    public async Task FireflyResourceMetrics_ForAServiceWithNoMetricsRecordYet_AnswersZero()
    {
        var qs = Registry.QuantumSpaces2.TryGetOrDefault("default", null)!;
        var service = "resmetricsvc" + Guid.NewGuid().ToString("N")[..6];
        using var fiber = new KFiber("Glow.System", 0L, Registry.FiberProtocol, "FF-" + Guid.NewGuid().ToString("N")[..16].ToUpperInvariant(), "Firefly",
                                     fx.KaleidoscopeConnectionString, null!, null!, null!, null!, QuantumSpaceFence: qs.Id, ServiceName: service);
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));

        // the service has just started: pinged, but no period has made a record of it yet
        Assert.True((await PingAsync<Ping.Response>(fiber, new Ping.Request())).IsSuccess);
        Assert.True((await PingAsync<ServicePing.Response>(fiber, new ServicePing.Request { Health = 255, MemoryUsed_MB = 42 })).IsSuccess);

        var rsp = await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName, fiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken, "Lighthouse"),
                                        new ResourceMetrics.Request { QuantumSpace = qs.Id, ServiceName = service }, CancellationToken.None).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        var metrics = Assert.IsType<ResourceMetrics.Response>(rsp);
        Assert.True(metrics.IsSuccess);
        Assert.Equal(0u, metrics.MaxMemoryMB);
    }

    static async Task<T> PingAsync<T>(KFiber fiber, Welbelio.Glow.SDK.Fiber.FiberMsg request) where T : Welbelio.Glow.SDK.Fiber.FiberMsg
    {
        var rsp = await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.PingBus.Constants.ExchangeName, fiber.BuildRoutingKey(CommonConstants.LighthousePrimary, true),
                                        request, CancellationToken.None).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        return Assert.IsType<T>(rsp);
    }
}

/// <summary>
/// The same chain from calls made through Prism (part of PrismRoutingTests, so it shares that
/// class's Prism, Firefly and the example space of its push hub tests): the SrvHost and Prism each
/// ping what they counted, and Lighthouse's snapshot pass writes the service, endpoint and space
/// records the dashboard pages read. Each call is counted once on each level; calls an IP filter
/// refuses reach the space's blocked count, and a client held on the push hub its client counts.
/// </summary>
public sealed partial class PrismRoutingTests
{
    [Fact]
    public async Task MetricsChain_calls_through_prism_count_once_with_blocked_calls_and_push_clients()
    {
        var space = await PushSpaceAsync();
        var qs = Registry.QuantumSpaces2[space];
        static List<T> Since<T>(IEnumerable<T> log, Func<T, DateTime> time, DateTime t) => log.Where(r => time(r) > t).OrderByDescending(time).ToList();

        // a client held on the push hub (its connecting call reaches the service's push module), then
        // quiet: the service's two newest records hold no calls, so the earlier calls are all in
        await using var hub = PushHub(space);
        await hub.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
        QuantumSpaceInfo.ServiceMetricsInfo? service = null;
        var start = DateTime.UtcNow;
        for (var until = start.AddSeconds(90); DateTime.UtcNow < until; await Task.Delay(500))
        {
            service ??= qs.ServiceMetricsLog.TryGetOrDefault("ExampleService");
            var records = service == null ? [] : Since(service.MetricsLog, r => r.Timestamp, start);
            if (records.Count >= 2 && records[0].RequestCount == 0 && records[1].RequestCount == 0) break;
        }
        Assert.NotNull(service);
        var since = service!.MetricsLog.FrontOrDefault().Timestamp;

        using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{prism.HttpPort}/") };
        http.DefaultRequestHeaders.Add(SpaceHeader, space);
        const int calls = 7;
        for (var i = 0; i < calls; i++)
            Assert.Equal(HttpStatusCode.OK, (await http.GetAsync("ExampleService/Greeting/Find?name=world")).StatusCode);

        // this client (127.0.0.1) refused by an IP filter, then let in again
        await using var admin = await fx.LoginAsAdminAsync();
        await using var channel = await admin.MainChannel.CreateNewChannelAsync<AsyncChannel>(new OpenChannel.Request { Id = qs.Id },
            ErrorCode: new AsyncRef<int>(), ErrorMessage: new AsyncRef<string>()).WaitAsync(TimeSpan.FromSeconds(30));
        var filter = await channel.SendRequestAsync<IPFiltering.AddEdit.Response>(new IPFiltering.AddEdit.Request { Name = "metrics", IsEnabled = true, DenyIPs = "127.0.0.1" }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(filter.IsSuccess, filter.Message);
        await WaitForPrismStatusAsync(http, HttpStatusCode.BadRequest);
        Assert.True((await channel.SendRequestAsync<IPFiltering.Delete.Response>(new IPFiltering.Delete.Request { Id = filter.Id }).AsTask().WaitAsync(TimeSpan.FromSeconds(30))).IsSuccess);
        await WaitForPrismStatusAsync(http, HttpStatusCode.NotFound);

        // every count in, then one more record of the space while the push client is still held
        List<QuantumSpaceInfo.MetricsSample> ServiceRecords() => Since(service.MetricsLog, r => r.Timestamp, since);
        List<QuantumSpaceInfo.MetricsSample> SpaceRecords() => Since(qs.MetricsLog, r => r.Timestamp, since);
        for (var until = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < until; await Task.Delay(500))
            if (ServiceRecords().Sum(r => (long)r.RequestCount) >= calls && SpaceRecords().Any(r => r.BlockedRequestCount > 0) && SpaceRecords().Any(r => r.ConnectedPushHubClients > 0)) break;
        var last = qs.MetricsLog.FrontOrDefault().Timestamp;
        for (var until = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < until && qs.MetricsLog.FrontOrDefault().Timestamp == last; await Task.Delay(500)) { }

        Assert.Equal(calls, ServiceRecords().Sum(r => (long)r.RequestCount));
        Assert.Equal(calls, ServiceRecords().Sum(r => (long)r.ResponseStatusCodes_2xx));
        Assert.Equal(calls, Since(service.Modules["Greeting"].Endpoints["Find"].MetricsLog, r => r.Timestamp, since).Sum(r => (long)r.RequestCount));
        var spaceRecords = SpaceRecords();
        Assert.Equal(calls, spaceRecords.Sum(r => (long)r.ResponseStatusCodes_2xx));
        Assert.Contains(spaceRecords, r => r.BlockedRequestCount > 0);
        Assert.Contains(spaceRecords, r => r.ConnectedPushHubClients > 0 && r.ConnectedClients > 0);
    }
}

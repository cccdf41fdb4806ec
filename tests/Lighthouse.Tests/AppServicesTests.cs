using System.Net;
using System.Text.Json;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using Welbelio.Glow.API.Internal.Lighthouse;
using ListOrphanRayEntries = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using ServiceList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;

namespace Lighthouse.Tests;

/// <summary>
/// The app services as a service uses them through the SDK: tests/AppServicesService (an action per
/// app service, a state machine worker) deployed with the Deployer to a new space, run by Firefly's
/// SrvHost and called through Prism. Part of PrismRoutingTests, so it shares that class's Prism and
/// Firefly.
/// </summary>
public sealed partial class PrismRoutingTests
{
    [Fact]
    public async Task AppStateMachine_worker_advances_a_machine_created_with_the_default_scope()
    {
        var id = await AppsAsync<Guid>("CreateMachine");
        string? state = null;
        for (var until = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < until && state != "Done"; await Task.Delay(500))
            state = await AppsAsync<string>("MachineState?id=" + id);
        Assert.Equal("Done", state);
    }

    [Fact]
    public async Task AppJob_running_longer_than_the_poll_period_completes()
    {
        var id = await AppsAsync<Guid>("StartJob?seconds=20");
        var state = 0;
        for (var until = DateTime.UtcNow.AddSeconds(90); DateTime.UtcNow < until && state != (int)Welbelio.Glow.SDK.AppJobStates.Completed; await Task.Delay(1000))
            state = await AppsAsync<int>("JobState?id=" + id);
        Assert.Equal((int)Welbelio.Glow.SDK.AppJobStates.Completed, state);
    }

    [Fact]
    public async Task AppCache_key_listing_yields_every_key()
        => Assert.Equal(620, await AppsAsync<int>("CacheKeys?count=620"));

    [Fact]
    public async Task AppMutex_is_retaken_after_a_cancelled_waiter()
        => Assert.Equal("retaken", await AppsAsync<string>("MutexRetake?name=m" + Guid.NewGuid().ToString("N")));

    [Fact]
    public async Task DataProtection_round_trips_with_the_space_and_the_service_provider()
    {
        foreach (var space in new[] { "true", "false" })
        {
            var data = await AppsAsync<string>($"Protect?space={space}&text=secret");
            Assert.NotEqual("secret", data);
            Assert.Equal("secret", await AppsAsync<string>($"Unprotect?space={space}&data={Uri.EscapeDataString(data)}"));
        }
    }

    [Fact]
    public async Task Services_list_shows_the_deployment_the_service_runs()
    {
        await AppsAsync<string>("Protect?space=false&text=x");
        var (space, _) = await appsSpace!;
        var qs = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces.Values.Single(q => q.Name == space);
        // the service's host pings Lighthouse with the deployment it runs
        for (var until = DateTime.UtcNow.AddSeconds(30); !Welbelio.Glow.Lighthouse.Registry.EntityManager.GetActiveServices(qs.Id).Contains("AppServicesService"); await Task.Delay(250))
            Assert.True(DateTime.UtcNow < until, "the service sent no ping");

        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(admin, qs.Id);
        var list = await channel.SendRequestAsync<ServiceList.Response>(new ServiceList.Request { Services = ["AppServicesService"] }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        var service = Assert.Single(list.Services!);
        Assert.NotNull(qs.DeploymentId);
        Assert.Equal(qs.DeploymentId, service.DeploymentId);
        Assert.NotEqual(0UL, service.DeploymentVersion);
    }

    [Fact]
    public async Task Service_console_lines_are_listed_as_its_console_logs()
    {
        // what Blaze's console logs of the service ask for, "Include non-orphans" unticked: SrvHost's banner, printed at its start
        await AppsAsync<string>("Protect?space=false&text=x");
        var (space, _) = await appsSpace!;
        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(admin, Welbelio.Glow.Lighthouse.Registry.QuantumSpaces2.TryGetOrDefault(space, null)!.Id);
        ListOrphanRayEntries.Response rsp = null!;
        for (var until = DateTime.UtcNow.AddSeconds(120); DateTime.UtcNow < until; await Task.Delay(500))
        {
            rsp = await channel.SendRequestAsync<ListOrphanRayEntries.Response>(new ListOrphanRayEntries.Request { ServiceName = "AppServicesService", MaxLogCount = 1000 }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            if (rsp.Entries?.Any(e => e.Message?.Contains("Welbelio Glow Firefly SrvHost") == true) == true) break;
        }
        Assert.True(rsp.IsSuccess, rsp.Message);
        Assert.Contains(rsp.Entries!, e => e.Message?.Contains("Welbelio Glow Firefly SrvHost") == true && e.Flags.HasFlag(LogEntryFlags.IsConsoleLog | LogEntryFlags.IsOrphan));
    }

    static Task<(string space, HttpClient http)>? appsSpace;

    /// <summary>Calls an action of the service's module Apps and reads its JSON result.</summary>
    async Task<T> AppsAsync<T>(string action)
    {
        Task<(string, HttpClient)> setup;
        lock (typeof(PrismRoutingTests))
            setup = appsSpace ??= newAppsSpaceAsync();
        var (_, http) = await setup;
        var rsp = await http.GetAsync("AppServicesService/Apps/" + action);
        var body = await rsp.Content.ReadAsStringAsync();
        Assert.True(rsp.StatusCode == HttpStatusCode.OK, $"{action}: {rsp.StatusCode} {body}");
        // a string comes back as plain text (null as an empty body), other results as JSON
        return typeof(T) == typeof(string) ? (T)(object)body : JsonSerializer.Deserialize<T>(body)!;
    }

    async Task<(string, HttpClient)> newAppsSpaceAsync()
    {
        await prism.EnsureStartedAsync(fx);
        var space = "apps" + Guid.NewGuid().ToString("N")[..8];
        var admin = await fx.LoginAsAdminAsync();
        var created = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<qSpaceManagement.Create.Response>(
            new qSpaceManagement.Create.Request { qSpaceName = space, GlobalRateLimit = 90000 }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.IsSuccess, created.Message);
        admin.Dispose();

        var project = Path.GetFullPath(Path.Combine(SourceDir(), "..", "AppServicesService", "AppServicesService.pgproject"));
        var (code, output) = await RunAsync("dotnet", [Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Deployer.dll"), space,
            $"{LighthouseFixture.AdminUsername}:{LighthouseFixture.AdminPassword}", project, "127.0.0.1"], TimeSpan.FromMinutes(4));
        Assert.True(code == 0 && output.Contains("Deployment completed successfully"), $"Deployer failed ({code}):\n{output}");

        var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{prism.HttpPort}/"), Timeout = TimeSpan.FromSeconds(30) };
        http.DefaultRequestHeaders.Add(SpaceHeader, space);
        using var probe = new HttpClient { BaseAddress = http.BaseAddress, Timeout = TimeSpan.FromSeconds(3) };
        probe.DefaultRequestHeaders.Add(SpaceHeader, space);
        for (var until = DateTime.UtcNow.AddSeconds(90); DateTime.UtcNow < until; await Task.Delay(500))
            try { if ((await probe.GetAsync("AppServicesService/Apps/Protect?space=false&text=x")).StatusCode == HttpStatusCode.OK) break; }
            catch (TaskCanceledException) { }
        return (space, http);
    }
}

using Microsoft.Extensions.DependencyInjection;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;

namespace AppServicesService;

public enum Flow { Start, Done, Wait }

/// <summary>Moves a machine from Start to Done; a Wait step runs until the service stops.</summary>
public sealed class FlowWorker : IAppStateMachineWorker<Flow>
{
    public async Task Run(IAppStateMachineExecutionContext<Flow> context, Flow state, Flow fromState, CancellationToken cancellationToken)
    {
        if (state == Flow.Start)
            await context.CompleteAsync(Flow.Done, cancellationToken);
        else if (state == Flow.Wait)
            await Task.Delay(Timeout.Infinite, cancellationToken);
    }
}

public sealed class SlowJob { public int Seconds { get; set; } }

/// <summary>Reports a status, then runs a few seconds.</summary>
public sealed class SlowJobWorker : IAppJobWorker<SlowJob>
{
    public async Task Run(IAppJobExecutionContext context, SlowJob job, CancellationToken cancellationToken)
    {
        context.Status = "working";
        context.Progress = 50;
        await Task.Delay(TimeSpan.FromSeconds(job.Seconds), cancellationToken);
    }
}

[ServiceName("AppServicesService")]
public sealed class Service : FireflyService
{
    protected override void ConfigureServices(IServiceCollection services)
    {
        services.AddAppStateMachineWorker<FlowWorker, Flow>();
        services.AddAppJobWorker<SlowJobWorker, SlowJob>();
    }
}

/// <summary>Module "Apps": one action per app service, each called as a service calls it.</summary>
public sealed class AppsModule : FireflyModule
{
    [Action(Methods.GET)]
    public async Task<Guid> CreateMachine()
        => (await AppStateMachineService.CreateAsync(Flow.Start, CancellationToken.None)).StateMachineId;

    [Action(Methods.GET)]
    public async Task<Guid> CreateWaitingMachine()
        => (await AppStateMachineService.CreateAsync(Flow.Wait, CancellationToken.None)).StateMachineId;

    [Action(Methods.GET)]
    public async Task<string?> MachineState(Guid id)
        => (await AppStateMachineService.ManageStateMachine<Flow>(id).GetStateMachineInfoAsync(CancellationToken.None)).CurrentState?.ToString();

    /// <summary>Writes count keys to a new cache and lists them back.</summary>
    [Action(Methods.GET)]
    public async Task<int> CacheKeys(int count)
    {
        var cache = "keys-" + Guid.NewGuid().ToString("N");
        await Task.WhenAll(Enumerable.Range(0, count).Select(i => AppCacheService.AddOrUpdate(cache, "k" + i, i).ApplyAsync()));
        var keys = new HashSet<string>();
        await foreach (var key in AppCacheService.ListKeysAsync(cache, CancellationToken.None))
            keys.Add(key);
        return keys.Count;
    }

    /// <summary>Holds a mutex while a second taker's wait is cancelled, then takes it again.</summary>
    [Action(Methods.GET)]
    public async Task<string> MutexRetake(string name)
    {
        var first = await AppMutexService.LockAsync(name, CancellationToken.None);
        using (var cts = new CancellationTokenSource(TimeSpan.FromMilliseconds(300)))
        {
            try { await AppMutexService.LockAsync(name, cts.Token); return "second taker got the lock"; }
            catch (OperationCanceledException) { }
        }
        await first.DisposeAsync();
        if (first.IsValid) return "valid after dispose";
        using var retake = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        var again = await AppMutexService.LockAsync(name, retake.Token);
        var held = again.IsValid;
        if (name.StartsWith("hold", StringComparison.Ordinal))
            await Task.Delay(TimeSpan.FromSeconds(2));
        await again.DisposeAsync();
        return held ? "retaken" : "retaken but not valid";
    }

    /// <summary>Protects with the space's or the service's provider.</summary>
    [Action(Methods.GET)]
    public string Protect(string text, bool space)
        => Convert.ToBase64String((space ? ((FireflyService)Service).QuantumSpaceDataProtectionProvider : ((FireflyService)Service).ServiceDataProtectionProvider)
            .CreateProtector("tests").Protect(System.Text.Encoding.UTF8.GetBytes(text)));

    [Action(Methods.GET)]
    public string Unprotect(string data, bool space)
        => System.Text.Encoding.UTF8.GetString((space ? ((FireflyService)Service).QuantumSpaceDataProtectionProvider : ((FireflyService)Service).ServiceDataProtectionProvider)
            .CreateProtector("tests").Unprotect(Convert.FromBase64String(data)));

    [Action(Methods.GET)]
    public async Task<Guid> StartJob(int seconds)
        => (await AppJobService.EnqueueAsync(new SlowJob { Seconds = seconds }, CancellationToken.None)).JobId;

    [Action(Methods.GET)]
    public async Task<int> JobState(Guid id)
        => (int)(await AppJobService.ManageJob<SlowJob>(id).GetJobInfoAsync(CancellationToken.None)).State;
}

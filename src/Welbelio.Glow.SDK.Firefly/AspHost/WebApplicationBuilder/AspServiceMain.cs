/*
 * Pauses the host at two points so an outside builder can step in. When services are configured,
 * it publishes the collection and waits for a go signal before running the base step. It does the
 * same when the web application is configured. Each Started result must be answered by its
 * matching Completed signal, or the host stays blocked.
 */
using System.Diagnostics.Tracing;

using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly.AspHost.WebApplicationBuilder;



public class AspServiceMain : AspFireflyService
{
    /// <summary>
    /// Continuations run asynchronously, so awaiters never resume inline on the host thread that
    /// sets the result.
    /// </summary>
    internal TaskCompletionSource<IServiceCollection> OnConfigureServicesStarted = new TaskCompletionSource<IServiceCollection>(TaskCreationOptions.RunContinuationsAsynchronously);
    internal TaskCompletionSource OnConfigureServicesCompleted = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
    internal TaskCompletionSource<GlowWebApplication> OnConfigureApplicationStarted = new TaskCompletionSource<GlowWebApplication>(TaskCreationOptions.RunContinuationsAsynchronously);
    internal TaskCompletionSource OnConfigureApplicationCompleted = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
    protected override async Task ConfigureServicesAsync(IServiceCollection services)
    {
        this.OnConfigureServicesStarted.TrySetResult(services);
        await this.OnConfigureServicesCompleted.Task;
        await base.ConfigureServicesAsync(services);
    }

    protected override void ConfigureWebApplication(GlowWebApplication app)
    {
        this.OnConfigureApplicationStarted.TrySetResult(app);
        // Blocks the host thread synchronously until the run callback set in BuildAsync completes
        // this signal.
        this.OnConfigureApplicationCompleted.Task.Wait();
        base.ConfigureWebApplication(app);
    }


}

using Microsoft.AspNetCore.Builder;

namespace Welbelio.Glow.SDK.Firefly.AspHost;

/// <summary>
/// The application GlowWebApplicationBuilder.Build returns. Application is the host's ASP.NET Core
/// pipeline, or null when no host runs it; Run hands control back to the host.
/// </summary>
public sealed class GlowWebApplication
{
    public IApplicationBuilder? Application { get; }

    /// <summary>
    /// Set by the builder: lets the host continue and completes when the host's Main ends.
    /// </summary>
    internal Func<Task>? RunCB;

    public GlowWebApplication(IApplicationBuilder? Application)
    {
        this.Application = Application;
    }

    public Task RunAsync()
    {
        return RunCB?.Invoke() ?? Task.CompletedTask;
    }

    public void Run()
    {
        RunAsync().GetAwaiter().GetResult();
    }
}

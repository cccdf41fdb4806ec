using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// Hosted-service entry point (written for this project; Program.Main calls Startup.Configure): starting
/// does nothing here, since Program.StartAsync sets the node up, and host shutdown is passed on to
/// Program.StopAsync.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Startup : IHostedService
{
    public static void Configure(IServiceCollection services)
    {
        services.AddHostedService<Startup>();
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        return Program.StopAsync();
    }
}

/*
 * Registers a hosted service that does nothing when the host starts. When the host stops, it runs
 * the program's own shutdown with a success exit code, so stopping the host also stops the
 * program.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using System.Threading;

namespace Welbelio.Glow.Kaleidoscope;

public sealed class Startup : IHostedService
{
    readonly private ILogger logger;
    readonly IHostApplicationLifetime appLifetime;

    public Startup(ILogger<Startup> logger,
                   IHostApplicationLifetime appLifetime)
    {
        this.logger = logger;
        this.appLifetime = appLifetime;
    }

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
        return Program.StopAsync(ExitCodes.Success);
    }
}

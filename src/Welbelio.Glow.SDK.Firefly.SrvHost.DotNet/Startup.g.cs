using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Firefly;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public sealed class Startup : IHostedService
{
    private readonly ILogger logger;
    private readonly IHostApplicationLifetime appLifetime;

    public Startup(ILogger<Startup> logger, IHostApplicationLifetime appLifetime)
    {
        this.logger = logger;
        this.appLifetime = appLifetime;
    }

    public static void Configure(IServiceCollection services)
    {
        services.AddHostedService<Startup>();
    }

    #region IHostedService Implementation

    public Task StartAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        return Program.ShutDown(false);
    }

    #endregion
}

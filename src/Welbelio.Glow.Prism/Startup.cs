/*
 * Registers Startup as a hosted service for the generic host; starting does nothing, while
 * stopping hands shutdown to Program.StopAsync.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Prism
{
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

        public Task StartAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returning Program's task lets the host await that shutdown work before it finishes
        /// stopping.
        /// </summary>
        public Task StopAsync(CancellationToken cancellationToken)
        {
            return Program.StopAsync();
        }
    }
}

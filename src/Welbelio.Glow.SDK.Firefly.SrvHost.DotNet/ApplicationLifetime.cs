/*
 * Implements the host lifetime interfaces with three cancellation sources exposed as tokens; the
 * internal sources let host code signal started, stopping and stopped. StopApplication does
 * nothing, and WaitForStartAsync and StopAsync complete at once, so the host neither waits before
 * starting nor blocks on stop through this type.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    internal sealed class ApplicationLifetime : IHostApplicationLifetime, IHostLifetime, Microsoft.Extensions.Hosting.IApplicationLifetime, Microsoft.AspNetCore.Hosting.IApplicationLifetime
    {
        internal CancellationTokenSource _ApplicationStarted = new CancellationTokenSource();
        internal CancellationTokenSource _ApplicationStopped = new CancellationTokenSource();
        internal CancellationTokenSource _ApplicationStopping = new CancellationTokenSource();

        public CancellationToken ApplicationStarted => _ApplicationStarted.Token;
        public CancellationToken ApplicationStopped => _ApplicationStopped.Token;
        public CancellationToken ApplicationStopping => _ApplicationStopping.Token;

        public void StopApplication() { }

        Task IHostLifetime.WaitForStartAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        Task IHostLifetime.StopAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }
    }
}

#nullable enable
using System.Threading;
using System.Threading.RateLimiting;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl
{
    /// <summary>
    /// Derived workers own their polling loop; only these three operations are exposed.
    /// </summary>
    internal abstract class AppJobQueueWorker
    {
        public abstract Task StartAsync();
        public abstract Task StopAsync();
        /// <summary>
        /// Synchronous: shortens the current wait so the queue is checked immediately.
        /// </summary>
        public abstract void RequestPollInterrupt();

        /// <summary>
        /// AcquireAsync waits until a permit is granted; a limiter without a queue refuses at once,
        /// so it is asked again every 100 ms. The state machine bucket worker uses it too.
        /// </summary>
        internal static async Task<RateLimitLease> AcquireGrantedLeaseAsync(RateLimiter rateLimiter, CancellationToken cancellationToken)
        {
            var lease = await rateLimiter.AcquireAsync(1, cancellationToken);
            while (!lease.IsAcquired)
            {
                lease.Dispose();
                await Task.Delay(100, cancellationToken);
                lease = await rateLimiter.AcquireAsync(1, cancellationToken);
            }
            return lease;
        }
    }
}

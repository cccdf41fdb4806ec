#nullable enable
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
    }
}

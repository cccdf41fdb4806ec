/*
 * Abstract consumer of one queue, tied to a Fiber. Derived classes implement binding, unbinding,
 * freezing and thawing. Stream accept and reject are forwarded to the Fiber, with TimeSpan
 * timeouts converted to TimespanEx. Disposal sets a flag and then runs the derived __DisposeAsync.
 */
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.Glow.Fiber
{
    /// <summary>
    /// <para><b>This class is not intended for explicit use.</b></para>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class QueueConsumer : SDK.Fiber.IQueueConsumer, IAsyncDisposable
    {
        public readonly Fiber Fiber;

        // =========================
        // Constructor
        // =========================

        protected QueueConsumer(Fiber Fiber)
        {
            // A null Fiber throws here, so the forwarding members can use Fiber without null
            // checks.
            this.Fiber = Fiber ?? throw new ArgumentNullException(nameof(Fiber));
        }

        // =========================
        // IQueueConsumer
        // =========================

        public abstract Task<bool> BindQueue(string Exchange, string[] RoutingKeys);

        public abstract Task<bool> UnbindQueue(string Exchange, string[] RoutingKeys);

        public abstract Task Freeze();
        public abstract Task Thaw();

        public object RejectStream(object Response) => Fiber.RejectStream(Response);
        public object AcceptStream(object Response, StreamingDirection Direction, object Context, Func<object, System.IO.Stream, System.Threading.CancellationToken, Task> NewStreamHandler, TimeSpan? Timeout = null, long? Length = null)
            => Fiber.AcceptStream(Response, Direction, Context, NewStreamHandler, TimespanEx.FromTimeSpan(Timeout), Length);

        // =========================
        // Dispose
        // =========================

        protected bool _IsDisposed = false;

        public bool IsDisposed => _IsDisposed;

        public ValueTask DisposeAsync()
        {
            if ( _IsDisposed )
                return ValueTask.CompletedTask;

            // The flag is set before cleanup starts, so a second call made while __DisposeAsync is
            // still running returns a completed task at once instead of waiting for it.
            _IsDisposed = true;
            return __DisposeAsync();
        }
        protected abstract ValueTask __DisposeAsync();
    }
}

/*
 * Collects handlers that asked for a rebuild and, on a periodic worker every 30 seconds, calls
 * RebuildFrozen on each of them outside the lock. RequestRebuild only adds to the shared set under
 * its lock. The worker moves that set into a list, clears the set and then processes the list, so
 * requests that arrive during a pass wait for the next one.
 */
using System.ComponentModel;
using System.Threading;

namespace Welbelio.Common.Types.Collections.ThreadSafeCollections;

[EditorBrowsable(EditorBrowsableState.Never)]
static internal class FrozenRebuildWorker
{
    static WeakHashSet<IFrozenRebuildHandler> queue = new();
    static List<IFrozenRebuildHandler> work_queue = new(128);
    static readonly PeriodicWorker periodicWorker = new PeriodicWorker(workerEntry, TimespanEx.Seconds_30);

    [EditorBrowsable(EditorBrowsableState.Never)]
    static public void RequestRebuild(IFrozenRebuildHandler handler)
    {
        lock (queue)
        {
            queue.Add(handler);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    static private async ValueTask workerEntry(CancellationToken cancellationToken)
    {
        lock (queue)
        {
            if (queue.Count == 0) return;
            queue.CopyTo(work_queue);
            queue.Clear();
        }

        foreach (var h in work_queue)
        {
            try
            {
                h.RebuildFrozen();
            }
            catch { }

            // Yields between handlers so that one pass does not hold the thread for the whole
            // list.
            await Task.Yield();
        }

        work_queue.Clear();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IFrozenRebuildHandler
    {
        void RebuildFrozen();
    }
}

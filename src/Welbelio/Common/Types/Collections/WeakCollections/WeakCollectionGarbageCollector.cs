/*
 * Keeps weak registrations of collections and runs a background loop, started by the static
 * constructor, that calls Cleanup on each registered collection still alive every three seconds.
 * Each pass first drops registrations whose target is gone. It then copies the rest into Pending
 * under the lock and runs the cleanups without holding it, so RegisterCollection and
 * UnRegisterCollection are not blocked during cleanup.
 */
using System.ComponentModel;

namespace Welbelio.Common.Types.Collections.WeakCollections;

[EditorBrowsable(EditorBrowsableState.Never)]
static internal class WeakCollectionGarbageCollector
{
    private static HashSet<WeakReferenceEx<IWeakCleanupCollector>> RegisteredCollections = new();
    private static List<WeakReferenceEx<IWeakCleanupCollector>> Pending = new(1000);

    static WeakCollectionGarbageCollector()
    {
        Task.Run(CollectorEntryPoint);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void RegisterCollection(IWeakCleanupCollector col)
    {
        lock (RegisteredCollections)
        {
            RegisteredCollections.Add(new WeakReferenceEx<IWeakCleanupCollector>(col));
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void UnRegisterCollection(IWeakCleanupCollector col)
    {
        lock (RegisteredCollections)
        {
            var col_weak = new WeakReferenceEx<IWeakCleanupCollector>(col);
            // The lookup uses a fresh weak wrapper around the same collection, so removal depends
            // on the HashSet's equality check matching the stored entry.
            if (RegisteredCollections.TryGetValue(col_weak, out var o))
            {
                RegisteredCollections.Remove(col_weak);
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    static async private Task CollectorEntryPoint()
    {
        List<WeakReferenceEx<IWeakCleanupCollector>> obsoleted = new();

        while (true)
        {
            try
            {
                // schedule for obsoleted dedection
                lock (RegisteredCollections) // clean-up called async, have to lock main collection in case of async RegisterCollection()
                {
                    try
                    {
                        // Dead entries are gathered into a separate list first because removing
                        // from the HashSet while enumerating it would throw.
                        obsoleted.AddFromSource(RegisteredCollections.Where(v => !v.IsAlive));
                        foreach (var c in obsoleted) RegisteredCollections.Remove(c);
                    }
                    finally
                    {
                        // Cleared in finally so that a failed pass leaves no stale entries for the
                        // next loop.
                        obsoleted.Clear();
                    }
                }

                lock (RegisteredCollections) // clean-up called async, have to lock main collection in case of async RegisterCollection()
                    Pending.AddFromSource(RegisteredCollections); // copy

                // perform clean-up
                if (Pending.Count > 0)
                {
                    int count = 0;
                    foreach (var c in Pending)
                    {
                        try
                        {
                            // A target may have been collected after the copy was taken, so a null
                            // Target is skipped.
                            c?.Target?.Cleanup();
                        }
                        catch (Exception e)
                        {
                            DebugEx.Assert(e, "Cleanup failed for weak collection");
                        }

                        count++;
                        // Pauses 20 ms after every 101 cleanups: count reaches 101 on the 101st
                        // item, the loop sleeps, and the count restarts at zero.
                        if (count > 100)
                        {
                            count = 0;
                            Thread.Sleep(20);
                        }
                    }

                    Pending.Clear(); // done. keep Capacity
                }
            }
            catch (Exception e)
            {
                DebugEx.Assert(e);
            }

            await Task.Delay(3000);
        }
    }
}

/*
 * A non-reentrant spin lock over a single int, used either as a manual GetLock/ReleaseLock pair or
 * through DoOperation, which runs a delegate under the lock and releases it in finally.
 */
using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public struct InterlockedOperation
{
    int locked;

    public void GetLock()
    {
        while (true)
        {
            // CompareExchange returns the prior value, so anything but 1 means it was 0 and is now
            // held by this thread.
            if (Interlocked.CompareExchange(ref locked, 1, 0) != 1) { break; }
            InterlockedOperation.Yield();
        }
    }

    public void ReleaseLock()
    {
        Interlocked.Exchange(ref locked, 0);
    }

    public void DoOperation(Action operation)
    {
        while (true)
        {
            if (Interlocked.CompareExchange(ref locked, 1, 0) != 1) { break; }
            InterlockedOperation.Yield();
        }
        
        try
        {
            operation();
        }
        finally
        {
            Interlocked.Exchange(ref locked, 0);
        }
    }

    public static void Yield()
    {
        Thread.Yield();
    }
}

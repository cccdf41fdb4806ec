/*
 * Non-reentrant async mutex: `locked` goes from 0 to 1 by compare-exchange, and callers that lose
 * after a yield and a short spin wait in a FIFO queue. A release hands the lock straight to a
 * pending pulseContinuation or to the next waiter without clearing `locked`, so it drops to 0 only
 * when no one is waiting. The queue and that zero write change only under the monitor on this
 * instance.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// Super fast async lock (zero allocations per lock under low contention!)
/// </summary>
[HideApiDocumentation]
sealed class AsyncLocker
{
    private System.Collections.Generic.Queue<TaskCompletionSource> _waiting;
    private int locked;
    /// <summary>
    /// Set by a signaling PulseAsync while its caller holds the lock; ReleaseLock completes it
    /// ahead of any queued waiter, which returns the lock to that caller.
    /// </summary>
    internal TaskCompletionSource pulseContinuation;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool IsLocked()
    {
        return locked != 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryGetLock()
    {
        return Interlocked.CompareExchange(ref locked, 1, 0) == 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask GetLockAsync()
    {
        return GetLockAsync(CancellationToken.None);
    }

    /// <summary>
    /// Waits synchronously until the lock is held.
    /// </summary>
    public void ObtainLock(CancellationToken cancellationToken) => GetLockAsync(cancellationToken).AsTask().Wait(cancellationToken);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask GetLockAsync(CancellationToken cancellationToken)
    {
        if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
            return default;

        Thread.Yield();
        if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
            return default;

        Thread.SpinWait(2);
        if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
            return default;

        TaskCompletionSource tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        lock (this)
        {
            // Re-check under the monitor: ReleaseLock clears `locked` only inside this monitor and
            // only with an empty queue, so a waiter enqueued here is sure to be seen by the next
            // release.
            if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
                return default;

            if (_waiting == null)
            {
                _waiting = new System.Collections.Generic.Queue<TaskCompletionSource>();
            }

            _waiting.Enqueue(tcs);
        }

        // A cancelled waiter leaves the queue, so a later release passes the lock to the next one.
        if (cancellationToken.CanBeCanceled)
        {
            cancellationToken.Register(_tcs => cancelWaiter((TaskCompletionSource)_tcs), tcs);
        }

        // A release may already have dequeued and completed tcs, and then the caller already owns
        // the lock. If the token was already cancelled, Register ran cancelWaiter inline and the
        // returned task is cancelled.
        if (!tcs.Task.IsCompletedSuccessfully)
            return new ValueTask(tcs.Task);

        return default;
    }

    /// <summary>
    /// Cancels a waiter still in the queue; one a release has already dequeued holds the lock.
    /// </summary>
    private void cancelWaiter(TaskCompletionSource tcs)
    {
        lock (this)
        {
            if (_waiting == null || !_waiting.Contains(tcs))
                return;
            // Queue cannot remove a single item, so it is rebuilt without tcs and the other
            // waiters keep their order.
            _waiting = new System.Collections.Generic.Queue<TaskCompletionSource>(System.Linq.Enumerable.Where(_waiting, t => t != tcs));
        }
        tcs.TrySetCanceled();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ReleaseLock()
    {
        TaskCompletionSource tcs = null;
        lock (this)
        {
            if (pulseContinuation != null)
            {
                tcs = Interlocked.Exchange(ref pulseContinuation, null);
            }
            else if (!(_waiting?.TryDequeue(out tcs) ?? false))
            {
                locked = 0;
                return;
            }
        }

        // Completed outside the monitor; the woken waiter now owns the lock, and `locked` is still
        // 1.
        tcs?.TrySetResult();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int Awaiting()
    {
        lock (this)
        {
            return _waiting?.Count ?? 0;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int AwaitingUnsafe()
    {
        // Reads without the monitor, so the count can be stale.
        return _waiting?.Count ?? 0;
    }

}

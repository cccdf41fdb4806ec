/*
 * Lets tasks wait for a signal in FIFO order: each waiter enqueues its own completion source, and
 * a pulse completes one, several or all of them. A pulse with nobody queued is not stored. The
 * AsyncLocker overloads tie signaling to that lock: WaitAsync releases it after enqueuing, and
 * PulseAsync keeps it held while the woken waiter runs, then gets it back through
 * pulseContinuation on the waiter's next ReleaseLock.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

sealed class AsyncSignaling
{
    readonly System.Collections.Generic.Queue<TaskCompletionSource> _waiting = new System.Collections.Generic.Queue<TaskCompletionSource>();

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Task WaitAsync()
    {
        var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (_waiting)
        {
            _waiting.Enqueue(tcs);
        }
        return tcs.Task;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask WaitAsync(AsyncLocker lockedLocker)
    {
        var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (_waiting)
        {
            _waiting.Enqueue(tcs);
        }
        // Enqueue before releasing, so that a Pulse from the next lock holder cannot land in
        // between and be missed.
        lockedLocker.ReleaseLock();
        return new ValueTask(tcs.Task);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Pulse()
    {
        lock (_waiting)
            if (_waiting.Count > 0)
                _waiting.Dequeue()?.TrySetResult();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask PulseAsync(AsyncLocker lockedLocker)
    {
        TaskCompletionSource tcs = null;
        lock (_waiting)
            if (_waiting.Count > 0)
            {
                tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                // Set before waking the waiter, so the waiter's ReleaseLock finds it and returns
                // the lock to this caller rather than to the lock's queue.
                lockedLocker.pulseContinuation = tcs;
                _waiting.Dequeue()?.TrySetResult();
            }

        if (tcs != null)
            return new ValueTask(tcs.Task);

        return default;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void PulseAll(int count)
    {
        lock (_waiting)
            if (_waiting.Count > 0)
            {
                // For example, a count of 5 with 2 queued wakes both; a count of 0 or less wakes
                // none.
                var amount = System.Math.Min(count, _waiting.Count);
                for (int i = 0; i < amount; i++)
                    _waiting.Dequeue()?.TrySetResult();
            }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void PulseAll()
    {
        lock (_waiting)
            if (_waiting.Count > 0)
            {
                foreach (var tcs in _waiting)
                    tcs?.TrySetResult();
                _waiting.Clear();
            }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int Awaiting()
    {
        lock (_waiting)
        {
            return _waiting.Count;
        }
    }
}

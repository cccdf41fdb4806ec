/*
 * Single-slot variant of the queued signaling type: a new WaitAsync replaces whatever source was
 * in the slot, so Pulse completes only the latest waiter and then clears the slot. A pulse with no
 * waiter is not remembered. The AsyncLocker overloads work as in the queued version: they release
 * after recording the waiter and hand the lock back through pulseContinuation.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

[HideApiDocumentation]
sealed class AsyncSignalingSlim
{
    TaskCompletionSource? _waiting;


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Task WaitAsync()
    {
        var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (this)
            _waiting = tcs;
        return tcs.Task;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask WaitAsync(AsyncLocker lockedLocker)
    {
        var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (this)
            _waiting = tcs;
        // The slot is filled before the lock is released, so a pulse from the next holder reaches
        // this waiter.
        lockedLocker.ReleaseLock();
        return new ValueTask(tcs.Task);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Pulse()
    {
        lock (this)
            if (_waiting != null)
            {
                _waiting.TrySetResult();
                _waiting = null;
            }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask PulseAsync(AsyncLocker lockedLocker)
    {
        TaskCompletionSource tcs = null;
        lock (this)
            if (_waiting != null)
            {
                tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                lockedLocker.pulseContinuation = tcs;
                _waiting.TrySetResult();
                _waiting = null;
            }

        if (tcs != null)
            return new ValueTask(tcs.Task);

        return default;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Awaiting()
    {
        lock (this)
        {
            return _waiting != null;
        }
    }

}

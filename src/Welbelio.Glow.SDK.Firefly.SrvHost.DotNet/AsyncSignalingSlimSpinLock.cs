/*
 * Single-waiter signal guarded by a spin lock instead of a monitor. WaitAsync throws if a waiter
 * already exists, and Pulse detaches the current waiter under the spin lock, then completes it
 * after leaving the lock. A pulse with no waiter does nothing and is not kept.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

[HideApiDocumentation]
sealed class AsyncSignalingSlimSpinLock
{
    NonRecursiveSpinLock spinlock;
    TaskCompletionSource? _waiting;


    public void Pulse()
    {
        spinlock.Enter();

        TaskCompletionSource tcs;
        try
        {
            tcs = _waiting;
            _waiting = null;
        }
        finally
        {
            spinlock.Exit();
        }

        tcs?.TrySetResult();
    }

    public ValueTask WaitAsync()
    {
        TaskCompletionSource tcs;
        spinlock.Enter();
        try
        {
            if (_waiting != null)
                throw new InvalidOperationException("Only one waiter is allowed to exist at a time!");
            tcs = _waiting = new(TaskCreationOptions.RunContinuationsAsynchronously);
        }
        finally
        {
            spinlock.Exit();
        }

        return new ValueTask(tcs.Task);
    }
}

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public struct NonRecursiveSpinLock
{
    int locked;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Enter()
    {
        // try once
        if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { return; }
        Thread.Yield();
        if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { return; }
        Thread.Yield();
        Thread.SpinWait(2);
        if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { return; }
        Thread.Yield();
        Thread.SpinWait(4);
        var loopCount = 0;
        while (true)
        {
            if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { break; }
            ++loopCount;
            Thread.Yield();
            Thread.SpinWait(1 + (loopCount & ~(~0 << 4)));  // 4 bits, no greater than 15
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryEnter()
    {
        // if someone else gets the lock in the meantime, fails,
        // else the lock is ours
        return (Interlocked.CompareExchange(ref locked, 1, 0) == 0);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Exit()
    {
        // Release store; valid only when called by the thread that owns the lock.
        Volatile.Write(ref locked, 0);
    }
}

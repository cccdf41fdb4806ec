/*
 * A reentrant spin mutex: once locked flips from 0 to 1 the owning thread's id and a nesting count
 * of 1 are recorded, repeated Enter calls on that thread only raise the count, and Exit frees the
 * lock when the count reaches 0.
 */
using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public struct SpinLockEx
{
    volatile int locked;
    volatile int WriteCounter;
    volatile int WriteThread;

    private int GetCurrentThreadID()
    {
        return Thread.CurrentThread.GetHashCode();
    }

    private bool _TryAcquireWriterLock(int ThreadID)
    {
        var loopCount = 0U;
        var LOCK_FLAG = 1;
        while (true)
        {
            //spin while there are either waiting or active writers
            var bitfieldCopy = locked;
            var origBitField = 0;
            var newBitField = LOCK_FLAG;
            if (Interlocked.CompareExchange(ref locked, newBitField, origBitField) == origBitField)
            {
                DebugEx.Assert(WriteThread == 0, $"Got WriteLock with a nonZero ThreadID writer (WriteThread={WriteThread})");
                WriteThread = ThreadID;
                WriteCounter = 1;
                return true;
            }

            ++loopCount;
            Thread.Yield();
            Thread.Yield();
            Thread.Yield();

            // The low 7 bits are 0 on every 128th failed try (loopCount 128, 256, ...), when the
            // thread sleeps 1 ms instead of only yielding.
            if ((loopCount & ~(~0U << 7)) == 0)   // 7 bits, comparison never true on first iteration
                Thread.Sleep(1);
        }
    }

    public void Enter()
    {
        var ThreadID = GetCurrentThreadID();
        if (ThreadID == WriteThread)
        {
            WriteCounter++;
            return;  // Already have writelock
        }
        _TryAcquireWriterLock(ThreadID);
    }

    /// <summary>
    /// Exit does not check the caller, so it must be called only by the thread that entered, once
    /// per Enter.
    /// </summary>
    public void Exit()
    {
        WriteCounter--;
        if (WriteCounter == 0)
        {
            WriteCounter = 0;
            WriteThread = 0;
            Interlocked.Exchange(ref locked, 0);
        }
    }
}

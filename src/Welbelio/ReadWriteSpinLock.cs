/*
 * A spin-based reader-writer lock in which bitfield counts readers in its low 24 bits and sets bit
 * 30 while a writer holds it. Readers add one only when no writer bit is present, while a writer
 * swaps 0 for the writer bit, so it waits until there are neither readers nor a writer. The
 * writing thread may re-enter the write lock, counted by WriteCounter, and its own read acquires
 * and releases are skipped.
 */
using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public struct ReadWriteSpinLock
{
    volatile int bitfield;
    volatile int WriteCounter;
    volatile int WriteThread;
    volatile int LastReaderThread;

    private int GetCurrentThreadID()
    {
        return Thread.CurrentThread.GetHashCode() + 100;
    }

    private bool _TryAcquireReaderLock(int ThreadID)
    {
        var loopCount = 0;
        while (true)
        {
            //spin while there is a Writer
            var origBitField = bitfield & 0x00FFFFFF;  // strip writer bits
            var newBitField = origBitField + 1;  // add reader

            if (Interlocked.CompareExchange(ref bitfield, newBitField, origBitField) == origBitField) { return true; }
            ++loopCount;
            Thread.Yield();
            Thread.Yield();
            Thread.Yield();
            // loopCount & 15 keeps the wait between 1 and 16 iterations; loopCount 17 gives
            // SpinWait(2).
            Thread.SpinWait(1 + (loopCount & ~(~0 << 4)));  // 4 bits, no greater than 15
        }
    }

    private bool _TryAcquireWriterLock(int ThreadID)
    {
        var loopCount = 0;
        var WRITER_FLAG = (1 << 30);        // Second bit set mean a writer is present or waiting
        while (true)
        {
            //spin while there are either waiting or active writers
            var bitfieldCopy = bitfield;
            var origBitField = 0;
            var newBitField = WRITER_FLAG;
            if (Interlocked.CompareExchange(ref bitfield, newBitField, origBitField) == origBitField)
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
            Thread.SpinWait(1 + (loopCount & ~(~0 << 4)));  // 4 bits, no greater than 15
        }
    }

    public void AcquireReaderLock()
    {
        var ThreadID = GetCurrentThreadID();
        if (ThreadID == WriteThread)
            return;  // Already have writelock, and we are trying to get a readlock, SO just ignore
        _TryAcquireReaderLock(ThreadID);
        LastReaderThread = ThreadID;
    }

    public void ReleaseReaderLock()
    {
        var ThreadID = GetCurrentThreadID();
        if (ThreadID == WriteThread)
            return;  // Already have writelock
        Interlocked.Decrement(ref bitfield);
        if (LastReaderThread == ThreadID)
            LastReaderThread = 0;
    }

    public void AcquireWriterLock()
    {
        var ThreadID = GetCurrentThreadID();
        if (ThreadID == WriteThread)
        {
            WriteCounter++;
            return;  // Already have writelock
        }
        // Only the most recent reader is remembered, so this check catches that thread alone; its
        // own read count would keep the writer CAS from ever seeing 0.
        if (LastReaderThread == ThreadID)
            throw new Exception("Cannot get writelock while holding a readlock");
        _TryAcquireWriterLock(ThreadID);
    }

    public void ReleaseWriterLock()
    {
        var ThreadID = GetCurrentThreadID();
        DebugEx.Assert(ThreadID == WriteThread, "Spinlock release failed");
        WriteCounter--;
        // Only the outermost release frees the lock: two nested acquires leave WriteCounter at 2,
        // and the second release takes it to 0. WriteThread is cleared before bitfield returns to
        // 0 so the next writer finds it 0.
        if (WriteCounter == 0)
        {
            WriteCounter = 0;
            WriteThread = 0;
            Interlocked.Exchange(ref bitfield, 0);
        }
    }
}

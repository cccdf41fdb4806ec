using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public struct NonRecursiveReadWriteSpinLock
{
    volatile int bitfield;

    private bool _TryAcquireReaderLock()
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
            // loopCount & 15 plus 1 keeps the spin between 1 and 16 iterations, e.g. loop 17 gives
            // 1 + 1 = 2.
            Thread.SpinWait(1 + (loopCount & ~(~0 << 4)));  // 4 bits, no greater than 15
        }
    }

    private bool _TryAcquireWriterLock()
    {
        var loopCount = 0;
        var WRITER_FLAG = (1 << 30);        // Second bit set mean a writer is present or waiting
        while (true)
        {
            //spin while there are either waiting or active writers
            var bitfieldCopy = bitfield;
            var origBitField = 0;
            var newBitField = WRITER_FLAG;
            // A writer only succeeds when the whole word is 0, i.e. no readers and no writer.
            if (Interlocked.CompareExchange(ref bitfield, newBitField, origBitField) == origBitField) { return true; }

            ++loopCount;
            Thread.Yield();
            Thread.Yield();
            Thread.Yield();
            Thread.SpinWait(1 + (loopCount & ~(~0 << 4)));  // 4 bits, no greater than 15
        }
    }

    public void AcquireReaderLock()
    {
        _TryAcquireReaderLock();
    }

    public void ReleaseReaderLock()
    {
        Interlocked.Decrement(ref bitfield);
    }

    public void AcquireWriterLock()
    {
        _TryAcquireWriterLock();
    }

    public void ReleaseWriterLock()
    {
        // Clearing to 0 is valid only because a writer is admitted solely with zero readers
        // present.
        Interlocked.Exchange(ref bitfield, 0);
    }
}

/*
 * Read-only stream whose bytes come from a System.IO.Pipelines pipe that other code fills through
 * its writer. Length is fixed at construction, while Position counts the bytes handed to callers.
 * Each read takes whatever the pipe currently holds, up to the caller's buffer, and leaves the
 * rest buffered for the next read. Disposing completes the pipe writer, so readers drain any
 * remaining data and then get zero.
 */
#define DEBUGEX_ENABLED
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Pipelines;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.SPChannel;

[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class OnewayStubStream : Stream
{
    private readonly long _Length;
    private long _Position;

    public override bool CanSeek => false;
    public override bool CanRead => true;
    public override bool CanWrite => false;

    public override void Flush() { }
    public override long Seek(long offset, SeekOrigin origin) => 0;
    public override void SetLength(long value) { }

    public bool IsDisposed { get; private set; }

    public override long Length => this._Length;
    public override long Position { get => this._Position; set { } }

    internal int LastFragmentID = -1;
    internal readonly Dictionary<int, byte[]> fragments = new Dictionary<int, byte[]>();
    internal AsyncLocker Locker = new AsyncLocker();

    internal long DataWritten = 0;

    /// <summary>
    /// The writer pauses once 128 KiB are buffered and resumes when the buffer falls to 100 KiB.
    /// </summary>
    internal Pipe pipe = new Pipe(new PipeOptions(pauseWriterThreshold: 131072, resumeWriterThreshold: 102400));

    internal OnewayStubStream(long _Length)
    {
        this._Length = _Length;
    }

    /// <summary>
    /// Blocks the calling thread until the asynchronous read finishes.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count) => this.ReadAsync(new System.Memory<byte>(buffer, offset, count)).Result;
    public override async System.Threading.Tasks.ValueTask<int> ReadAsync(System.Memory<byte> buffer, CancellationToken cancellationToken = default)
    {
        PipeReader reader = pipe.Reader;
        ReadResult rdr = await reader.ReadAsync(cancellationToken);
        System.Buffers.ReadOnlySequence<byte> seq = rdr.Buffer;
        // Example: with 10 bytes buffered and a 4-byte buffer, 4 bytes are copied and the other 6
        // wait for the next read. An empty completed pipe yields 0, signalling end of stream.
        int rcount = (int)System.Math.Min(seq.Length, buffer.Length);

        if (seq.IsSingleSegment)
        {
            seq.First.Slice(0, rcount).CopyTo(buffer);
        }
        else
        {

            // Copies segment by segment until the caller's buffer is full; the total copied equals
            // rcount.
            foreach (var mem in seq)
            {
                int ct = System.Math.Min(mem.Length, buffer.Length);
                mem.Slice(0, ct).CopyTo(buffer);
                buffer = buffer.Slice(ct);
                if (buffer.Length == 0)
                    break;
            }

        }

        this._Position += rcount;
        // Marks only the copied bytes as consumed, so the pipe keeps the rest.
        reader.AdvanceTo(seq.GetPosition(rcount));

        return rcount;
    }

    public override void Write(byte[] buffer, int offset, int count) => throw new System.InvalidOperationException();

    /// <summary>
    /// Synchronous dispose blocks until the writer has been completed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        DisposeAsync().AsTask().Wait();
    }

    public override async System.Threading.Tasks.ValueTask DisposeAsync()
    {
        lock (this)
        {
            if (this.IsDisposed)
                return;
            this.IsDisposed = true;
        }
        
        try
        {
            await this.pipe.Writer.CompleteAsync();
        }
        catch { }
    }
}

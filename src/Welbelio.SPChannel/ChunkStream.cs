/*
 * Write-only stream that gathers bytes into fixed-size chunks taken from the shared array pool, so
 * a large payload can be handed out as a list of read-only memories instead of one contiguous
 * array. Writes fill a reusable MemoryStream. When it holds ChunkSize bytes and more data arrives,
 * newChunk copies it into pooled storage and records a view of the copy. GetFirstChunk or
 * GetChunks then appends the pending partial chunk as a last view over that MemoryStream's own
 * buffer. Reset gives the pooled arrays back, after which views obtained earlier must no longer be
 * read.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Welbelio.SPChannel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ChunkStream : Stream
{
    public readonly int ChunkSize;
    public readonly long MaxLength;
    private static readonly ArrayPool<byte> pool = ArrayPool<byte>.Shared;

    public override bool CanSeek => false;
    public override bool CanRead => false;
    public override bool CanWrite => true;

    public override void Flush() { }
    /// <summary>
    /// Seeking and setting Position or length are silently ignored; the stream only appends.
    /// </summary>
    public override long Seek(long offset, SeekOrigin origin) => 0;
    public override void SetLength(long value) { }

    public bool IsDisposed { get; private set; }

    private long _Position = 0;

    public override long Position { get => this._Position; set { } }
    public override long Length => this._Position;

    /// <summary>
    /// Bytes held in the current chunk, from 0 to ChunkSize. It stays at ChunkSize after an exact
    /// fill until the next write calls newChunk.
    /// </summary>
    private int _ChunkPos = 0;

    private readonly MemoryStream currentChunk = new MemoryStream(256);
    /// <summary>
    /// Each entry is a pooled backing array and the offset up to which it has been handed out as
    /// views. A null entry marks the finish chunk and is skipped by Reset.
    /// </summary>
    private readonly List<(byte[] chunkData, int chunkPos)> _Chunks = new List<(byte[] chunkData, int chunkPos)>(4);
    /// <summary>
    /// Views in write order. After finishing, the last one points into currentChunk's buffer rather
    /// than pooled storage.
    /// </summary>
    private readonly List<ReadOnlyMemory<byte>> _Memories = new List<ReadOnlyMemory<byte>>(4);

    internal ChunkStream(int ChunkSize, long MaxLength)
    {
        this.ChunkSize = ChunkSize;
        this.MaxLength = MaxLength;
    }

    /// <summary>
    /// Reading always throws; CanRead is false, and the data is consumed through GetChunks instead.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count) => throw new System.InvalidOperationException();

    public override void WriteByte(byte value)
    {
        if (this._ChunkPos == this.ChunkSize)
            this.newChunk();
        this.currentChunk.WriteByte(value);
        this._ChunkPos++;
        this._Position++;
        if (this._Position > this.MaxLength)
        {
            throw new System.Exception("Max length for stream exceeded");
        }
    }
    public override void Write(byte[] buffer, int offset, int count) => this.Write(new ReadOnlySpan<byte>(buffer, offset, count));
    public override void Write(System.ReadOnlySpan<byte> buffer)
    {
        // Strictly less, so a write that exactly fills the chunk takes the loop below, which
        // leaves _ChunkPos at ChunkSize without copying yet.
        if (buffer.Length < this.ChunkSize - this._ChunkPos)
        {
            this.currentChunk.Write(buffer);
            this._ChunkPos += buffer.Length;
            this._Position += buffer.Length;

            // The bytes are already written and counted when this throws, so the stream should be
            // Reset before reuse.
            if (this._Position > this.MaxLength)
            {
                throw new System.Exception("Max length for stream exceeded");
            }
            return;
        }
        // Example with ChunkSize 4 on an empty stream, writing 6 bytes: 4 bytes fill the chunk,
        // the next pass sees a full chunk and calls newChunk to store them, then 2 bytes remain
        // pending.
        while (buffer.Length > 0)
        {
            if (this._ChunkPos == this.ChunkSize)
                this.newChunk();
            int c = System.Math.Min(buffer.Length, this.ChunkSize - this._ChunkPos);
            this.currentChunk.Write(buffer.Slice(0, c));
            buffer = buffer.Slice(c);
            this._ChunkPos += c;
            this._Position += c;
            if (this._Position > this.MaxLength)
            {
                DebugEx.Assert($"Max length for stream exceeded ({this._Position}/{this.MaxLength})");
                throw new System.Exception($"Max length for stream exceeded ({this._Position}/{this.MaxLength})");
            }
        }
    }

    private void newChunk()
    {

        byte[]? rentedChunk = null;
        int offset = 0;
        ReadOnlyMemory<byte> mem;

        int lidx = this._Chunks.Count;
        (byte[]? bf, int offs) last = (lidx == 0) ? default : this._Chunks[lidx - 1];
        byte[]? lbf = last.bf;
        // ArrayPool may rent a larger array than asked. With ChunkSize 100 and a 256-byte array,
        // the first chunk leaves offset 100, the second reuses 100..200 because 156 > 100, and the
        // third rents anew because only 56 are left.
        if (lbf is not null && lbf.Length - last.offs > this.ChunkSize)
        {
            // re-use last chunk for another memory
            mem = new ReadOnlyMemory<byte>(lbf, last.offs, this.ChunkSize);
            offset = last.offs;
            this._Chunks[lidx - 1] = (lbf, last.offs + ChunkSize);
        }
        else
        {
            rentedChunk = pool.Rent(this.ChunkSize);
            mem = new ReadOnlyMemory<byte>(rentedChunk, 0, this.ChunkSize);
            this._Chunks.Add((rentedChunk, this.ChunkSize));
            offset = 0;
        }
        // Copies the full chunk from the MemoryStream's internal buffer into whichever array
        // supplies the new view.
        System.Buffer.BlockCopy(this.currentChunk.GetBuffer(), 0, (rentedChunk ?? lbf)!, offset, this.ChunkSize);
        this.currentChunk.Position = 0;
        this._ChunkPos = 0;

        this._Memories.Add((mem));
    }

    private bool isfinised;

    private void addFinishChunk()
    {
        if (!this.isfinised)
        {
            int size = (int)this.currentChunk.Position;
            // Null marker so a later newChunk finds no last array to reuse and rents a fresh one.
            this._Chunks.Add((null!, 0));
            // Views currentChunk's buffer directly; the view is only valid until that buffer is
            // overwritten by further writes or Reset.
            this._Memories.Add(new ReadOnlyMemory<byte>(this.currentChunk.GetBuffer(), 0, size));
            this.isfinised = true;
        }
    }

    /// <summary>
    /// Adds one to the stored view count whenever the current chunk holds bytes.
    /// </summary>
    public int ChunkCount => this._ChunkPos != 0 ? this._Memories.Count + 1 : this._Memories.Count;

    public ReadOnlyMemory<byte> GetFirstChunk()
    {
        // _ChunkPos is zero only when nothing has been written since construction or Reset,
        // because newChunk runs only right before more bytes go in.
        if (this._ChunkPos <= 0)
            return ReadOnlyMemory<byte>.Empty;
        this.addFinishChunk();
        return this._Memories[0];
    }

    public IList<ReadOnlyMemory<byte>> GetChunks()
    {
        this.addFinishChunk();
        return this._Memories;
    }

    public void Reset()
    {
        int count = _Chunks.Count;
        if (count > 0)
        {
            Span<(byte[] chunkData, int chunkPos)> chunks = CollectionsMarshal.AsSpan(this._Chunks);
            // Reuse replaces the last entry instead of adding one, so each pooled array sits in
            // exactly one entry and is returned once.
            for (int i = 0; i < count; i++)
            {
                byte[]? cloc = chunks[i].chunkData;
                if (cloc is null)
                    continue;
                try
                {
                    pool.Return(cloc, false);
                }
                catch { }
                chunks[i] = (default!, default);
            }
            this._Chunks.Clear();
            this._Memories.Clear();
        }
        this._ChunkPos = 0;
        this._Position = 0;
        this.currentChunk.Position = 0;
        this.isfinised = false;
    }

    public override System.Threading.Tasks.ValueTask DisposeAsync()
    {
        base.Dispose();
        return default;
    }
    /// <summary>
    /// The lock lets only the first dispose call proceed to clean up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        lock (this)
        {
            if (this.IsDisposed)
                return;
            this.IsDisposed = true;
        }
        GC.SuppressFinalize(this);
        this.Reset();
        this.currentChunk.Dispose();
    }
    /// <summary>
    /// Runs the same cleanup if disposal never happened, swallowing any exception raised while
    /// finalizing.
    /// </summary>
    ~ChunkStream()
    {
        try
        {
            if (!this.IsDisposed)
            { base.Dispose(); }
        }
        catch
        {
            // ignore, finalizing
        }
    }
}

using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio
{
    /// <summary>
    /// Passes every call through to the wrapped stream and runs callbacks around its disposal:
    /// streamDisposingCallBack before the wrapped stream is disposed, streamDisposeCallBack after.
    /// Each runs once.
    /// </summary>
    public class CallBackOnDisposeStreamWrapper<T> : Stream where T : Stream
    {
        public T InnerStream { get; }
        private Action<T>? streamDisposingCallBack;
        private Action<T>? streamDisposeCallBack;
        private int disposed;

        public CallBackOnDisposeStreamWrapper(T stream, Action<T>? streamDisposingCallBack = null, Action<T>? streamDisposeCallBack = null)
        {
            InnerStream = stream ?? throw new ArgumentNullException(nameof(stream));
            this.streamDisposingCallBack = streamDisposingCallBack;
            this.streamDisposeCallBack = streamDisposeCallBack;
        }

        public override bool CanRead => InnerStream.CanRead;
        public override bool CanSeek => InnerStream.CanSeek;
        public override bool CanWrite => InnerStream.CanWrite;
        public override long Length => InnerStream.Length;
        public override long Position { get => InnerStream.Position; set => InnerStream.Position = value; }
        public override void Flush() => InnerStream.Flush();
        public override Task FlushAsync(CancellationToken cancellationToken) => InnerStream.FlushAsync(cancellationToken);
        public override int Read(byte[] buffer, int offset, int count) => InnerStream.Read(buffer, offset, count);
        public override int Read(Span<byte> buffer) => InnerStream.Read(buffer);
        public override ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default) => InnerStream.ReadAsync(buffer, cancellationToken);
        public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => InnerStream.ReadAsync(buffer, offset, count, cancellationToken);
        public override long Seek(long offset, SeekOrigin origin) => InnerStream.Seek(offset, origin);
        public override void SetLength(long value) => InnerStream.SetLength(value);
        public override void Write(byte[] buffer, int offset, int count) => InnerStream.Write(buffer, offset, count);
        public override void Write(ReadOnlySpan<byte> buffer) => InnerStream.Write(buffer);
        public override ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default) => InnerStream.WriteAsync(buffer, cancellationToken);
        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => InnerStream.WriteAsync(buffer, offset, count, cancellationToken);

        protected override void Dispose(bool disposing)
        {
            if (disposing && Interlocked.Exchange(ref disposed, 1) == 0)
            {
                Interlocked.Exchange(ref streamDisposingCallBack, null)?.Invoke(InnerStream);
                InnerStream.Dispose();
                Interlocked.Exchange(ref streamDisposeCallBack, null)?.Invoke(InnerStream);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Passes reads and writes through to the wrapped stream until MaxWriteLength bytes have been
    /// written or MaxReadLength bytes read; going past either limit throws IOException. The
    /// wrapped stream is left open.
    /// </summary>
    public class LimitedStream : Stream
    {
        private readonly Stream inner;
        public long MaxWriteLength { get; }
        public long MaxReadLength { get; }
        public long BytesWritten { get; private set; }
        public long BytesRead { get; private set; }

        public LimitedStream(Stream inner, long MaxWriteLength, long MaxReadLength = long.MaxValue)
        {
            this.inner = inner ?? throw new ArgumentNullException(nameof(inner));
            this.MaxWriteLength = MaxWriteLength;
            this.MaxReadLength = MaxReadLength;
        }

        public override bool CanRead => inner.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => inner.CanWrite;
        public override long Length => inner.Length;
        public override long Position { get => inner.Position; set => throw new NotSupportedException(); }
        public override void Flush() => inner.Flush();
        public override Task FlushAsync(CancellationToken cancellationToken) => inner.FlushAsync(cancellationToken);
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();

        private int allowedRead(int count)
        {
            if (BytesRead >= MaxReadLength && count > 0)
                throw new IOException("Read limit of " + MaxReadLength + " bytes exceeded");
            return (int)Math.Min(count, MaxReadLength - BytesRead);
        }

        private void addWritten(int count)
        {
            if (BytesWritten + count > MaxWriteLength)
                throw new IOException("Write limit of " + MaxWriteLength + " bytes exceeded");
            BytesWritten += count;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            var n = inner.Read(buffer, offset, allowedRead(count));
            BytesRead += n;
            return n;
        }

        public override async ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
        {
            var n = await inner.ReadAsync(buffer.Slice(0, allowedRead(buffer.Length)), cancellationToken).ConfigureAwait(false);
            BytesRead += n;
            return n;
        }

        public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            => ReadAsync(buffer.AsMemory(offset, count), cancellationToken).AsTask();

        public override void Write(byte[] buffer, int offset, int count)
        {
            addWritten(count);
            inner.Write(buffer, offset, count);
        }

        public override ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
        {
            addWritten(buffer.Length);
            return inner.WriteAsync(buffer, cancellationToken);
        }

        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            => WriteAsync(buffer.AsMemory(offset, count), cancellationToken).AsTask();
    }

    /// <summary>
    /// One two-way stream made of two one-way streams: reads come from ReaderStream, writes go to
    /// WriterStream. Unless LeaveOpen, disposing it disposes both.
    /// </summary>
    public class FullDuplexStream : Stream
    {
        public Stream ReaderStream { get; }
        public Stream WriterStream { get; }
        private readonly bool leaveOpen;

        public FullDuplexStream(Stream ReaderStream, Stream WriterStream, bool LeaveOpen)
        {
            this.ReaderStream = ReaderStream ?? throw new ArgumentNullException(nameof(ReaderStream));
            this.WriterStream = WriterStream ?? throw new ArgumentNullException(nameof(WriterStream));
            this.leaveOpen = LeaveOpen;
        }

        public override bool CanRead => ReaderStream.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => WriterStream.CanWrite;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() => WriterStream.Flush();
        public override Task FlushAsync(CancellationToken cancellationToken) => WriterStream.FlushAsync(cancellationToken);
        public override int Read(byte[] buffer, int offset, int count) => ReaderStream.Read(buffer, offset, count);
        public override ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default) => ReaderStream.ReadAsync(buffer, cancellationToken);
        public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => ReaderStream.ReadAsync(buffer, offset, count, cancellationToken);
        public override void Write(byte[] buffer, int offset, int count) => WriterStream.Write(buffer, offset, count);
        public override ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default) => WriterStream.WriteAsync(buffer, cancellationToken);
        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => WriterStream.WriteAsync(buffer, offset, count, cancellationToken);
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing && !leaveOpen)
            {
                ReaderStream.Dispose();
                WriterStream.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

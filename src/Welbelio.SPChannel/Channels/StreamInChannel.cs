/*
 * Exposes data arriving on an ordered inbound channel as a read-only, non-seekable Stream.
 * OnMessage appends each received byte array or pooled segment to a Pipe held by the nested
 * StubStream, and readers drain that pipe through ReadAsync. A StreamDisposed message completes
 * the pipe writer, so reads return 0 once buffered data runs out. It also starts a task that
 * disposes the channel after the reader disposes the stream. Disposing the stream completes both
 * pipe ends and disposes the channel; disposing the channel first disposes the stream unless the
 * StreamDisposed message has already arrived.
 */
using System;
using System.Buffers;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Messages.StreamChannel;
using System.IO.Pipelines;
using System.IO;
using System.Runtime.CompilerServices;

namespace Welbelio.SPChannel.Channels
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class StreamInChannel : ReliableOrdererInChannelBase, IStreamChannel
    {
        public StreamingDirection StreamingDirection => StreamingDirection.In;
        /// <summary>
        /// Returns true, and OnMessage in turn returns every received ArraySegment's array to
        /// ArrayPool&lt;byte&gt;.Shared once its bytes are in the pipe or the message is dropped.
        /// </summary>
        internal override bool supportsRentSharedPayloadBuffer => true;

        private readonly StubStream _Stream;
        public Stream Stream => _Stream;

        /// <summary>
        /// Cancelled and disposed in _OnDisposed; the token is copied in the constructor so
        /// StreamDisposeRequestedToken stays readable after the source is disposed.
        /// </summary>
        public readonly CancellationTokenSource StreamDisposeRequested = new CancellationTokenSource();
        public CancellationToken StreamDisposeRequestedToken { get; }

        /// <summary>
        /// Initialize Stream Channel
        /// </summary>
        public StreamInChannel() : base()
        {
            _Stream = new StubStream(this);
            StreamDisposeRequestedToken = StreamDisposeRequested.Token;
        }
        internal override void setParams(IConnection connection, Channel parent, uint channelID)
        {
            base.setParams(connection, parent, channelID);
        }


        /// <summary>
        /// The length is descriptive only: it is what StubStream.Length reports and is never
        /// checked against the bytes received.
        /// </summary>
        public bool HasStreamLength() => _Stream?._Length.HasValue ?? false;
        public long? GetStreamLength() => _Stream?._Length;
        public void SetStreamLength(long? length)
        {
            if(_Stream is StubStream stream)
                stream._Length = length;
        }

        /// <summary>
        /// Running total of payload bytes passed to the pipe, compared with ExpectedLength when
        /// StreamDisposed arrives.
        /// </summary>
        long bytesReceived = 0;
        /// <summary>
        /// Once set, _OnDisposed leaves the stream alone so the reader can still drain what the
        /// pipe holds; the stream's own disposal then disposes the channel.
        /// </summary>
        bool _streamCompletedEventReceived = false;

        protected override async ValueTask<bool> OnMessage(object Message)
        {
            // After disposal incoming data is dropped but reported handled; a pooled segment's
            // array must still go back to the pool or it is lost.
            if (IsDisposed || _Stream.IsDisposed)
            {
                if(Message is ArraySegment<byte> seg)
                    ArrayPool<byte>.Shared.Return(seg.Array, false);
                return true;
            }

            if (Message is StreamDisposed dispose)
            {
                _streamCompletedEventReceived = true;

                var expectedLength = dispose.ExpectedLength;
                // A mismatch only raises a debug assertion; the stream is closed either way.
                if (bytesReceived != expectedLength)
                    DebugEx.Assert($"stream closed with mismatched Length expectation (expected:{expectedLength},got:{bytesReceived})");

                var writer = _Stream?.pipe?.Writer;
                if (writer is not null)
                {
                    try
                    {
                        // Completing the writer lets ReadAsync drain the remaining bytes and then
                        // return 0; errors from an already completed pipe are ignored.
                        await writer.CompleteAsync();
                    }
                    catch { }
                }

                // Not awaited, so OnMessage returns at once; the channel is disposed only after
                // StubStream.DisposeAsync sets StreamingCompleted, that is, after the reader
                // closes the stream.
                Task.Run(async () =>
                {
                    await _Stream.StreamingCompleted.Task.ConfigureAwait(false);
                    await DisposeAsync();
                }).IgnoreWarning();

                return true;
            }

            // Plain arrays are not pool-rented, so nothing is returned here.
            if (Message is byte[] byteArray)
            {
                bytesReceived += byteArray.Length;
                
                var writer = _Stream?.pipe?.Writer;
                if (writer is not null)
                    await writer.WriteAsync(byteArray);

                return true;
            }
            else if (Message is ArraySegment<byte> seg)
            {
                // The pipe copies the bytes into its own buffers, so the rented array can go back
                // to the pool in finally even when the write throws.
                try
                {
                    bytesReceived += seg.Count;

                    var writer = _Stream?.pipe?.Writer;
                    if (writer is not null)
                        await writer.WriteAsync(new ReadOnlyMemory<byte>(seg.Array, seg.Offset, seg.Count));
                }
                finally
                {
                    if (seg.Array != null)
                        ArrayPool<byte>.Shared.Return(seg.Array, false);
                }

                return true;
            }

            // Anything that is not stream data or the close marker goes to the base channel.
            return await base.OnMessage(Message);
        }

        protected override async ValueTask _OnDisposed(string Message)
        {
            await base._OnDisposed(Message).ConfigureAwait(false);

            try
            {
                StreamDisposeRequested.Cancel();
                StreamDisposeRequested.Dispose();
            }
            catch { }

            // Without the close marker, disposing the stream completes the pipe so a pending
            // ReadAsync ends instead of waiting for data that will not come.
            if (!_streamCompletedEventReceived)
            {
                try
                {
                    await _Stream.DisposeAsync().ConfigureAwait(false);
                }
                catch { }
            }
        }


        /// <summary>
        /// Read-only Stream over the pipe; Position and _BytesRead both count bytes handed to the
        /// caller, and setting Position has no effect.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        sealed class StubStream : Stream, IHasIsDisposed
        {
            public readonly StreamInChannel Owner;

            private long _Position = 0;
            /// <summary>
            /// Set through SetLength or the owner's SetStreamLength; null makes Length throw.
            /// </summary>
            internal long? _Length = null;
            internal long _BytesRead = 0;

            public override bool CanSeek => false;
            public override bool CanRead => true;
            public override bool CanWrite => false;
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new InvalidOperationException("Cannot seek");
            public override void SetLength(long value) => _Length = value;

            public bool IsDisposed { get; private set; }

            public override long Position
            {
                get { return _Position; }
                set { }
            }

            public override long Length => _Length ?? throw new InvalidOperationException("StreamChannel.SubStream has no explicit length");

            /// <summary>
            /// Reading buffer stream
            /// </summary>
            internal Pipe pipe = new Pipe(new PipeOptions(pauseWriterThreshold: 128 * 1024, resumeWriterThreshold: 64 * 1024, useSynchronizationContext: false));

            /// <summary>
            /// Set only in DisposeAsync; asynchronous continuations keep the owner's waiting task
            /// from running inline inside DisposeAsync.
            /// </summary>
            public readonly TaskCompletionSource<bool> StreamingCompleted = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

            public StubStream(StreamInChannel Owner)
            {
                this.Owner = Owner;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Blocks the calling thread until ReadAsync finishes.
                return ReadAsync(new Memory<byte>(buffer, offset, count)).Result;
            }

            /// <summary>
            /// Copies at most buffer.Length of whatever is buffered and consumes exactly that much,
            /// leaving the rest for the next call. Example: 10 bytes buffered and a 4-byte buffer
            /// gives 4 now and 6 on the next read.
            /// </summary>
            public override async ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
            {
                var reader = pipe.Reader;

                ReadResult result = await reader.ReadAsync(cancellationToken);
                // An empty result only comes back once the writer has completed with nothing left,
                // so 0 is returned as end of stream.
                if (result.Buffer.Length == 0)
                {
                    reader.AdvanceTo(result.Buffer.Start);
                    return 0;
                }

                var sequence = result.Buffer;
                int toCopy = (int)Math.Min(sequence.Length, buffer.Length);

                if (sequence.IsSingleSegment)
                {
                    var part = sequence.First.Slice(0, toCopy);
                    part.CopyTo(buffer);
                }
                else
                {
                    // Copies segment by segment, shrinking the destination each time; with
                    // segments of 3 and 5 bytes and a 6-byte buffer it copies 3, then 3 of the 5,
                    // matching toCopy.
                    foreach (var segment in sequence)
                    {
                        var left = Math.Min(segment.Length, buffer.Length);
                        var part = segment.Slice(0, left);
                        part.CopyTo(buffer);

                        buffer = buffer.Slice(left);
                        if (buffer.Length == 0)
                            break;
                    }
                }

                _Position += toCopy;
                _BytesRead += toCopy;

                // Consumed and examined are the same position, so unread bytes stay in the pipe
                // and the next ReadAsync returns without waiting for new data.
                reader.AdvanceTo(sequence.GetPosition(toCopy));

                return toCopy;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // Writing is unsupported; the exception from WriteAsync surfaces here wrapped by
                // Wait.
                WriteAsync(buffer, offset, count).Wait();
            }

            public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                throw new InvalidOperationException("Cannot write to StreamInChannel.SubStream, it is a read-only stream");
            }

            protected override void Dispose(bool disposing)
            {
                // Blocks until the asynchronous disposal below finishes.
                DisposeAsync().AsTask().Wait();
            }

            async public override ValueTask DisposeAsync()
            {
                // The lock lets only the first caller proceed, so the pipe and the owner are not
                // torn down twice.
                lock (this)
                {
                    if (IsDisposed)
                        return;

                    IsDisposed = true;
                }

                GC.SuppressFinalize(this);

                try
                {
                    // OnMessage checks IsDisposed before writing, so later messages are dropped
                    // rather than written to the completed pipe; failures while completing are
                    // ignored.
                    await pipe.Writer.CompleteAsync();
                }
                catch { }
                try
                {
                    await pipe.Reader.CompleteAsync();
                }
                catch { }
                try
                {
                    // Releases the task started by OnMessage on StreamDisposed.
                    StreamingCompleted.TrySetResult(true);
                }
                catch { }

                try
                {
                    // The owner's disposal is awaited through TimeoutAfter with
                    // TimespanEx.Seconds_15, and any exception, timeout included, is swallowed.
                    await Owner.DisposeAsync().TimeoutAfter(TimespanEx.Seconds_15);
                }
                catch { }
            }
        }
    }
}

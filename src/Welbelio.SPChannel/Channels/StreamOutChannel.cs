/*
 * Turns bytes written to a write-only Stream into ordered channel messages. WriteAsync splits each
 * write into fragments no longer than MaxPacketSize and copies each into a pool-rented array sent
 * as an ArraySegment. The ack callback returns that array to the pool and adds the fragment's
 * length to the acknowledged count. Disposing the stream sends StreamDisposed with the total
 * written, waits for StreamingCompleted (set when acks catch up or the channel is disposed), then
 * disposes the channel. Channel disposal completes StreamingCompleted, cancels the token that
 * aborts writes in progress, and disposes the stream.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Messages.StreamChannel;
using System.IO;
using System.Buffers;
using System.IO.Pipelines;
using System.Runtime.CompilerServices;

namespace Welbelio.SPChannel.Channels
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class StreamOutChannel : ReliableOrdererOutChannelBase, IStreamChannel
    {
        public StreamingDirection StreamingDirection => StreamingDirection.Out;
        /// <summary>
        /// True here, and each fragment's rented array goes back to the pool either in
        /// onSendMessageAcked or when sending fails.
        /// </summary>
        internal override bool supportsRentSharedPayloadBuffer => true;

        private readonly StubStream _Stream;
        public Stream Stream => _Stream;

        /// <summary>
        /// Completed once the stream is disposed and every written byte is acknowledged, or when
        /// the channel is disposed.
        /// </summary>
        public readonly TaskCompletionSource<bool> StreamingCompleted = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        public readonly CancellationTokenSource StreamDisposeRequested = new CancellationTokenSource();
        /// <summary>
        /// Copied from the source in the constructor so writers can still hold the token after
        /// _OnDisposed disposes the source.
        /// </summary>
        public CancellationToken StreamDisposeRequestedToken { get; }


        /// <summary>
        /// Initialize Stream Channel
        /// </summary>
        public StreamOutChannel() : base()
        {
            _Stream = new StubStream(this);
            // Acks drive both pool returns and the acknowledged byte count that lets disposal
            // finish.
            this.OnMessageAcked = onSendMessageAcked;
            StreamDisposeRequestedToken = StreamDisposeRequested.Token;
        }

        internal override void setParams(IConnection connection, Channel parent, uint channelID)
        {
            base.setParams(connection, parent, channelID);

            // Takes the smaller of MaxMessageSize and MaxTransportPacketSize and passes it through
            // ClampCeil with 65_536; e.g. 1_400 and 1_000_000 give 1_400 before ClampCeil. Until
            // this runs MaxPacketSize is int.MaxValue, so a write goes out as one fragment.
            _Stream.MaxPacketSize = (connection.MaxMessageSize < connection.MaxTransportPacketSize ? connection.MaxMessageSize : connection.MaxTransportPacketSize).ClampCeil(65_536);
        }

        public bool HasStreamLength() => _Stream?._Length.HasValue ?? false;
        public long? GetStreamLength() => _Stream?._Length;
        public void SetStreamLength(long? length)
        {
            if (_Stream is StubStream stream)
                stream._Length = length;
        }

        /// <summary>
        /// Only ArraySegment messages carry stream bytes; acks for the StreamDisposed marker change
        /// nothing.
        /// </summary>
        protected void onSendMessageAcked(object Message)
        {
            if (Message is ArraySegment<byte> arraySegment)
            {
                _Stream?.incrementWrittenAcked(arraySegment.Count);
                if(arraySegment.Array != null)
                    ArrayPool<byte>.Shared.Return(arraySegment.Array, false);
            }
        }

        protected override async ValueTask _OnDisposed(string Message)
        {
            await base._OnDisposed(Message).ConfigureAwait(false);

            // Unblocks a stream DisposeAsync that is still waiting for acks.
            StreamingCompleted.TrySetResult(true);

            try
            {
                // Cancelling makes any WriteAsync in its fragment loop throw instead of sending
                // more.
                StreamDisposeRequested.Cancel();
                StreamDisposeRequested.Dispose();
            }
            catch { }

            try
            {
                await _Stream.DisposeAsync().ConfigureAwait(false);
            }
            catch { }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        sealed class StubStream : Stream
        {
            public readonly StreamOutChannel Owner;

            private long _Position = 0;
            internal long? _Length = null;
            /// <summary>
            /// Counted when a write starts, before its fragments are sent, so it includes bytes
            /// still in flight.
            /// </summary>
            internal long _BytesWritten = 0;
            /// <summary>
            /// Updated with Interlocked because acks arrive on other threads than the writer.
            /// </summary>
            internal long _BytesAckedWritten = 0;

            public override bool CanSeek => false;
            public override bool CanRead => false;
            public override bool CanWrite => true;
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

            internal int MaxPacketSize = int.MaxValue;

            /// <summary>
            /// Written by DisposeAsync and read by the ack callback on other threads, hence
            /// volatile.
            /// </summary>
            private volatile bool waitingForAckCompletion;

            public StubStream(StreamOutChannel Owner)
            {
                this.Owner = Owner;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Always fails, because ReadAsync throws.
                return ReadAsync(new Memory<byte>(buffer, offset, count)).Result;
            }

            public override async ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
            {
                throw new InvalidOperationException("Cannot read from StreamOutChannel.SubStream, it is a write-only stream");
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // Blocks the caller until every fragment has been handed to the channel.
                WriteAsync(buffer, offset, count).Wait();
            }

            public async override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                if (Owner.IsDisposed)
                    throw new ObjectDisposedException("Stream");

                _Position += count;
                _BytesWritten += count;

                CancellationTokenSource linkedCTS = null;
                // A token that can never cancel is replaced by the channel's dispose token;
                // otherwise the two are linked so either one stops the write.
                if (!cancellationToken.CanBeCanceled)
                    cancellationToken = Owner.StreamDisposeRequestedToken;
                else
                {
                    linkedCTS = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, Owner.StreamDisposeRequestedToken);
                    cancellationToken = linkedCTS.Token;
                }

                try
                {
                    int frag_offset = 0;
                    while (true)
                    {
                        // Checked before every fragment, so disposal or cancellation can stop a
                        // large write partway with part of it already sent.
                        if (IsDisposed || Owner.IsDisposed || Owner.IsDisposing)
                            throw new ObjectDisposedException("Stream.Owner");
                        cancellationToken.ThrowIfCancellationRequested();

                        // Waits for the channel to open by polling every 250 ms; the checks above
                        // still run on each pass.
                        if (!Owner.IsOpen)
                        {
                            await Task.Delay(250).ConfigureAwait(false);
                            continue;
                        }

                        // Example: count 150_000 with MaxPacketSize 65_536 gives fragments of
                        // 65_536, 65_536 and 18_928. With count 0, one empty fragment is sent and
                        // the loop ends.
                        var fragSize = Math.Min(MaxPacketSize, count - frag_offset);
                        // Rent may return a larger array; the ArraySegment limits the message to
                        // fragSize bytes.
                        var fragBuffer = ArrayPool<byte>.Shared.Rent(fragSize);
                        try
                        {
                            new ReadOnlyMemory<byte>(buffer, offset + frag_offset, fragSize).CopyTo(fragBuffer);
                            await Owner.SendMessage(new ArraySegment<byte>(fragBuffer, 0, fragSize), cancellationToken).ConfigureAwait(false);
                        }
                        catch
                        {
                            // Only a failed send returns the array here; after a successful send
                            // onSendMessageAcked returns it.
                            ArrayPool<byte>.Shared.Return(fragBuffer, false);
                            throw;
                        }

                        frag_offset+= fragSize;

                        if (frag_offset >= count)
                            break;
                    }
                } finally {
                    if (linkedCTS != null)
                        linkedCTS.DisposeSafe();
                }
            }

            /// <summary>
            /// Example: 100 bytes written and acks of 60 then 40 reach 100 on the second ack, which
            /// completes StreamingCompleted only if disposal has started.
            /// </summary>
            internal void incrementWrittenAcked(int count)
            {
                // Acks compare against the bytes written so far; completion is signalled only once
                // disposal has begun, so acks between writes cannot complete it mid-stream.
                if (Interlocked.Add(ref _BytesAckedWritten, count) >= _BytesWritten)
				{
                    if (waitingForAckCompletion)
                        Owner.StreamingCompleted.TrySetResult(true);
				}
            }

            protected override void Dispose(bool disposing)
            {
                DisposeAsync().AsTask().Wait();
            }

            async public override ValueTask DisposeAsync()
            {
                // The lock lets only the first caller run the close sequence.
                lock (this)
                {
                    if (IsDisposed)
                        return;

                    IsDisposed = true;
                }

                GC.SuppressFinalize(this);

                // Set once no more bytes will be written, so acks arriving from here on may
                // complete StreamingCompleted.
                waitingForAckCompletion = true;
                // Covers the case where every ack came in before disposal, when no later ack would
                // complete the task.
                if (Interlocked.Read(ref _BytesAckedWritten) >= _BytesWritten)
                    Owner.StreamingCompleted.TrySetResult(true);
                // The receiver compares ExpectedLength with the bytes it received; the marker is
                // skipped when the channel is already going away.
                if (!Owner.IsDisposed && !Owner.IsDisposing)
                {
                    try
                    {
                        await Owner.SendMessage(new StreamDisposed()
                        { ExpectedLength = _BytesWritten }, CancellationToken.None).ConfigureAwait(false);
                    }
                    catch { }
                }
                {
                    // Waits through TimeoutAfter with TimespanEx.Seconds_60 for the outstanding
                    // acks or channel disposal.
                    var task = Owner.StreamingCompleted?.Task;
                    if (task != null && !task.IsCanceled && !task.IsCompleted)
                        await task.TimeoutAfter(TimespanEx.Seconds_60, false);
                }

                // Skipped when this call came from _OnDisposed, since the channel is then already
                // being disposed.
                if (!Owner.IsDisposing)
                {
                    try
                    {
                        await Owner.DisposeAsync().TimeoutAfter(TimespanEx.Seconds_15);
                    }
                    catch { }
                }
            }
        }
    }
}

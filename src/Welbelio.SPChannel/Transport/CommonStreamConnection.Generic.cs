/*
 * Runs a framed message transport, optionally encrypted with AES-GCM, over a single stream link
 * that can be replaced at any time. _AddLink gives each link its own receive and send queues and
 * starts two tasks: a reader that copies socket bytes into the link's pipe, and a worker that cuts
 * the pipe into frames, decrypts them and queues them. Received frames go to either an ordered
 * queue or a parallel fast-message queue, whose workers call the base handlers and return pooled
 * buffers. _TransportTx and _TransportTxFastMessage pack outgoing messages into pooled frames and
 * queue them by priority; _txWriteAndFlush then encrypts, joins and writes them in batches. Any
 * read or write failure ends in RemoveLink, which tears a link down once and clears socketLink if
 * it still points there.
 */
using System.Buffers;
using System.ComponentModel;
using System.IO.Pipelines;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Welbelio;

namespace Welbelio.SPChannel.Transport;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class CommonStreamConnection<TLinkInfo> : CommonStreamConnection where TLinkInfo : LinkInfo
{
	/// <summary>
	/// The single current link, so ConnectedLinkCount reports at most 1. It is swapped with
	/// Interlocked in _AddLink, RemoveAllLinks and RemoveLink.
	/// </summary>
	protected TLinkInfo? socketLink = null;

	/// <summary>
	/// Guards reading usingKeySet1 together with picking the encryptor in _txWriteAndFlush.
	/// </summary>
	private object KeySetSelectorLocker = new object();
	/// <summary>
	/// Guards the choice between Decryptor1 and Decryptor2 in _RxWorker.
	/// </summary>
	private object DescryptorSelectorLocker = new object();
	/// <summary>
	/// When true, outgoing frames use Encryptor1; otherwise they use Encryptor2 and carry the
	/// SecondaryKeySet flag, which makes the receiver pick Decryptor2.
	/// </summary>
	private bool usingKeySet1 = true;

	/// <summary>
	/// Worker count for the fast-message queue: the processor count held to 1..16, so 32 cores give
	/// 16 and 4 cores give 4.
	/// </summary>
	readonly int Parallelism = Welbelio.Extensions.Clamp(Environment.ProcessorCount, 1, 16);

	public CommonStreamConnection(bool IsServerSide, Protocol Protocol, IList<ISerializer> Serializers) : base(IsServerSide, Protocol, Serializers) {
		// Reused by _RxFrameProcessorWorker to hold each batch's unfinished handler tasks.
		rxTasksToWait2 = new List<Task>(64);
	}

	public int ConnectedLinkCount() {
		lock (this) {
			// This is the same lock(this) that RemoveLink takes to mark a link disposed.
			return (this.socketLink?.IsConnected == true) ? 1 : 0;
		}
	}

	public TLinkInfo? GetConnectedLinkInfo() {
		lock (this) {
			return (this.socketLink?.IsConnected == true) ? socketLink : default;
		}
	}

	protected async Task<bool> _AddLink(TLinkInfo info) {
		try {
			if (info == null || info.NetReaderStream == null || info.NetWriterStream == null)
				return false;

			// Each link gets its own queues: ordinary frames go to a RequestQueueConsumer, and
			// fast messages go to a ParallelRequestQueueConsumer run with Parallelism workers.
			info.rx_frame_processor_rqc = new RequestQueueConsumer<rxFrameProcessReq>(_RxFrameProcessorWorker, MaxQueuedRequests);
			info.rx_frame_processor_rqc_fastmessage = new ParallelRequestQueueConsumer<rxFrameProcessReq>(_RxFastMessageFrameProcessorWorker, Parallelism, MaxQueuedRequests);

			// The writer is chosen by the stream's runtime type, so _txWriteAndFlush can cast
			// NetWriterStream to NetworkStream when it is one.
			if (info.NetWriterStream is NetworkStream) {
				info.tx_frame_processor_rqc = new PriorityRequestQueueConsumer<txFrameProcessReq>(_txWriteAndFlush<NetworkStream>, 2, MaxQueuedRequests, default, false, TxBatchCount);
			}

			else {
				info.tx_frame_processor_rqc = new PriorityRequestQueueConsumer<txFrameProcessReq>(_txWriteAndFlush<Stream>, 2, MaxQueuedRequests, default, false, TxBatchCount);
			}

			// Per-link send nonce state. _txWriteAndFlush XORs counters into it for each frame,
			// and it is not reset anywhere in this class.
			info._TxNonceBuffer = new byte[AesGCMNonceSize];

			// The old link is removed before the new one is swapped in, so frames still queued
			// on the old link are never written with the new link's keys or stream.
			var oldLink = socketLink;

			if (oldLink != null) {
				try {
					await RemoveLink(oldLink, "adding new link", false, false);
				}

				catch { }
			}

			// Exchange returns whatever the field holds at this moment. If another call installed
			// a link after oldLink was read, that link is torn down too.
			var replacedLink = Interlocked.Exchange(ref socketLink, info);

			if (replacedLink != null && replacedLink != oldLink) {
				try {
					await RemoveLink(replacedLink, "adding new link", false, false);
				}

				catch { }
			}

			if (info.NetReaderStream is NetworkStream) {
				// StartNew on an async method completes its outer task at the first await.
				// Wait(100) therefore blocks at most 100 ms for the reader to start, and the
				// reader keeps running afterwards.
				Task.Factory.StartNew(rxStreamReader<NetworkStream>, info, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).Wait(100);
			}

			else {
				Task.Factory.StartNew(rxStreamReader<Stream>, info, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).Wait(100);
			}

			// The frame worker consumes the link's pipe, which the reader task fills.
			Task.Factory.StartNew(_RxWorker, info, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).Wait(100);

			return true;
		}

		catch {
			// Any exception during setup is reported as false rather than thrown.
			return false;
		}
	}


	protected internal async Task RemoveAllLinks (string messsage, bool ClosedRemotely = false, bool wasSending = false) {
        try {
			// The link is detached first, so concurrent senders find no link and throw
			// BrokenLinkException instead of queuing on a dying link.
			var link = Interlocked.Exchange<TLinkInfo?>(ref socketLink, null);
			if (link != null) {
				await RemoveLink(link, "Removing all links (" + messsage + ")", ClosedRemotely, wasSending);
			}
        }
        catch {
        }
    }

	/// <summary>
	/// Tears one link down in a fixed order: mark it disposed, detach it, drain its queues, dispose
	/// its ciphers and streams, then notify.
	/// </summary>
	protected async Task RemoveLink(TLinkInfo? link, string message, bool ClosedRemotely = false, bool wasSending = false) {
		if (link == null) 
			return;

		// Checking and setting IsDisposed under lock(this) lets only the first caller proceed;
		// later calls return at once.
		lock (this) {
			if (link.IsDisposed)
				return;

			link.IsDisposed = true;
		}

		// Clears socketLink only if it still holds this link, so a newer link installed by
		// _AddLink is kept.
		Interlocked.CompareExchange (ref socketLink, null, link);

		// The queues are flushed before the ciphers and streams are disposed, so queued frames are
		// handled while those still exist.
		try { await link.rx_frame_processor_rqc.FlushAndDisposeAsync(); }
		catch { }

		try { await link.rx_frame_processor_rqc_fastmessage.FlushAndDisposeAsync(); }
		catch { }

		try { await link.tx_frame_processor_rqc.FlushAndDisposeAsync(); }
		catch { }

		// Completing the pipe reader makes the writer's FlushAsync in rxStreamReaderRunner report
		// IsCompleted, which ends that loop.
		try { await link.RxPipe.Reader.CompleteAsync(); }
		catch { }

		// Swapping in null means a second caller cannot dispose the same instance, and
		// _txWriteAndFlush then sees a null encryptor and throws.
		try { Interlocked.Exchange (ref link.Decryptor1, null)?.DisposeLockedSafe(); }
		catch { }

		try { Interlocked.Exchange(ref link.Decryptor2, null)?.DisposeLockedSafe(); }
		catch { }

		try { Interlocked.Exchange(ref link.Encryptor1, null)?.DisposeLockedSafe(); }
		catch { }

		try { Interlocked.Exchange(ref link.Encryptor2, null)?.DisposeLockedSafe(); }
		catch { }

		try { await link.NetReaderStream.DisposeAsyncSafe(); }
		catch { }

		try {
			// When reader and writer are the same object, it is disposed only once.
			if (link.NetReaderStream != link.NetWriterStream)
				await link.NetWriterStream.DisposeAsyncSafe(); 
		}
		catch { }

		link.NetReaderStream = null;
		link.NetWriterStream = null;

		try { link._onClose(message); }
        catch { }

        // OnClose is raised only for remote or error closes. _AddLink passes false, and so does
        // RemoveAllLinks by default.
        if (ClosedRemotely)
			await OnClose($"Connection closed ({(wasSending ? "TX" : "RX")}, {message}) [ep->{link.RemoteHost}:{link.RemotePort},lp:{link.LocalPort}]");
	}

	/// <summary>
	/// Polls every 250 ms until three things hold: the connection is negotiating or open, the link
	/// is connected, and its reader stream has the expected type. It then starts the read loop in
	/// its own task and returns.
	/// </summary>
	protected virtual async Task rxStreamReader<TStream>(object? __state) where TStream : Stream {
		var link = __state as TLinkInfo;

		try {
			while (true) {
				if (IsDisposed || link.IsDisposed)
					return;

				if (!IsNegotiating && !IsOpen) {
					await Task.Delay(250).ConfigureAwait(false);
					continue;
				}

				else {
					if (link.IsConnected == false) {
						await Task.Delay(250).ConfigureAwait(false);
						continue;
					}

					if (link.NetReaderStream is not TStream)
						await Task.Delay(250).ConfigureAwait(false);
					else
						break;
				}
			}

			Task.Factory.StartNew(rxStreamReaderRunner<TStream>, link, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).IgnoreWarning();
		}

		catch (Exception) {
			// ClosedRemotely is true only if the link had not already been torn down.
			await RemoveLink(link, "Connection lost", !link.IsDisposed);
		}
	}
	
	/// <summary>
	/// Copies raw bytes from the stream into the link's pipe until the stream ends, the pipe reader
	/// completes or the link is disposed. The writer is completed in finally, so _reader sees
	/// IsCompleted.
	/// </summary>
	async Task rxStreamReaderRunner<TStream> (object? __state) where TStream : Stream {
		var link = (TLinkInfo)__state!;

		var pipeWriter = link.RxPipe.Writer;
		var stream = (TStream)link.NetReaderStream!;

		try {
			while (!IsDisposed && !link.IsDisposed) {
				// Requests twice the reported pending byte count, clamped to 512..262144. With the
				// default rxDataAvailable of 0 this is 512, and 200000 pending bytes would give
				// 262144.
				var minSize = rxDataAvailable(link) * 2;
				var memory = pipeWriter.GetMemory(Welbelio.Extensions.Clamp(minSize, 512, 262144));

				if (memory.Length == 0)
					throw new Exception(">>> got zero-length memory from pipeWriter! (1) << ");

				var bytesRead = await stream.ReadAsync(memory);
				if (bytesRead <= 0)
					break;

				pipeWriter.Advance(bytesRead);

				// FlushAsync waits while the pipe is over its pause threshold, so a slow frame
				// worker slows down socket reads.
				var result = await pipeWriter.FlushAsync();
				if (result.IsCompleted) break;
			}
		}

		catch (Exception) {
			
			await RemoveLink(link, "Connection lost", !link.IsDisposed).ConfigureAwait(false);
		}

		finally {
			try { await pipeWriter.CompleteAsync(); }
			catch { }
		}
	}


	/// <summary>
	/// Subclasses can override this to report bytes waiting on the stream; here it only sizes the
	/// pipe memory request.
	/// </summary>
	protected virtual int rxDataAvailable (TLinkInfo link) {
		return 0;
	}

	/// <summary>
	/// Reads frames from the pipe: a transport header holding flags and a 16-bit length, then that
	/// many bytes. Each frame is decrypted in place when the link is encrypted, then queued.
	/// </summary>
	async Task _RxWorker(object? __state) {
		var link = __state as TLinkInfo;

		var _stream = link.RxPipe.Reader;
		var hasEncryption = link.HasEncryption;
		// The header buffer and the nonce are reused for every frame on this link.
		var frameHeader = new Memory<byte>(new byte[TransportHeaderSize]);
		var nonce = new byte[AesGCMNonceSize];

		byte[]? framePayloadBuffer = null;

		var linkRxRqc = link.rx_frame_processor_rqc;
		var linkRxFastMessageRqc = link.rx_frame_processor_rqc_fastmessage;

		try {

			while (!IsDisposed && !link.IsDisposed) {
				try {
					int headerOffset = 0;
					// Cleared on each pass, so the finally returns only a buffer this method still
					// owns.
					framePayloadBuffer = null;

					if (!await _reader(link, _stream, frameHeader))
						throw new Exceptions.RemoteSocketClosedException("Socket closed (1)");

					var frameFlags = (FrameFlags)frameHeader.ReadByte(ref headerOffset);
					var has_extended_frame = HasFlag(frameFlags, FrameFlags.BigFrame);
					// BigFrame adds 65536 to the 16-bit length, so a stored 4464 with BigFrame
					// means 70000 bytes. This pairs with the sender writing only the low 16 bits.
					var frame_payload_size = frameHeader.ReadUInt16(ref headerOffset) + (has_extended_frame ? 65536 : 0);

					if (frame_payload_size <= 0 || frame_payload_size > MaxTransportPacketSizeWithHeaders) {
						throw new Exception($"Invalid packet size received ({frame_payload_size})");
					}

					// Pool arrays may be larger than requested, so the frame is viewed through a
					// Memory of the exact size.
					framePayloadBuffer = bufferPool.Rent(frame_payload_size);
					Memory<byte> framePayload = new Memory<byte>(framePayloadBuffer, 0, frame_payload_size);

					if (!await _reader(link, _stream, framePayload))
						throw new Exceptions.RemoteSocketClosedException("Socket closed (2)");

					////////////////////////////
					var packet_header = new ReadOnlyMemory<byte>(framePayloadBuffer, 0, HeaderSize);
					// These slices view the same array the decryption writes into, so they hold
					// plaintext after the in-place Decrypt. The last AesGCMTagSize bytes are the
					// tag and are left out of the payload.
					var packet_payload = new ReadOnlyMemory<byte>(framePayloadBuffer, HeaderSize, framePayload.Length - HeaderSize - (hasEncryption ? AesGCMTagSize : 0));

					////////////////////////////
					if (hasEncryption) {
						var counterHigh = link.RxNonceCounterHigh;
						// The post-increment means this frame uses the counter value before the
						// bump. When that value is zero the high counter is bumped as well, but
						// counterHigh keeps the old value for this frame.
						var counter = link.RxNonceCounter++;

						if (counter == 0)
							counterHigh = link.RxNonceCounterHigh++;

						// The nonce buffer is not reset, so each nonce builds on the previous one.
						// The sender's _TxNonceBuffer goes through the same steps, which keeps the
						// two equal only while frames are read in the order they were encrypted.
						nonce.XORUInt64(0, counter);
						nonce.XORUInt32(8, counterHigh);

						AesGcm decryptor;
						// The SecondaryKeySet flag, set by the sender, selects the key set.
						lock (DescryptorSelectorLocker) {
							decryptor = (HasFlag(frameFlags, FrameFlags.SecondaryKeySet) ? link.Decryptor2 : link.Decryptor1);
						}

						lock (decryptor) {
							// The transport header is the associated data, so the flags byte and
							// length are authenticated too. The ciphertext is replaced by
							// plaintext in the same array.
							decryptor.Decrypt(
								nonce,
								new ReadOnlySpan<byte>(framePayloadBuffer, 0, frame_payload_size - AesGCMTagSize),
								new ReadOnlySpan<byte>(framePayloadBuffer, frame_payload_size - AesGCMTagSize, AesGCMTagSize),
								new Span<byte>(framePayloadBuffer, 0, frame_payload_size-AesGCMTagSize),
								frameHeader.Span);
						}
					}

					// The request carries the rented array; from here on the queue worker returns
					// it to the pool.
					var req = new rxFrameProcessReq(packet_header, packet_payload, framePayloadBuffer);


					////////////////////////////////
					ValueTask task;

					// Fast-message frames go to the parallel queue instead of the ordinary one.
					if (HasFlag(frameFlags, FrameFlags.IsFastMessage)) {
						task = linkRxFastMessageRqc.EnqueueAsync(req);
					}
					
					else {
						task = linkRxRqc.EnqueueAsync(req);
					}

					Thread.MemoryBarrier();
					// Nulling the local after the enqueue hands off ownership, so the finally
					// won't return a buffer the worker will also return.
					framePayloadBuffer = null!;

					// Awaiting the enqueue lets a full queue hold off reading further frames.
					await task;
				}

				catch (Exception e) {
					// Any failure, including a bad size or a failed tag check, ends the link.
					// ClosedRemotely is true unless the link was already removed.
					await RemoveLink(link, e.Message, !link.IsDisposed);
					return;
				}
			}
		}

		finally {
			if (framePayloadBuffer != null) {
				bufferPool.Return(framePayloadBuffer);
				framePayloadBuffer = null!;
			}
		}
	}

	readonly List<Task> rxTasksToWait2;
	/// <summary>
	/// Handles a batch of ordinary frames. Each handler is started in order, and the unfinished
	/// ones are awaited together. Then every buffer in the batch is returned and the payload bytes
	/// are added to _TotalBytesReceived.
	/// </summary>
	async ValueTask _RxFrameProcessorWorker (ArraySegment<rxFrameProcessReq> items) {
		_LastReceiveTimestamp.UpdateTimeStampInterlocked();

		var bytes = 0L;

		try {
			foreach (var item in items) {
				try {
					var header = item.header;
					var payload = item.payload;

					// Bytes are counted before the handler runs, so frames whose handler throws
					// are still counted.
					bytes += item.payload.Length;
					
					// A frame with an empty header or payload gets no handler call, but its buffer
					// is still returned below.
					if (!header.IsEmpty && !payload.IsEmpty) {
						var task = _OnTransportRx(header, payload);
						
						if (!task.IsCompleted) {
							// Only unfinished tasks are kept, so a batch whose handlers all finish
							// synchronously skips Task.WhenAll.
							rxTasksToWait2.Add(task.AsTask());
						}
					}
				}

				catch {
				}
			}

			if (rxTasksToWait2.Count > 0) {
				try {
					await Task.WhenAll(rxTasksToWait2);
				}

				finally {
					// Cleared even if a handler faults, because the next batch reuses the list.
					rxTasksToWait2.Clear();
				}
			}
		}

		finally {
			// Buffers go back only after all handlers have finished, because header and payload
			// point into them.
			foreach (var item in items){
				if (item.framePayloadBuffer != null)
				{
					bufferPool.Return(item.framePayloadBuffer);
				}
			}

			Interlocked.Add(ref _TotalBytesReceived, (ulong)bytes);
		}
    }

	/// <summary>
	/// Fast-message batch: handlers are synchronous, so buffers can be returned as soon as the loop
	/// ends. An exception from one message does not stop the rest.
	/// </summary>
	async ValueTask _RxFastMessageFrameProcessorWorker(ArraySegment<rxFrameProcessReq> items) {
		_LastReceiveTimestamp.UpdateTimeStampInterlocked();

		long bytes = 0;

		try {
			foreach (var item in items) {
				try {
					bytes += item.payload.Length;
					_OnTransportRxFastMessage(item.header, item.payload);
				}

				catch {
				}
			}
		}

		finally {
			foreach (var item in items)
				if (item.framePayloadBuffer != null) {
					bufferPool.Return(item.framePayloadBuffer);
				}

			Interlocked.Add(ref _TotalBytesReceived, (ulong)bytes);
		}
    }

	private TLinkInfo? getLink() {
		return socketLink;
	}

	/// <summary>
	/// Packs one message into a pooled frame: transport header (flags and the low 16 bits of the
	/// size), packed header, payload, then room for the GCM tag. The frame is then queued on the
	/// link's priority writer.
	/// </summary>
	protected override sealed ValueTask _TransportTx(
		AsyncRef<object?>? toLink,
		HeaderInfo header,
		ReadOnlyMemory<byte> payload,
		MessagePriority priority,
		CancellationToken cancellationToken) {
		
        if (IsDisposed)
            throw new BrokenLinkException("connection disposed");

		if (payload.IsEmpty || payload.Length > _MaxTransportPacketSize)
			throw new BrokenLinkException("invalid payload");

		// A link passed in toLink takes precedence. Otherwise the current link is used and stored
		// back into toLink, so later sends with the same ref stay on it.
		var link = (toLink?.Value as TLinkInfo) ?? getLink();
		if (link == null)
			throw new BrokenLinkException("link (is null)");

		if (link.IsDisposed)
			throw new BrokenLinkException("link (disposed)");

		toLink?.SetValue(link);

		cancellationToken.ThrowIfCancellationRequested();

		FrameFlags frameFlags = FrameFlags.NONE;

		var hasEncryption = link.HasEncryption;
		// This size leaves out the transport header but includes the tag; it is what the receiver
		// reads as frame_payload_size.
		var frameBufferSize = HeaderSize + payload.Length + (hasEncryption ? AesGCMTagSize : 0);

		// Above 65535, only the low 16 bits are written and BigFrame tells the receiver to add
		// 65536. For example, 70000 is sent as 4464 plus the flag.
		if (frameBufferSize > 65535)
			frameFlags |= FrameFlags.BigFrame;

		var bufferRental = bufferPool.Rent(TransportHeaderSize + frameBufferSize);
		var frameBuffer = new Memory<byte>(bufferRental, 0, TransportHeaderSize + frameBufferSize);

		try {
			var offset = 0;
			frameBuffer.Span.WriteByte(ref offset, (byte)frameFlags);
			frameBuffer.Span.WriteUInt16(ref offset, (ushort)(frameBufferSize & 65535));

			Helpers.Tools.PackHeader(frameBuffer.Slice(TransportHeaderSize, HeaderSize).Span, header);
			// The tag bytes at the end are left unwritten here; _txWriteAndFlush fills them during
			// encryption.
			payload.Span.CopyTo(bufferRental.AsSpan().Slice(25));

			var frameProcessReq = new txFrameProcessReq(frameBuffer, bufferRental, frameFlags);
			var value = link.tx_frame_processor_rqc.EnqueueAsync(frameProcessReq, (int)priority, cancellationToken);
			Thread.MemoryBarrier();

			// After a successful enqueue the writer owns the buffer and returns it. If
			// EnqueueAsync throws, the finally returns it here.
			bufferRental = null;

			return value;
		}

		finally {
			if (bufferRental != null)
				bufferPool.Return(bufferRental);
		}
    }

	/// <summary>
	/// Works like _TransportTx, with three differences. The payload object is written straight into
	/// the frame, its length comes from header.MessageLength, and the frame is flagged
	/// IsFastMessage so the receiver sends it to the parallel queue.
	/// </summary>
	protected override sealed ValueTask _TransportTxFastMessage(HeaderInfo header, object payload, MessagePriority priority, CancellationToken cancellationToken) {
        if (IsDisposed || payload == null)
            throw new BrokenLinkException("link");

		var payloadSize = (int)header.MessageLength;

        var link = getLink();
		if (link == null)
			throw new BrokenLinkException("link (is null)");

        if (link.IsDisposed)
                throw new BrokenLinkException("link");

        // A link that has lost its connection is torn down in the background, and the send fails
        // at once.
        if (!link.IsConnected) {
			RemoveLink(link, "connection lost", !link.IsDisposed).IgnoreWarning();
            throw new BrokenLinkException("connection closed");
        }

		cancellationToken.ThrowIfCancellationRequested();

		FrameFlags frameFlags = FrameFlags.IsFastMessage;

		var hasEncryption = link.HasEncryption;
		var frameBufferSize = HeaderSize + payloadSize + (hasEncryption ? AesGCMTagSize : 0);

		if (frameBufferSize > 65535)
			frameFlags |= FrameFlags.BigFrame;

		var bufferRental = bufferPool.Rent(TransportHeaderSize + frameBufferSize);

		try {
            var frameBuffer = new Memory<byte>(bufferRental, 0, TransportHeaderSize + frameBufferSize);
            var span = frameBuffer.Span;
            var offset = 0;

            span.WriteByte(ref offset, (byte)frameFlags);
			span.WriteUInt16(ref offset, (ushort)(frameBufferSize));

			Helpers.Tools.PackHeader(new Span<byte>(bufferRental, TransportHeaderSize, HeaderSize), header);
			var packOffset = 0;

			// Only these payload types are accepted. Each is written into a slice of exactly
			// payloadSize bytes, so a source longer than MessageLength makes CopyTo throw.
			if (payload is IFastMessage fm) {
				fm.Pack(ref packOffset, bufferRental.AsSpan().Slice(25, payloadSize));
			}

			else if (payload.GetType() == typeof(byte[])) {
				((byte[])payload).CopyTo((bufferRental.AsSpan()).Slice(25, payloadSize));
			}

			else if (payload.GetType() == typeof(ReadOnlyMemory<byte>)) {
				var memory = (ReadOnlyMemory<byte>)payload;
				var m = memory.Span;

				m.CopyTo(bufferRental.AsSpan().Slice(25, payloadSize));
			}

			else if (payload.GetType() == typeof(Memory<byte>)) {
				var m = ((Memory<byte>)payload).Span;
				m.CopyTo((bufferRental.AsSpan()).Slice(25, payloadSize));
			}

			else if (payload.GetType() == typeof(ArraySegment<byte>)) {
				((ArraySegment<byte>)payload).CopyTo(new ArraySegment<byte>(bufferRental, 25, payloadSize));
			}

			else
				throw new Exception("Unsupported payload type for fast message detected");

			var frameProcessReq = new txFrameProcessReq(frameBuffer, bufferRental, frameFlags);
			var value = link.tx_frame_processor_rqc.EnqueueAsync(frameProcessReq, (int)priority, cancellationToken);
			Thread.MemoryBarrier();

			bufferRental = null;
			return value;
		}
		finally {
            if (bufferRental != null)
				bufferPool.Return(bufferRental);
		}
	}

	/// <summary>
	/// Writes a batch of queued frames. Each frame is encrypted in place if the link is encrypted,
	/// then all are copied into one rented buffer and sent with a single WriteAsync. Frame buffers
	/// are always returned, and a write failure removes the link.
	/// </summary>
	async ValueTask _txWriteAndFlush<TStream>(ArraySegment<txFrameProcessReq> items) where TStream : Stream {
        var errorMsg = (string?)null;
		var hasError = false;
		// Reads the current link at the moment the batch runs.
		var link = socketLink;
		var flagHasEncryption = link?.HasEncryption == true;
		var stream = link?.NetWriterStream as TStream;

		if (link == null || link.IsDisposed) {
			hasError = true;
		}

		var totalLen = 0;

        foreach (var item in items)
            totalLen += item.frame.Length;

		try {
			if (!hasError) {
				// totalLen is the sum of the frame lengths, so the rented buffer holds the whole
				// batch back to back.
				var frameBufferToSend = bufferPool.Rent(totalLen);
				var frameBufferToSendMemory = new Memory<byte>(frameBufferToSend);

				try {
					var frameTotalLength = 0;
					
					foreach (var item in items) {
						var frame = item.frame;
						var flags = item.flags;

						if (flagHasEncryption) {
							bool flagUsingSecondaryKeySetTX = false;

							AesGcm? encryptor;

							lock (KeySetSelectorLocker) {
								if (usingKeySet1) {
									encryptor = link!.Encryptor1;
								}

								else {
									encryptor = link!.Encryptor2!;
									flags |= FrameFlags.SecondaryKeySet;
									flagUsingSecondaryKeySetTX = true;
								}
							}

							if (encryptor == null)
								throw new Exception("Null encryptor detected." + ((link.IsDisposed) ? " (Link is disposed)" : null));

							// The flags byte is part of the associated data, so it must be set
							// before Encrypt; setting it afterwards would make the receiver's tag
							// check fail.
							if (flagUsingSecondaryKeySetTX)
								frame.WriteByte(0, (byte)flags);

							// Everything after the transport header except the last AesGCMTagSize
							// bytes is encrypted in place, and the tag is written into those last
							// bytes.
							var framePayload = frame.Slice(TransportHeaderSize, frame.Length - AesGCMTagSize - TransportHeaderSize);
							var authTag = frame.Slice(TransportHeaderSize + framePayload.Length, AesGCMTagSize);

							// Uses the same counter and XOR steps as _RxWorker. Frames must be
							// encrypted in the order they are written for the receiver's nonces to
							// match.
							var counterHigh = link.TxNonceCounterHigh;
							var counter = link.TxNonceCounter++;

							if (counter == 0)
		                        counterHigh = link.TxNonceCounterHigh++;
		                    
		                    var nonce = new Memory<byte>(link._TxNonceBuffer!);
							nonce.XORUInt64(0, counter);
							nonce.XORUInt32(8, counterHigh);

							encryptor.Encrypt(
								nonce.Span,
								framePayload.Span,
								framePayload.Span,
								authTag.Span,
								frame.Span.Slice(0, TransportHeaderSize));
						}

						frame.CopyTo(frameBufferToSendMemory);

						// Moves the write position past the frame just copied.
						frameBufferToSendMemory = frameBufferToSendMemory.Slice(frame.Length);
						frameTotalLength += frame.Length;
					}

					if (frameTotalLength > 0) {
						try {
							await stream!.WriteAsync(new ReadOnlyMemory<byte>(frameBufferToSend, 0, frameTotalLength));
						}

						catch (Exception e) {
							// The error is recorded so the link is removed after all buffers have
							// been returned.
							hasError = true;
							errorMsg = e.Message;
						}
					}
				}

				finally {
					bufferPool.Return(frameBufferToSend);
				}
			}
		}

		finally {
			// Returned whether or not the link was usable, since the send methods handed ownership
			// of these buffers to this writer.
			foreach (var item in items){
				if (item.frameBufferToReturn != null)
					bufferPool.Return(item.frameBufferToReturn);
            }
		}
		
		if (hasError && link != null) {
			try {
				// The removal runs via Task.Run, bounded by TimeoutAfter with 500 ms; a timeout or
				// error is ignored.
				await Task.Run(_removeLinkWorker).TimeoutAfter(TimespanEx.FromMilliseconds(500));
			}

			catch { }


			async Task _removeLinkWorker() {
                await RemoveLink(link, errorMsg!, !link!.IsDisposed, false).ConfigureAwait(false);
            }
		}

        // Yields only for mid-sized batches, strictly between TxBatchCountYieldStart and
        // TxBatchCountYieldEnd.
        if (items.Count > TxBatchCountYieldStart && items.Count < TxBatchCountYieldEnd)
            await Task.Yield();
		
    }

	protected override ValueTask<object?> InternalChannel_OnRequestReceived(IConnection Connection, Channel Channel, object? _req, CancellationToken cancellationToken) {
		return base.InternalChannel_OnRequestReceived(Connection, Channel, _req, cancellationToken);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	bool HasFlag (FrameFlags flags, FrameFlags flag) {
		return (flags & flag) != 0;
	}

	/// <summary>
	/// Fills the whole buffer from a stream. Returns false if the stream ends, or if the connection
	/// or link is disposed first.
	/// </summary>
	async ValueTask<bool> _reader(TLinkInfo? link, Stream _stream, Memory<byte> buffer) {
		var count = buffer.Length;

		while (count > 0) {
			var bytesRead = await _stream.ReadAsync(buffer, CancellationToken.None);

			if (bytesRead <= 0 || IsDisposed || link.IsDisposed)
				return false;

			count -= bytesRead;
			buffer = buffer.Slice(bytesRead);
		}

		return true;
	}

	/// <summary>
	/// Fills the whole buffer from the pipe and consumes only what it copies, so extra bytes stay
	/// for the next call. For example, with 10 bytes buffered and a 3-byte buffer, it copies 3 and
	/// leaves 7.
	/// </summary>
	async ValueTask<bool> _reader(TLinkInfo? link, PipeReader reader, Memory<byte> buffer) {
		int count = buffer.Length;

		while (count > 0) {
			// TryRead avoids an await when data is already buffered.
			if (!reader.TryRead(out ReadResult result)) {
				result = await reader.ReadAsync();
			}

			var seq = result.Buffer;

			if (seq.Length < 0)
				return false; // Disconnected

			var toRead = (int)Math.Min(seq.Length, count);

			var chunk = seq.Slice(0, toRead);
			chunk.CopyTo(buffer.Span);

			buffer = buffer.Slice(toRead);
			seq = seq.Slice(toRead);

			count -= toRead;

			// Once the writer has completed, success means the buffer was filled from whatever was
			// left.
			if (result.IsCompleted || result.IsCanceled) {
				return count == 0;   // stream closed before filling buffer
			}

			// Marks the copied bytes as consumed. Using the same position as examined makes the
			// next ReadAsync return at once while unread bytes remain.
			reader.AdvanceTo(seq.Start);
		}

		return true; // success
	}

	/// <summary>
	/// Base disposal runs first, then the current link is removed.
	/// </summary>
	protected override async ValueTask _OnDisposed() {
		await base._OnDisposed();

        try { await RemoveAllLinks ("Disposing"); }
        catch { }

    }
}

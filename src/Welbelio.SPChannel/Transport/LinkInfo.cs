using System;
using System.ComponentModel;
using System.IO;
using System.IO.Pipelines;
using System.Security.Cryptography;

namespace Welbelio.SPChannel.Transport
{
    /// <summary>
    /// One physical link (socket, pipe) of a stream connection: its streams, its AES-GCM key sets
    /// and nonce counters, and the queues that process received and outgoing frames.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class LinkInfo
    {
        public string RemoteHost;
        public int RemotePort;
        public int LocalPort;

        public Stream? NetReaderStream;
        public Stream? NetWriterStream;

        /// <summary>Received bytes go through this pipe from the stream reader to the frame parser.</summary>
        public readonly Pipe RxPipe = new Pipe();

        public bool HasEncryption;
        public bool IsLoopback;
        public bool NoDelayTransport;

        /// <summary>Key set 1 and 2 (the frame flag SecondaryKeySet selects set 2).</summary>
        public AesGcm? Encryptor1, Encryptor2, Decryptor1, Decryptor2;

        public ulong TxNonceCounter;
        public uint TxNonceCounterHigh;
        public ulong RxNonceCounter;
        public uint RxNonceCounterHigh;
        public byte[]? _TxNonceBuffer;

        internal RequestQueueConsumer<rxFrameProcessReq> rx_frame_processor_rqc;
        internal ParallelRequestQueueConsumer<rxFrameProcessReq> rx_frame_processor_rqc_fastmessage;
        internal PriorityRequestQueueConsumer<txFrameProcessReq> tx_frame_processor_rqc;

        public bool IsDisposed;

        public abstract bool IsConnected { get; }

        /// <summary>Releases the physical link (socket, pipe).</summary>
        public abstract void _onClose(string message);
    }

    /// <summary>A received frame: 22-byte header and payload, both inside the pooled buffer that is returned after processing.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal readonly struct rxFrameProcessReq
    {
        public readonly ReadOnlyMemory<byte> header;
        public readonly ReadOnlyMemory<byte> payload;
        public readonly byte[]? framePayloadBuffer;

        public rxFrameProcessReq(ReadOnlyMemory<byte> header, ReadOnlyMemory<byte> payload, byte[]? framePayloadBuffer)
        {
            this.header = header;
            this.payload = payload;
            this.framePayloadBuffer = framePayloadBuffer;
        }
    }

    /// <summary>A frame to send (3-byte frame header, packet header, payload), inside a pooled buffer returned after sending.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal readonly struct txFrameProcessReq
    {
        public readonly Memory<byte> frame;
        public readonly byte[]? frameBufferToReturn;
        public readonly FrameFlags flags;

        public txFrameProcessReq(Memory<byte> frame, byte[]? frameBufferToReturn, FrameFlags flags)
        {
            this.frame = frame;
            this.frameBufferToReturn = frameBufferToReturn;
            this.flags = flags;
        }
    }
}

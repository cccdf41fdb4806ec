using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Exceptions;
using Welbelio.SPChannel.Messages.TunnelChannel;

namespace Welbelio.SPChannel.Transport.TunnelChannel
{
    /// <summary>
    /// A connection whose frames travel as TunnelMessages over a tunnel channel of another
    /// connection. The incoming side (isIncomingConnection) plays the server in the negotiation.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class TunnelConnection : Connection
    {
        public const int TunnelMaxTransportPacketSize = 61440;

        public readonly ITunnelChannel TunnelChannel;

        public TunnelConnection(bool isIncomingConnection, ITunnelChannel tunnelChannel, Protocol protocol, IList<ISerializer>? serializers = null)
            : base(isIncomingConnection, protocol, serializers, TunnelMaxTransportPacketSize)
        {
            TunnelChannel = tunnelChannel ?? throw new ArgumentNullException(nameof(tunnelChannel));
            tunnelChannel.TargetConnection = this;
            RemoteHost = tunnelChannel.RemoteHost;
            RemotePort = tunnelChannel.RemotePort;
        }

        /// <summary>
        /// Negotiates over the tunnel (as server when this is the incoming side) and opens the
        /// connection.
        /// </summary>
        public async Task<bool> Connect(TimespanEx? timeout = null)
        {
            if (IsDisposed)
                return false;
            if (IsOpen)
                return true;

            var t = timeout ?? TimespanEx.FromSeconds(30);
            var error = new AsyncRef<string>();
            var ok = IsServerSide
                ? await PerformServerSideNegotiation(t, true, error).ConfigureAwait(false)
                : await PerformClientSideNegotiation(t, error).ConfigureAwait(false);
            if (!ok)
            {
                LastConnectionError = error.Value;
                return false;
            }

            await Open().ConfigureAwait(false);
            return true;
        }

        /// <summary>Takes in a frame that arrived over the tunnel.</summary>
        internal async ValueTask _ConsumeMessage(TunnelMessage msg)
        {
            if (msg?.Header is null || IsDisposed)
                return;

            _LastReceiveTimestamp.UpdateTimeStampInterlocked();
            var payload = msg.Payload ?? Array.Empty<byte>();
            Interlocked.Add(ref _TotalBytesReceived, (ulong)payload.Length);

            if (msg.IsFastMessage)
                _OnTransportRxFastMessage(msg.Header, payload);
            else
                await _OnTransportRx(msg.Header, payload).ConfigureAwait(false);
        }

        protected override ValueTask _TransportTx(AsyncRef<object> link, HeaderInfo header, ReadOnlyMemory<byte> payload, MessagePriority priority, CancellationToken cancellationToken)
        {
            if (IsDisposed)
                throw new BrokenLinkException("connection disposed");

            var headerBytes = new byte[HeaderSize];
            Helpers.Tools.PackHeader(headerBytes, header);
            return TunnelChannel.ForwardMessage(new TunnelMessage { Header = headerBytes, Payload = payload.ToArray() }, priority, cancellationToken);
        }

        protected override ValueTask _TransportTxFastMessage(HeaderInfo header, object payload, MessagePriority priority, CancellationToken cancellationToken)
        {
            if (IsDisposed || payload is null)
                throw new BrokenLinkException("connection disposed");

            var headerBytes = new byte[HeaderSize];
            Helpers.Tools.PackHeader(headerBytes, header);

            var length = (int)header.MessageLength;
            var data = new byte[length];
            switch (payload)
            {
                case IFastMessage fm:
                    var offset = 0;
                    fm.Pack(ref offset, data);
                    break;
                case byte[] b:
                    b.AsSpan(0, length).CopyTo(data);
                    break;
                case ReadOnlyMemory<byte> rom:
                    rom.Span.Slice(0, length).CopyTo(data);
                    break;
                case Memory<byte> m:
                    m.Span.Slice(0, length).CopyTo(data);
                    break;
                case ArraySegment<byte> seg:
                    seg.AsSpan(0, length).CopyTo(data);
                    break;
                default:
                    throw new Exception("Unsupported payload type for fast message detected");
            }

            return TunnelChannel.ForwardMessage(new TunnelMessage { Header = headerBytes, Payload = data, IsFastMessage = true }, priority, cancellationToken);
        }

        protected override async ValueTask _OnDisposed()
        {
            await base._OnDisposed().ConfigureAwait(false);
            if (ReferenceEquals(TunnelChannel.TargetConnection, this))
                TunnelChannel.TargetConnection = null;
            try
            {
                await TunnelChannel.DisposeAsync().ConfigureAwait(false);
            }
            catch { }
        }
    }
}

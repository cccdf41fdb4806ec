/*
 * Socket-backed base for stream connections: it wraps a connected socket and its read and write
 * streams in a SocketLinkInfo, attaches optional per-direction encryption state, and registers the
 * link through _AddLink. RemoveSocketLink removes the current link only when that link owns the
 * given socket. Disposal runs the base teardown first and then releases both SocketAsyncEventArgs
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.Cryptography;

namespace Welbelio.SPChannel.Transport.Sockets
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CommonSocketConnection : CommonStreamConnection<SocketLinkInfo>
    {
        // Salt for key hashing - initialized once at type load
        private static readonly byte[] _keyHashSalt = Encoding.ASCII.GetBytes("KEY_HASH_SALT_PLACEHOLDER");
        
        private SocketAsyncEventArgs readerEventArgs;
        private SocketAsyncEventArgs writerEventArgs;

        public CommonSocketConnection(bool IsServerSide, Protocol Protocol, IList<ISerializer> Serializers) : base(IsServerSide, Protocol, Serializers) { }

        /// <summary>
        /// A null TxEncryptKey marks the link as unencrypted, and a null RxDecryptKey leaves it
        /// without decryptors; each direction is set up independently.
        /// </summary>
        protected internal async Task<SocketLinkInfo> AddSocketLink(string RemoteHost, int RemotePort, Socket socket, Stream streamReader, Stream streamWriter, byte[] RxDecryptKey, byte[] TxEncryptKey)
        {
            SocketLinkInfo info = new SocketLinkInfo() { 
                RemoteHost = RemoteHost, RemotePort = RemotePort, LocalPort = socket.LocalEndPoint.GetPort(), Socket = socket, 
                NetReaderStream = streamReader, NetWriterStream = streamWriter, HasEncryption = TxEncryptKey != null, IsLoopback = socket.RemoteEndPoint.GetIPAddress().IsLoopbackEx(true), 
                NoDelayTransport = socket.NoDelay
            };

            if (TxEncryptKey != null)
            {
                info.Encryptor1 = GenerateEncryptor(TxEncryptKey);
                info.Encryptor2 = GenerateEncryptor(TxEncryptKey);
                // The starting nonce is a UInt64 read from a hash of the key plus the static salt,
                // then incremented by one, with the high word reset to zero. A peer whose receive
                // key equals this transmit key derives the same starting value.
                info.TxNonceCounter = (Hashing.ComputeSha512_Binary((TxEncryptKey.Concat(_keyHashSalt)).ToArray(), 4).ReadUInt64()) + 1ul;
                info.TxNonceCounterHigh = 0;
            }
            if (RxDecryptKey != null)
            {
                info.Decryptor1 = GenerateDecryptor(RxDecryptKey);
                info.Decryptor2 = GenerateDecryptor(RxDecryptKey);
                info.RxNonceCounter = (Hashing.ComputeSha512_Binary((RxDecryptKey.Concat(_keyHashSalt)).ToArray(), 4).ReadUInt64()) + 1ul;
                info.RxNonceCounterHigh = 0;
            }

            // Yields null rather than the half-registered info when _AddLink reports failure.
            return await _AddLink(info) ? info : null;
        }

        protected internal async Task RemoveSocketLink(Socket socket, string message)
        {
            var info = this.socketLink;
            if (info == null)
                return;

            // A call for a socket that no longer backs the current link returns without tearing
            // down the newer link.
            if (!ReferenceEquals(info.Socket, socket))
                return;
            await RemoveLink(info, message, false, false);
        }

        /// <summary>
        /// A closed link has a null socket, which counts as zero bytes available.
        /// </summary>
        protected override int rxDataAvailable(SocketLinkInfo info) => info.Socket?.Available ?? 0;

        protected override async ValueTask _OnDisposed()
        {
            await base._OnDisposed();

            try
            {
                // Exchange clears the field before disposing, so a repeated dispose finds null and
                // does nothing. A throw here is swallowed so the writer args are still released.
                Interlocked.Exchange(ref this.readerEventArgs, null)?.Dispose();
            }
            catch { }
            try
            {
                Interlocked.Exchange(ref this.writerEventArgs, null)?.Dispose();
            }
            catch { }
        }
    }
}

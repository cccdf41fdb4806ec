/*
 * Connects to a local named pipe as the client side of a channel. Connect enables connecting and
 * goes through _doConnect, which lets all callers share one running doConnectTask through
 * connectionTask. doConnectTask loops over getConnectedNamedPipe, which opens the pipe, swaps
 * 16-byte flag blocks with the server and sends the connection key; it then registers the pipe as
 * a link, runs client-side negotiation and calls Open. IsConnectionEnabled and IsPersistent decide
 * whether a failure ends the attempt or retries it after five seconds. Close clears
 * IsConnectionEnabled, and _OnClose starts a new connect only for persistent clients that are
 * still enabled and not disposed.
 */
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport;
using Welbelio.SPChannel.Transport.NamedPipes;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using TimeSpan = System.TimeSpan;

namespace Welbelio.SPChannel.Transport.NamedPipes
{

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Client : CommonNamedPipeConnection
    {
        /// <summary>
        /// Carries the handshaken pipe and its streams from getConnectedNamedPipe to doConnectTask.
        /// On this transport the reader, writer and net streams are all the pipe itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class connectedNamedPipeInfo
        {
            public NamedPipeClientStream NamedPipe;
            public Stream Netstream;
            public Stream ReaderStream;
            public Stream WriterStream;
            public bool isSideLink;
        }

        /// <summary>
        /// Holds the running connect attempt, or null when none runs. It is volatile because
        /// doConnectTask clears it from a continuation while _doConnect reads it under the lock.
        /// </summary>
        private volatile Task<bool> connectionTask;

        public bool IsConnectionEnabled { get; private set; }

        public bool IsConnecting
        {
            // True from the start of a connect attempt until the channel negotiates or opens. For
            // example, after Connect while the pipe is still waiting for the server, all three
            // terms hold.
            get { return (this.IsOpen == false) && (this.IsNegotiating == false) && (this.connectionTask != null); }
        }

        public override Task<bool> IsLoopbackAsync(bool FullDNSCheck = false, bool allowDocker0 = false)
        {
            // The pipe is opened on server ".", the local machine, so the link is reported as
            // loopback without any check, and neither argument is used.
            return Welbelio.TaskEx.True;
        }

        public NamedPipeOptions NamedPipeOptions = new NamedPipeOptions();
        public Client(string RemoteHost, string RemotePort, Protocol Protocol, IList<ISerializer> Serializers = null) : base(IsServerSide: false, Protocol, Serializers)
        {
            // RemotePort becomes the pipe name in getConnectedNamedPipe. A null, empty or
            // whitespace host or port throws ArgumentException, with the parameter name as its
            // message.
            if (string.IsNullOrWhiteSpace(RemoteHost)) throw new ArgumentException(nameof(RemoteHost));
            if (string.IsNullOrWhiteSpace(RemotePort)) throw new ArgumentException(nameof(RemotePort));

            this.RemoteHost = RemoteHost;
            this.RemotePort = RemotePort;
        }

        public Task<bool> Connect()
        {
            // Must be set before connecting, because doConnectTask and getConnectedNamedPipe stop
            // as soon as it is false.
            IsConnectionEnabled = true;
            return doConnect();
        }

        public Task Disconnect(string Reason = null)
        {
            return Close(Reason ?? "Client Disconnection Request");
        }

        public override Task Close(string Message)
        {
            // Cleared first, so running connect loops stop and _OnClose does not schedule a
            // reconnect for a deliberate close.
            IsConnectionEnabled = false;
            return base.Close(Message);
        }

        private Task<bool> doConnect()
        {
            return _doConnect(false);
        }
        private Task<bool> doConnectSideChannel()
        {
            return _doConnect(true);
        }
        private async Task<bool> _doConnect(bool sideChannel)
        {
            if (IsDisposed) return false;

            // A side-channel connect needs an open channel, and a main connect is already done
            // once the channel is open. Both tests run again inside the lock, since another caller
            // may have opened or disposed the channel in between.
            if ((sideChannel == true) && (IsOpen == false)) return false;
            if ((sideChannel == false) && (IsOpen == true)) return true;

            Task<bool> task;
            lock (this)
            {
                if (IsDisposed) return false;

                if ((sideChannel == true) && (IsOpen == false)) return false;
                if ((sideChannel == false) && (IsOpen == true)) return true;

                // Reuses the running attempt if there is one, so concurrent callers await the same
                // task instead of opening several pipes.
                task = this.connectionTask ?? doConnectTask();
                connectionTask = task;
            }

            return await task.ConfigureAwait(false);
        }
        private async Task<bool> doConnectTask()
        {
            NamedPipeLinkInfo newLink = null;

            try
            {
                // Yielding first makes this method hand its task back to _doConnect before doing
                // any work. The lock therefore stores the task in connectionTask before the
                // finally below can clear it.
                await Task.Delay(1).ConfigureAwait(false);

                while (true)
                {
                    try
                    {
                        newLink = null;

                        // Checked on every retry, so Close or Dispose ends the loop.
                        if ((IsDisposed == true) || (IsConnectionEnabled == false)) return false;

                        var connectionInfo = await getConnectedNamedPipe().ConfigureAwait(false);
                        // Null means no handshaken pipe. A non-persistent client gives up, while a
                        // persistent one waits five seconds and tries again.
                        if (connectionInfo == null)
                        {
                            if (IsPersistent == false) return false;
                            await Task.Delay(5000).ConfigureAwait(false);
                            continue;
                        }

                        newLink = await AddNamedPipeLink(connectionInfo.NamedPipe, connectionInfo.ReaderStream, connectionInfo.WriterStream);

                        // If negotiation fails, a non-persistent client removes the link and
                        // returns false. A persistent one throws into the catch below, which
                        // removes the link and retries after five seconds.
                        if (await PerformClientSideNegotiation(TimespanEx.FromSeconds(30)) == false)
                        {
                            LastConnectionError = "Negotiation failed";

                            if (IsPersistent == false) { await RemoveLink(newLink, "Negotiation failed"); newLink = null; return false; }
                            throw new Exception("Negotiation failed");
                        }

                        await Task.Delay(10).ConfigureAwait(false);

                        break;
                    }
                    catch
                    {
                        // Removes the link added in this pass, so the next retry starts without a
                        // stale link.
                        if (newLink != null) { await RemoveLink(newLink, "Connection failed"); newLink = null; }
                        if (IsPersistent == false) return false;
                        await Task.Delay(5000).ConfigureAwait(false);
                    }
                }

                // Reached only after a pipe is linked and negotiation has passed.
                await Open();

                // clear the connection task at this point, so user can close the channel
                connectionTask = null;

                await Task.Delay(100).ConfigureAwait(false);

                return true;
            }
            catch
            {
                // Catches failures outside the retry loop, such as from Open, and the attempt then
                // reports false.
                await RemoveLink(newLink, "Connection failed");
                return false;
            }
            finally
            {
                // Clears the shared attempt on every exit, including the early returns, so the
                // next Connect starts a fresh task.
                connectionTask = null;
            }
        }
        private async Task<connectedNamedPipeInfo> getConnectedNamedPipe()
        {
            NamedPipeClientStream _pipe = null;
            Stream _netstream = null;
            Stream _ReaderStream = null;
            Stream _WriterStream = null;

            bool isSideLink = false;

            try
            {
                // create pipe
                _pipe = new System.IO.Pipes.NamedPipeClientStream(serverName: ".",
                                                                  pipeName: RemotePort,
                                                                  direction: PipeDirection.InOut,
                                                                  options: PipeOptions.Asynchronous);

                LinkInfo linkinfo = GetConnectedLinkInfo();

                // Retries the connect while the client is enabled and not disposed. Each
                // ConnectAsync waits up to 30 seconds, and an exception is stored in
                // LastConnectionError; a non-persistent client then returns null, while a
                // persistent one waits five seconds.
                while ((IsDisposed == false) && (IsConnectionEnabled == true))
                {
                    try
                    {
                        await _pipe.ConnectAsync(timeout: TimespanEx.FromSeconds(30).MillisecondsI)
                                        .ConfigureAwait(false);

                        // A pipe that returns without being connected is retried after one second.
                        if (_pipe.IsConnected == false)
                        {
                            await Task.Delay(1000);
                            continue;
                        }

                        break;
                    }
                    catch (Exception __ex)
                    {
                        LastConnectionError = __ex.Message;

                        if (IsPersistent == false) return null;
                        await Task.Delay(millisecondsDelay: 5000).ConfigureAwait(false);
                    }
                }

                // Reached with an unconnected pipe when Close or Dispose ended the loop. The pipe
                // is disposed, and null tells doConnectTask that no link exists.
                if ((_pipe == null) || (_pipe.IsConnected == false))
                {
                    try { await _pipe.DisposeAsyncSafe(); } catch { }

                    return null;
                }

                _netstream = _pipe;

                // smooth negotiation - send client flags
                ClientFlags myFlags = ClientFlags.None;

                // Side channels (which are extra connections from remote server to our client) should set the IsSideLink flag
                if (isSideLink) myFlags |= ClientFlags.IsSideLink;

                // The 16-byte client block is 4 bytes of flags followed by 2 + 2 + 4 + 4 reserved
                // zero bytes. The server reads exactly this layout and writes the same layout
                // back.
                byte[] clientFlagsBytes = new byte[16];
                int index = 0; clientFlagsBytes.WriteUInt32(ref index, (uint)myFlags); // client flags
                clientFlagsBytes.WriteUInt16(ref index, 0); // reserved
                clientFlagsBytes.WriteUInt16(ref index, 0); // reserved
                clientFlagsBytes.WriteUInt32(ref index, 0); // reserved
                clientFlagsBytes.WriteUInt32(ref index, 0); // reserved

                _pipe.WriteAsync(clientFlagsBytes, 0, clientFlagsBytes.Length).IgnoreWarning();

                // smooth negotiation - recv server flags
                int srvsize = 12;
                // Holds 4 flag bytes plus 12 reserved, the 16 bytes the server sends. A short
                // read, a disconnect or an exception throws into the catch, which disposes the
                // pipe.
                byte[] serverFlagsBytes = new byte[4 + srvsize];
                if (await _reader(_pipe, _netstream, serverFlagsBytes, 0, serverFlagsBytes.Length, Timeout: TimespanEx.FromSeconds(30)).ConfigureAwait(false) == false) throw new Exception("Could not read server flags");
                // Consumes the server flags, so the next bytes on the pipe follow the handshake.
                int serIndex = 0; serverFlagsBytes.ReadUInt32(ref serIndex); // server flags

                _ReaderStream = _WriterStream = _netstream;

                // No TLS layer is used, so SslProtocol is cleared. Next the ConnectionKey is
                // written; the server reads it as 32 bytes and uses it to find an existing
                // ServerConnection, so a reconnect with the same key resumes that connection.
                SslProtocol = null;

                // submit connection key
                await _WriterStream.WriteAsync(ConnectionKey, 0, ConnectionKey.Length).ConfigureAwait(false);

                return new connectedNamedPipeInfo()
                {
                    NamedPipe = _pipe,

                    Netstream = _netstream,
                    ReaderStream = _ReaderStream,
                    WriterStream = _WriterStream,

                    isSideLink = isSideLink
                };
            }
            catch (Exception __ex)
            {
                // A handshake failure records its message, disposes whatever was created and
                // returns null. The stream variables may all refer to the pipe itself.
                LastConnectionError = __ex.Message;

                try { await _ReaderStream.DisposeAsyncSafe(); } catch { }
                try { await _WriterStream.DisposeAsyncSafe(); } catch { }
                try { await _netstream.DisposeAsyncSafe(); } catch { }
                try { await _pipe.DisposeAsyncSafe(); } catch { }

                return null;
            }
        }
        /// <summary>
        /// Reads exactly count bytes into buffer at offset, looping over partial reads. For
        /// example, with count 16 and a first read of 10, the next read asks for 6 bytes at offset
        /// + 10. Each read goes through AwaitEx with Timeout, 30 seconds by default; a zero-length
        /// read, a disconnected pipe or any exception returns false.
        /// </summary>
        private static async Task<bool> _reader(NamedPipeClientStream NamedPipe, Stream _stream, byte[] buffer, int offset, int count, TimespanEx? Timeout = null)
        {
            try
            {
                TimespanEx timeout = Timeout ?? TimespanEx.FromSeconds(30);

                int read = 0;
                while (read < count)
                {
                    int len = await _stream.ReadAsync(buffer, offset + read, count - read).AwaitEx(timeout);
                    if ((len <= 0) || (NamedPipe.IsConnected == false)) return false;

                    read += len;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override async ValueTask _OnClose(string Message)
        {
            // On close, the base handling runs first, then every link is dropped. For a persistent
            // client that was not closed through Close or Disconnect, a new connect then starts in
            // the background.
            await base._OnClose(Message);

            // remove this channel's links
            await RemoveAllLinks(Message);

            // try to reconnect
            if ((IsDisposed == false) && (IsConnectionEnabled == true) && (IsPersistent == true))
            {
                // spawn this to avoid deadlocks
                Welbelio.TaskEx.RunSafe(doConnect, true).IgnoreWarning();
            }
        }
    }
}

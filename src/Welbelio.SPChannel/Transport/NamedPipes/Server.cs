/*
 * Accepts named-pipe clients and maps each one to a ServerConnection. StartAsync launches
 * PortListenerEntryPoint, which loops: it creates a pipe instance, waits for a client, lets
 * ConnectionAccepter veto it and passes it to HandleNewConnection without awaiting.
 * HandleNewConnection swaps 16-byte flag blocks and reads a 32-byte client key, then reuses the
 * ServerConnection stored under that key or creates one. It replaces the connection's link,
 * negotiates, stores the connection in _Connections and opens it. StopAsync cancels the pending
 * wait so the loop ends, and onConnectionClosed removes only non-persistent connections, leaving
 * persistent ones for clients that reconnect with the same key.
 */
using Welbelio;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport;
using Welbelio.SPChannel.Transport.NamedPipes;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using static Welbelio.DebugEx;

namespace Welbelio.SPChannel.Transport.NamedPipes
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Server : IServer
    {
        /// <summary>
        /// Used as the pipe name for every server instance and as LocalPort and RemotePort of each
        /// connection.
        /// </summary>
        public string Port { get; private set; }
        private Protocol _Protocol;
        private IList<ISerializer> _Serializers;

        public event IServer.OnNewConnectionPrepareDelegate OnNewConnectionSetup;
        public event IServer.OnNewConnectionAcceptedDelegate OnConnectionAccepted;

        public delegate bool ConnectionAccepterDelegate(Server Server, NamedPipeServerStream NamedPipe);
        /// <summary>
        /// Optional veto, called with each connected pipe before any handshake. Returning false
        /// closes and disposes the pipe.
        /// </summary>
        public ConnectionAccepterDelegate ConnectionAccepter;

        /// <summary>
        /// Copied onto every connection that HandleNewConnection sets up, whether new or reused.
        /// </summary>
        public IConnection.NegiationHandlerDelegate Negotiator { get; set; }

        private CancellationTokenSource listenCancelation = null;

        private bool _IsRunning = false;
        public bool IsRunning { get { return _IsRunning; } }

        /// <summary>
        /// When more handshakes than this are pending, the listener waits for one to finish before
        /// accepting another.
        /// </summary>
        public int MaxCocurrentConnectionTasks = 1024;

        /// <summary>
        /// Connections keyed by the Base64 text of their 32-byte client key; 32 bytes give a
        /// 44-character key.
        /// </summary>
        private DictionaryTS<string, ServerConnection> _Connections = new DictionaryTS<string, ServerConnection>(true);

        public NamedPipeOptions NamedPipeOptions = new NamedPipeOptions();

        public Server(string Port, Protocol Protocol, IList<ISerializer> Serializers = null)
        {
            this.Port = Port;
            this._Protocol = Protocol;
            this._Serializers = Serializers;
        }

        public Task<bool> StartAsync()
        {
            lock (this)
            {
                // Marks the server running and starts the listener on the thread pool without
                // awaiting it, returning true at once. StopAsync later cancels the fresh
                // CancellationTokenSource.
                _IsRunning = true;

                listenCancelation = new CancellationTokenSource();

                TraceLog($"[SPC.Server] (socks) started on port {Port}");

                Task.Run(PortListenerEntryPoint);

                return TaskEx.True;
            }
        }
        public Task<bool> StopAsync(bool CloseAllChannels = false)
        {
            lock (this)
            {
                try
                {
                    // Returns false if the server is not running. Cancelling the token aborts the
                    // pending WaitForConnectionAsync; the listener logs that, waits one second and
                    // leaves its loop because _IsRunning is now false.
                    if (_IsRunning == false) return TaskEx.False;
                    _IsRunning = false;

                    try { listenCancelation.Cancel(); } catch { }
                }
                catch (Exception __ex)
                {
                    Assert(__ex, "[SPC.Server] Stop() failed");
                    return TaskEx.False;
                }
            }

            return TaskEx.True;
        }

        private async Task PortListenerEntryPoint()
        {
            try
            {
                // Pending HandleNewConnection tasks, kept only to limit how many run at once.
                HashSet<Task> connectionTasks = new HashSet<Task>();

                // Connections Heartbeat
                while (_IsRunning)
                {
                    // filter 
                    try
                    {
                        // Finished tasks are dropped before the limit is checked. With the default
                        // 1024, a 1025th pending task makes the loop wait for any one task to
                        // finish, and it then accepts anyway.
                        connectionTasks.RemoveWhere((t) => t.IsCompleted || t.IsCanceled || t.IsFaulted);

                        if (connectionTasks.Count > MaxCocurrentConnectionTasks)
                        {
                            TraceWarning($"[SPChannel.Server] More than {MaxCocurrentConnectionTasks} concurrent ongoing connection detected.. blocking accept..");
                            await Task.WhenAny(connectionTasks);
                        }
                    }
                    catch (Exception __ex)
                    {
                        Assert(__ex, "Unhandled exception while filtering connectionTasks");
                    }

                    // accept
                    try
                    {
                        // Creates a new instance on every pass. A value of -1 allows unlimited
                        // instances, so the next client can be awaited while earlier pipes are
                        // still handshaking.
                        var _pipe = new NamedPipeServerStream(pipeName: Port, direction: PipeDirection.InOut,
                                                              maxNumberOfServerInstances: -1,
                                                              transmissionMode: PipeTransmissionMode.Byte,
                                                              options: PipeOptions.Asynchronous);

                        await _pipe.WaitForConnectionAsync(listenCancelation.Token);

                        bool rejected = false;

                        // The accepter runs on the listener loop, so a slow accepter delays every
                        // later accept.
                        if (ConnectionAccepter != null)
                        {
                            if (ConnectionAccepter(this, _pipe) == false) rejected = true;
                        }

                        if (rejected == true)
                        {
                            try
                            {
                                // close socket - accepter rejected
                                _pipe.Close();
                                await _pipe.DisposeAsync();

                                continue;
                            }
                            catch { continue; }
                        }

                        // Not awaited, so the listener can go back to accepting while this pipe
                        // handshakes.
                        connectionTasks.Add(HandleNewConnection(_pipe));
                    }
                    catch (Exception __ex)
                    {
                        // Also reached when StopAsync cancels the wait. The one-second pause keeps
                        // repeated failures from spinning.
                        TraceErrorException(__ex);
                        await Task.Delay(1000);
                    }
                }
            }
            catch (Exception __ex)
            {
                Assert(__ex, "[SPC.Server] heartbeat error");
            }
        }

        /// <summary>
        /// Called after a new named pipe connection is accepted in the port listener. Sets up flags, key, negotiation, etc.
        /// </summary>
        private async Task HandleNewConnection(NamedPipeServerStream newNamedPipe)
        {
            // Stays null until the key is known, so the catch below removes a link only from a
            // connection that was found or created.
            ServerConnection connection = null;
            try
            {
                // allow new tasks in the port listener level to be created.
                await Task.Delay(1).ConfigureAwait(false);

                if (newNamedPipe.IsConnected == false) throw new Exception("[SPC.Server] new NamedPipeServerStream not connected?");

                // create network stream
                Stream _netstream = newNamedPipe;

                ServerFlags myFlags = ServerFlags.None;

                // smooth negotiation - send server flags
                byte[] serverFlagsBytes = new byte[16];
                // Uses the same 16-byte layout the client sends: 4 flag bytes, then 2 + 2 + 4 + 4
                // reserved zero bytes.
                int serIndex = 0; serverFlagsBytes.WriteUInt32(ref serIndex, (uint)myFlags); // server flags
                serverFlagsBytes.WriteUInt16(ref serIndex, 0); // reserved
                serverFlagsBytes.WriteUInt16(ref serIndex, 0); // reserved
                serverFlagsBytes.WriteUInt32(ref serIndex, 0); // reserved
                serverFlagsBytes.WriteUInt32(ref serIndex, 0); // reserved

                newNamedPipe.WriteAsync(serverFlagsBytes, 0, serverFlagsBytes.Length).IgnoreWarning();

                // smooth negotiation - read client flags
                int clisize = 12;
                // Holds 4 flag bytes plus 12 reserved. Each read below waits up to 30 seconds, and
                // any failure throws to the catch, which closes the pipe.
                byte[] clientFlagsBytes = new byte[4+clisize];

                if (await _reader(newNamedPipe, _netstream, clientFlagsBytes, 0, clientFlagsBytes.Length, timeout: TimespanEx.FromSeconds(30)).ConfigureAwait(false) == false)
                {
                    throw new Exception("Could not read client flags");
                }
                int cliIndex = 0; ClientFlags clientFlags = (ClientFlags)clientFlagsBytes.ReadUInt32(ref cliIndex); // client flags

                Stream _netWriterStream = _netstream;
                Stream _netReaderStream = _netstream;

                // The 32 bytes after the flags are the client's connection key, which identifies
                // the client across reconnects.
                byte[] clientKeyBin = new byte[32];
                if (await _reader(newNamedPipe, _netReaderStream, clientKeyBin, 0, clientKeyBin.Length).ConfigureAwait(false) == false)
                {
                    throw new Exception("Could not read client key");
                }
                string clientKey = Convert.ToBase64String(clientKeyBin);

                bool isNewConnection = true;
                // A known key means the client is reconnecting, so its existing ServerConnection
                // and that connection's state are reused instead of creating a new one.
                if (_Connections.TryGetValue(clientKey, out connection) == true)
                {
                    isNewConnection = false;
                }
                else
                {
                    // create new ServerConnection
                    connection = new ServerConnection(this, _Protocol, _Serializers);
                }

                if (connection == null) throw new Exception("Null connection detected");

                // ----- ALLOW NO MultiLinks!
                if (connection.ConnectedLinkCount() > 0)
                {
                    // previous socket still active
                    await connection.RemoveAllLinks("no multilinks allowed, terminating old connections");
                }

                // await is not allowed inside a lock, so the link is added with a blocking Wait.
                // The lock keeps another handshake for the same connection from changing the key,
                // negotiator, endpoint fields or link at the same time.
                lock (connection)
                {
                    connection.ConnectionKey = clientKeyBin;
                    connection.SslProtocol = null;

                    // global negotiator
                    connection.Negotiator = Negotiator;

                    // set LocalHost / LocalPort / RemoteHost / RemotePort
                    try
                    {
                        // Named pipes carry no addresses, so both hosts are the local machine "."
                        // and both ports are the pipe name.
                        connection.LocalHost = ".";
                        connection.LocalPort = Port;
                        connection.RemoteHost = ".";
                        connection.RemotePort = Port;
                    }
                    catch { }


                    connection.AddNamedPipeLink(newNamedPipe, _netReaderStream, _netWriterStream).Wait();
                }

                if (isNewConnection == true) // call this only once!
                {
                    // new ServerConnection - prepare!
                    try
                    {
                        OnNewConnectionSetup?.Invoke(this, connection);
                    }
                    catch { }
                }

                // Negotiations BEFORE Open()
                // if negotiation fails close the connection
                if (await connection.PerformServerSideNegotiation(TimespanEx.FromSeconds(30), IsNewConnection: isNewConnection) == false)
                {
                    // failed!
                    throw new Exception("Negotiation Rejected");
                }

                Thread.Sleep(10);
                // The connection is stored only after negotiation succeeds, so a rejected new
                // client leaves no entry under its key.
                _Connections.ForceAdd(clientKey, connection);

                // call OnConnectionAccepted when a new connection is about to be established
                try
                {
                    // Receives isNewConnection, so handlers can tell a reconnect of a stored
                    // connection from a first connect.
                    OnConnectionAccepted?.Invoke(this, connection, isNewConnection);
                }
                catch { }

                await connection.Open(); // go go go!

                TraceLog($"[SPC.Server] new connection from {connection.RemotePort}");

                await Task.Delay(100).ConfigureAwait(false);
            }
            catch (Exception __ex)
            {
                // On any failure, this pipe's link is removed from the connection if the
                // connection still holds it, and the pipe is closed and disposed.
                TraceError($"[SPC.Server] Failed setting up new connection from {newNamedPipe} ({__ex.Message})");

                // close failed connection
                try { await(connection?.RemoveNamedPipeLink(newNamedPipe, $"exception:{__ex.Message}")??Task.CompletedTask); } catch { }
                try { newNamedPipe.Close(); } catch { }
                try { await newNamedPipe.DisposeAsyncSafe(); } catch { }
            }
        }

        internal void onConnectionClosed(ServerConnection connection, string Message)
        {
            // Called by ServerConnection on close. Only non-persistent connections with a key are
            // removed and disposed; persistent ones stay in _Connections, so a client sending the
            // same key resumes them.
            try
            {
                if (connection == null) return;
                if ((connection.IsPersistent == false) && (connection.ConnectionKey != null) && (connection.ConnectionKey.Length > 0))
                {
                     string key = Convert.ToBase64String(connection.ConnectionKey);
                    _Connections.Remove(key);

                    try
                    {
                        connection.Dispose();
                    }
                    catch { }
                }
            }
            catch (Exception __ex)
            {
                Assert(__ex, "Unknown exception in onConnectionClosed()");
            }
        }

        private static async Task<bool> _reader(NamedPipeServerStream NamedPipe, Stream _stream, byte[] buffer, int offset, int count, TimespanEx? timeout = null)
        {
            // Performs the same exact-count read as the client: it loops over partial reads and
            // returns false on a zero-length read, a disconnected pipe or any exception. The
            // timeout defaults to 30 seconds.
            try
            {
                TimespanEx _timeout = timeout ?? TimespanEx.FromSeconds(30);
                int read = 0;
                while (read < count)
                {
                    int len = await _stream.ReadAsync(buffer, offset + read, count - read).AwaitEx(_timeout);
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

        ~Server()
        {
            // The finalizer cancels the listener if the server is still marked running. Exceptions
            // are logged instead of escaping the finalizer.
            try
            {
                StopAsync(CloseAllChannels: true);
            }
            catch (Exception __ex)
            {
                TraceError(__ex, "[SPC.Server] destructor caught unhandled exception");
            }
        }
    }
}

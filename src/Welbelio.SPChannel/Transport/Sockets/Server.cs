/*
 * Runs a TCP server that accepts sockets, filters them, and runs a handshake on each one before
 * attaching it as a link to a logical connection. StartAsync binds listening sockets into
 * masterSockets, and doStartAsync starts one accept loop per socket plus a monitor loop. The
 * accept loop screens each socket and hands it to HandleNewConnection. That method exchanges flag
 * packets, picks a security mode (none, SSL, or asymmetric key exchange plus AES-GCM), and reads a
 * 32-byte client id key. It then reuses or creates a ServerConnection in _Connections, keyed by
 * the base64 of that id key. StopAsync clears masterSockets and _IsRunning to end the loops, and
 * ServerConnection calls onConnectionClosed/onConnectionDisposed to drop entries.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using Welbelio.SPChannel.Exceptions;



namespace Welbelio.SPChannel.Transport.Sockets
{
    /// <summary>
    /// Key material is prepared once in the constructor, and a Start overload must be called before
    /// any socket is accepted.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Server : IServer
    {
        /// <summary>
        /// Bounds each handshake step (each flag or key read, the SSL authentication and
        /// server-side negotiation) at 120 seconds.
        /// </summary>
        static readonly TimespanEx connectionStepTimeout = TimespanEx.FromSeconds(120);


        /// <summary>
        /// Passed unchanged to every ServerConnection created in HandleNewConnection.
        /// </summary>
        private Protocol _Protocol;
        private IList<ISerializer> _Serializers;
        /// <summary>
        /// The constructor requires a certificate when SSL is set. HandleNewConnection advertises
        /// SSL and RSA_AES only when the certificate or private key they need is present.
        /// </summary>
        public readonly SecurityModes SecurityMode;
        /// <summary>
        /// StartAsync(start_port, count) overwrites this with the port that was actually bound.
        /// </summary>
        public int Port { get; private set; }
        /// <summary>
        /// Invoked in HandleNewConnection with the remote IP as a string, before the flag exchange.
        /// Returning false throws there, which closes the socket.
        /// </summary>
        public delegate bool OnNewSocketConnectionFilterDelegate(Server Server, string RemoteEndpointIP);
        public OnNewSocketConnectionFilterDelegate OnNewSocketConnectionFilter;

        /// <summary>
        /// Invoked in the accept loop with the raw socket, before any handshake. Returning false
        /// closes and disposes the socket.
        /// </summary>
        public delegate bool ConnectionAccepterDelegate(Server Server, Socket socket);
        public ConnectionAccepterDelegate ConnectionAccepter;

        /// <summary>
        /// Compared against Network.IsLoopback in the accept loop. It is checked only after the
        /// private-address test passes.
        /// </summary>
        public bool AllowOnlyLocalConnections;
        /// <summary>
        /// Checked first in the accept loop. An address passes if it is loopback or private.
        /// </summary>
        public bool AllowOnlyPrivateConnections;
        /// <summary>
        /// Passed to both loopback checks in the accept loop, so that interface can count as
        /// loopback.
        /// </summary>
        public bool TreatDocker0AsLocalConnection;
        /// <summary>
        /// Makes HandleNewConnection advertise both Encryption_None and Encryption_RSA_AES for
        /// every client.
        /// </summary>
        public bool AllowUnencryptedConnections;
        /// <summary>
        /// Same as AllowUnencryptedConnections, but only for clients that IsLoopbackAsync reports
        /// as loopback.
        /// </summary>
        public bool AllowUnencryptedForLocalConnections;

        /// <summary>
        /// The flag packet is 1040 bytes: flags at offset 0, padding, then at this offset the flags
        /// again followed by 12 zero bytes.
        /// </summary>
        internal const int InitPacketPaddingSize = 1024;
        private X509Certificate2 _certificate;

        /// <summary>
        /// When enabled, non-loopback IPs that reconnect too often are rejected in
        /// HandleNewConnection.
        /// </summary>
        public bool IsReconnectionThrottleEnabled = false;


        /// <summary>
        /// One bookkeeping record per remote IP string, held in reconnectThrottleBookKeeper.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class ReconnectionBookkeepEntry
        {
            /// <summary>
            /// Set when the entry is created, to 100 ms past the current time.
            /// </summary>
            public DateTime ConnectionTimestamp;
            /// <summary>
            /// Incremented with Interlocked, because several HandleNewConnection tasks can hit the
            /// same entry.
            /// </summary>
            public int Connections;
        }

        /// <summary>
        /// Entries older than ReconnectionThrottleTimeout are removed on every new connection, even
        /// with throttling off.
        /// </summary>
        private DictionaryTS<string, ReconnectionBookkeepEntry> reconnectThrottleBookKeeper = new DictionaryTS<string, ReconnectionBookkeepEntry>();
        /// <summary>
        /// With the defaults, an IP's 101st connection is rejected if less than 2 s has passed
        /// since its entry's timestamp.
        /// </summary>
        public TimeSpan ReconnectionThrottleTimeout = TimeSpan.FromSeconds(2);
        public int ReconnectionThrottleAfterConnectionCount = 100;



        /// <summary>
        /// Traces are emitted when this is at or below the message's level. It is copied to each
        /// new ServerConnection.
        /// </summary>
        public LogLevel LogLevel { get; set; } = LogLevel.Debug;
        /// <summary>
        /// Raised only for a newly created logical connection, after its link is added and before
        /// negotiation. Handler exceptions are swallowed.
        /// </summary>
        public event IServer.OnNewConnectionPrepareDelegate OnNewConnectionSetup;
        /// <summary>
        /// Raised after negotiation succeeds and the connection is stored in _Connections, with a
        /// flag saying whether it is new. Handler exceptions are swallowed.
        /// </summary>
        public event IServer.OnNewConnectionAcceptedDelegate OnConnectionAccepted;
        /// <summary>
        /// Copied onto each connection before its socket link is added.
        /// </summary>
        public IConnection.NegiationHandlerDelegate Negotiator { get; set; }

        /// <summary>
        /// Set only by the constructor. The constructor rejects a certificate that has no private
        /// key.
        /// </summary>
        public X509Certificate2 Certificate
        {
            get { return _certificate; }
        }

        /******************************************************************************/

        private readonly HashSetTS<Socket> masterSockets = new HashSetTS<Socket>();

        /// <summary>
        /// Applies per listener socket. Once more than this many handshakes are in flight, the
        /// accept loop waits for one to finish.
        /// </summary>
        public int MaxCocurrentConnectionTasks = 5000;
        /// <summary>
        /// Set by doStartAsync and cleared by StopAsync. The accept and monitor loops poll it to
        /// know when to exit.
        /// </summary>
        public bool IsRunning { get { return _IsRunning; } }
        bool _IsRunning = false;

        /// <summary>
        /// Holds the ConnectionMonitorEntryPoint task started by doStartAsync.
        /// </summary>
        private Task ConnectionMonitorTask;

        #region key-mngmnt
        //binary keys & lengths

    public byte[] PublicKey
{
	// Null when only a certificate is given, because no key pair is derived or generated then.
	get { return publicKey; }
}
/// <summary>
/// Exported from the user-supplied private key, or produced along with privateKey when a key pair
/// is generated.
/// </summary>
byte[] publicKey;
/// <summary>
/// A 4-byte length followed by the key bytes. It is sent to RSA_AES clients unless fingerprint-only
/// mode applies.
/// </summary>
byte[] publicKeyWithLength;

/// <summary>
/// Decrypts the client's AES key and signs the exchanged keys during the RSA_AES handshake.
/// </summary>
byte[] privateKey;
/// <summary>
/// Selects between the RSA and ECDSA calls for trial encryption, decryption and signing.
/// </summary>
Welbelio.Cryptography.Asymmetric.Algorithm privateKeyAlgo;
/// <summary>
/// SHA-256 of publicKey, so 32 bytes. It is also stored with a 4-byte length prefix.
/// </summary>
byte[] publicKeyFingerprint;
byte[] publicKeyFingerprintWithLength;

/// <summary>
/// Fingerprint-only mode is used only when this is true. A generated key is always sent in full.
/// </summary>
bool IsPrivateKeyProvidedByUser;

/// <summary>
/// Exact number of bytes read from the client as its encrypted AES key.
/// </summary>
int clientEncryptedRSAKeySize;
		/// <summary>
		/// Takes effect only when a private key was supplied to the constructor.
		/// </summary>
		public bool ExchangePublicKeyFingerprintOnly = false;
		
		#endregion

		/******************************************************************************/

		private DictionaryTS<string, ServerConnection> _Connections = new DictionaryTS<string, ServerConnection>(true);

        /// <summary>
        /// BindIP, TxTimeout, BufferSize and NoDelay from this are read by bind and
        /// HandleNewConnection.
        /// </summary>
        public SocketOptions SocketOptions = SocketOptions.Defaults;
        /// <summary>
        /// PrivateKey is base64 text. Convert.FromBase64String throws FormatException on malformed
        /// input.
        /// </summary>
        public Server(int Port, Protocol Protocol, SecurityModes SecurityMode, X509Certificate2? Certificate = null, IList<ISerializer>? Serializers = null, string PrivateKey = null)
        {
            this.Port = Port;
            this._Protocol = Protocol;
            this.SecurityMode = SecurityMode;
            this._Serializers = Serializers;
            this._certificate = Certificate;

            this.privateKey = string.IsNullOrWhiteSpace(PrivateKey) ? null : System.Convert.FromBase64String(PrivateKey);
            // A value that decodes to zero bytes is treated like no key.
            if (privateKey != null && privateKey.Length == 0) privateKey = null;
            if (privateKey != null)
            {
                IsPrivateKeyProvidedByUser = true;
                // The public key is derived from the private key, so a later handshake can send it
                // without extra input.
                privateKeyAlgo = Welbelio.Cryptography.Tools.GetAsymmetricAlgorithm(privateKey);
                if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.RSA)
                {
                    this.publicKey = Welbelio.Cryptography.Asymmetric.RSA.ExportPublicKey(Welbelio.Cryptography.Asymmetric.RSA.LoadParameters(privateKey, true));
                }
                else if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.ECDSA)
                {
                    this.publicKey = Welbelio.Cryptography.Asymmetric.ECDSA.ExportPublicKey(Welbelio.Cryptography.Asymmetric.ECDSA.LoadParameters(privateKey, true));
                }
                else
				{
					throw new Exception("Unknown private key encryption algorithm");
				}
            }

            // A certificate is refused unless it carries its private key, because SSL server
            // authentication needs it.
            if (Certificate != null && !Certificate.HasPrivateKey)
            {
                DebugEx.Assert("No private key found in certificate");
                throw new Exception("No private key found in certificate");
            }
            if (SecurityMode.HasFlag(SecurityModes.SSL) && Certificate == null)
            {
                DebugEx.Assert("No valid Certificate provided for SecurityModes.SSL");
                throw new Exception("No valid Certificate provided for SecurityModes.SSL");
            }

            // With neither a certificate nor a private key, an RSA-2048 pair is generated so
            // RSA_AES stays possible. With only a certificate, privateKey stays null and RSA_AES
            // is never advertised.
            if (Certificate == null && privateKey == null)
            {
                privateKeyAlgo = Welbelio.Cryptography.Asymmetric.Algorithm.RSA;
                IsPrivateKeyProvidedByUser = false;
                Welbelio.Cryptography.Asymmetric.RSA.GenerateKeyPair(Welbelio.Cryptography.Asymmetric.RSA.KeySizes.RSA_2048, out this.publicKey, out this.privateKey);
            }

            // The length prefix is written with WriteInt32 at offset 0, so the client can read a
            // key of any size.
            if (this.publicKey != null)
            {
                this.publicKeyWithLength = new byte[4 + this.publicKey.Length];
                publicKeyWithLength.WriteInt32(0, this.publicKey.Length);
                Buffer.BlockCopy(this.publicKey, 0, this.publicKeyWithLength, 4, this.publicKey.Length);

                this.publicKeyFingerprint = Welbelio.Cryptography.Hashing.ComputeSha256_Binary(publicKey, 0);

                this.publicKeyFingerprintWithLength = new byte[4 + this.publicKeyFingerprint.Length];
                publicKeyFingerprintWithLength.WriteInt32(0, this.publicKeyFingerprint.Length);
                Buffer.BlockCopy(this.publicKeyFingerprint, 0, this.publicKeyFingerprintWithLength, 4, this.publicKeyFingerprint.Length);
            }

            // 32 is a placeholder. Without a private key, RSA_AES is never offered, so this size
            // is never read.
            if (this.privateKey == null)
            {
                clientEncryptedRSAKeySize = 32;
            }
            else
            {
                // Encrypts 32 zero bytes with the server's own public key, only to learn the
                // ciphertext length. For RSA-2048 the ciphertext is 256 bytes, which is then the
                // size the handshake reads from the client.
                var te = new byte[32]; // enough for now
				if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.RSA)
				{
					te = Welbelio.Cryptography.Asymmetric.RSA.RSAEncrypt(publicKey, te);
				}
				else if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.ECDSA)
				{
					te = Welbelio.Cryptography.Asymmetric.ECDSA.Encrypt(publicKey, te);
				}
				else
				{
					throw new Exception("Unknown private key encryption algorithm");
				}
				clientEncryptedRSAKeySize = te.Length;
            }
        }



        /// <summary>
        /// Binds only this.Port, across all configured bind addresses.
        /// </summary>
        public Task<bool> StartAsync()
        {
            lock (this)
            {
                var local_listeners = bind(this.Port, 1, this.SocketOptions, out _);
                
                masterSockets.AddFromSource(local_listeners);

                return doStartAsync();
            }
        }

        /// <summary>
        /// Scans start_port through start_port + count - 1 and keeps the first port on which any
        /// address binds.
        /// </summary>
        public Task<bool> StartAsync(int start_port, int count)
        {
            lock (this)
            {
                List<Socket> listeners = bind(start_port, count, this.SocketOptions, out int port);
                this.Port = port;

                masterSockets.AddFromSource(listeners);

                return doStartAsync();
            }
        }

        /// <summary>
        /// Accepts a socket bound elsewhere. A null socket is ignored, and doStartAsync then throws
        /// if masterSockets is empty.
        /// </summary>
        public Task<bool> StartAsync(Socket onSocket)
        {
            lock (this)
            {
                if (onSocket != null)
                    masterSockets.Add(onSocket);

                return doStartAsync();
            }
        }

        /// <summary>
        /// Shared by all StartAsync overloads. Callers hold the same lock, and C# lock is reentrant
        /// on one thread.
        /// </summary>
        private Task<bool> doStartAsync()
        {
            lock (this)
            {
                // A failed bind surfaces here as an exception, not as a false result.
                if (masterSockets.Count == 0) throw new Exception("could not bind socket listener");

                _IsRunning = true;

                if (LogLevel <= LogLevel.Information)
                {
                    DebugEx.TraceLog($"[SPC.Server/{Port}] (socks) started on port " + Port + "  (Secure=" + (_certificate != null).ToStringInvariant() + ")", false);
                }


                // One fire-and-forget accept loop is started for each socket currently in
                // masterSockets.
                foreach (var sock in masterSockets)
                    Task.Run(() => { return PortListenerEntryPoint(sock); });
                ConnectionMonitorTask = Task.Run(ConnectionMonitorEntryPoint);

                // Completes immediately with true. The listeners keep running in the background.
                return TaskEx.True;
            }
        }


        /// <summary>
        /// Returns false when the server is not running or clearing the sockets fails.
        /// </summary>
        public async Task<bool> StopAsync(bool CloseAllChannels = false)
        {
            IEnumerable<Socket> sockets_to_close = null;
            lock (this)
            {
                try
                {
                    if (!_IsRunning)
                        return false;
                    _IsRunning = false;

                    // Removing the sockets makes each accept loop exit at its next
                    // masterSockets.Contains check.
                    sockets_to_close = masterSockets.GetAndClear();
                }
                catch (Exception e)
                {
                    DebugEx.Assert(e, $"[SPC.Server/{Port}] Stop() failed");
                    return false;
                }
            }


            // The sockets are closed after leaving the lock, because await is not permitted inside
            // a lock statement. Closing a socket makes its pending AcceptAsync throw, and that
            // error is not logged once IsRunning is false.
            if(sockets_to_close != null)
				foreach (var i in sockets_to_close)
				{
					await i.CloseAndDisposeAsync();
				}

			// Only with CloseAllChannels are the logical connections disposed. A snapshot of the
			// values is used while disposal may alter the dictionary.
			if (CloseAllChannels)
				foreach (var con in _Connections.Values.ToArray())
				{
					if (con != null)
						await con.DisposeAsyncSafe();
				}


			return true;
        }



        /// <summary>
        /// Accept loop for one listening socket. Every error inside the loop is logged and the loop
        /// continues; only stopping or losing its socket ends it.
        /// </summary>
        private async Task PortListenerEntryPoint(Socket _sock)
        {
            try
            {
				// Tracks this listener's unfinished HandleNewConnection tasks, which enforces
				// MaxCocurrentConnectionTasks.
				var connectionTasks = new HashSet<Task>();

				if (_sock == null)
                    return;
                try
                {
                    // Starts listening with a backlog of 128, which also covers a socket passed to
                    // StartAsync(Socket) that is not yet listening.
                    _sock.Listen(128);
				}
                catch (Exception e)
                {
                    DebugEx.TraceError(e, $"[SPC.Server/{Port}] Lister() error");
                    return;
                }



                while (_IsRunning)
                {
                    if (!masterSockets.Contains(_sock))
                        return;

                    try
                    {
						// Drops finished tasks first, so the count reflects only handshakes still
						// running.
						connectionTasks.RemoveWhere(t => t.IsCompleted || t.IsCanceled || t.IsFaulted);

						if(connectionTasks.Count > MaxCocurrentConnectionTasks)
						{
							if (LogLevel <= LogLevel.Warning)
								DebugEx.TraceWarning($"[SPChannel.Server] More than {MaxCocurrentConnectionTasks} concurrent ongoing connection detected.. blocking accept..");
							// Accepting resumes after any one task completes. With the default of
							// 5000, this happens when 5001 are in flight.
							await Task.WhenAny(connectionTasks);
						}

					}
					catch (Exception e)
					{
						DebugEx.Assert(e, "Unhandled exception while filtering connectionTasks");
					}

                    try
                    {
                        var newsocket = await _sock.AcceptAsync();
                        if (newsocket == null)
                        {
                            DebugEx.TraceError("Null socket returned from AcceptAsync()");
                            // Waits 5 s after a null accept before trying again.
                            await Task.Delay(5000);
                            continue;
                        }

                        bool closeNewConnection = false;
                        var remoteIP = newsocket.RemoteEndPoint.GetIPAddress();
                        var _conFilter = ConnectionAccepter;
                        // Checked in order: private filter, then local filter, then
                        // ConnectionAccepter. The first rejection wins.
                        if (AllowOnlyPrivateConnections && !remoteIP.IsLoopbackEx(TreatDocker0AsLocalConnection) && !remoteIP.IsPrivate())
                        {
                            //social connection not accepted
                            DebugEx.TraceLog($"Connection from {remoteIP} on port {this.Port} rejected! (Only private connections allowed)");
                            closeNewConnection = true;
                        }
                        else if (AllowOnlyLocalConnections && !Welbelio.Tools.Network.IsLoopback(remoteIP, TreatDocker0AsLocalConnection))
                        {
                            //social connection not accepted
                            DebugEx.TraceLog($"Connection from {remoteIP} on port {this.Port} rejected! (Only local connections allowed)");
                            closeNewConnection = true;
                        }
                        else if (_conFilter != null && !_conFilter(this, newsocket))
                        {
                            //filter connection
                            DebugEx.TraceLog($"Connection from {remoteIP} on port {this.Port} rejected! (by accept() filter)");
                            closeNewConnection = true;
                        }

                        if (closeNewConnection)
                        {
                            // Close and Dispose each run on the thread pool and are waited for up
                            // to 5 s, so a rejection can hold this loop for up to 10 s.
                            Task.Run(() => { try { newsocket.Close(); } catch { } }).Wait(5000);
                            Task.Run(() => { try { newsocket.Dispose(); } catch { } }).Wait(5000);
                            continue;
                        }


                        // The handshake is not awaited, so one slow client does not block further
                        // accepts.
                        connectionTasks.Add(HandleNewConnection(newsocket));
                    }
                    catch (Exception e)
                    {
                        // After StopAsync the expected accept failure is swallowed silently. While
                        // running, errors are logged and the loop pauses 1 s.
                        if (this.IsRunning)
                        {
                            if (LogLevel <= LogLevel.Error)
                                DebugEx.TraceErrorException(e);
                            await Task.Delay(1000);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, $"[SPC.Server/{Port}] heartbeat error");
            }
        }

        /// <summary>
        /// Returns null when nothing binds. On success, port is the bound port.
        /// </summary>
        static List<Socket> bind(int start_port, int count, SocketOptions socketOptions, out int port, bool listen = true)
        {
            // Collects ports that already have active TCP listeners on this host. Any failure
            // yields an empty set, so every port is then tried.
            static HashSet<int> get_active_ports()
            {
                var ret = new HashSet<int>();
                try
                {
                    var _properties = IPGlobalProperties.GetIPGlobalProperties();
                    var connections = _properties.GetActiveTcpListeners();
                    foreach (var c in connections)
                        ret.Add(c.Port);
                }
                catch { } //ignore exceptions
                return ret;
            }

            var ret = new List<Socket>();
            // No BindIP means IPAddress.Any, one entry is used as is, and several entries are
            // de-duplicated through a HashSet.
            var ips = socketOptions.BindIP == null || socketOptions.BindIP.Length == 0
                ? [ IPAddress.Any ] :
                  socketOptions.BindIP.Length == 1 ?
                  [ socketOptions.BindIP[0] ]
                : new HashSet<IPAddress>(socketOptions.BindIP?.ToHashSetOrNull() ?? new HashSet<IPAddress>() { IPAddress.Any });

            HashSet<int> _reservedPorts = get_active_ports();

            port = 0;
            // For example, with start_port 8000 and count 3: 8000 is skipped if already listening,
            // and if any address binds on 8001 the scan stops with port = 8001.
            for (int n = 0; n < count; n++)
            {
                port = start_port + n;
                if (_reservedPorts.Contains(port))
                    continue;

                foreach (var ip in ips)
                {
                    // Null addresses in BindIP are skipped.
                    if (ip is null)
                        continue;
                    Socket newsocket = null;
                    try
                    {
                        newsocket = new Socket(SocketType.Stream, ProtocolType.Tcp);

                        newsocket.Bind(new IPEndPoint(ip, port));
                        if (listen)
                            newsocket.Listen();
                        ret.Add(newsocket);
                    }
                    catch
                    {
                        // A failed bind on one address is cleaned up and the scan continues with
                        // the next address.
                        try { newsocket.Close(0); } catch { };
                        try { newsocket.Dispose(); } catch { }
                        continue;
                    }
                }

                // Stops at the first port where at least one address bound. Addresses that failed
                // on that port are left out.
                if (ret.Count > 0)
                    break; //success binding full range scan
            }

            if (ret.Count == 0)
            {
                // Reports the failed range. On this path port holds the last port tried.
                DebugEx.Assert($"[SPC.Server/{port}] Failed to bind to '{string.Join(',', ips)}' on port {start_port}:{start_port + count}");
                return null;
            }

            return ret;
        }











        /// <summary>
        /// Handshake steps, in order: socket setup, filter and throttle, flag exchange, mode
        /// selection, mode setup, reading the client id key, then attach, negotiate, register and
        /// open. On any exception, the catch block closes the socket and disposes a newly created
        /// connection.
        /// </summary>
        private async Task HandleNewConnection(Socket newsocket)
        {
            ServerConnection connection = null;
            Stream _netstream = null;
            bool isNewConnection = true;
            try
            {
                string remote_ip = newsocket.RemoteEndPoint.GetIPAddress().ToStringEx();


				// A zero TxTimeout falls back to a 60 s send timeout.
				newsocket.SendTimeout = (this.SocketOptions.TxTimeout.IsZero ? TimespanEx.FromSeconds(60) : this.SocketOptions.TxTimeout).MillisecondsI;
                newsocket.NoDelay = true;
                if (this.SocketOptions.BufferSize.HasValue && EnvironmentEx.IsRunningOnWindows)
                {
                    // On Windows, a configured buffer size is clamped to 4 KiB–512 KiB, so 1 MiB
                    // becomes 512 KiB.
                    newsocket.ReceiveBufferSize = newsocket.SendBufferSize = this.SocketOptions.BufferSize.Value.Clamp(4 * 1024, 512 * 1024);
                }

                // The loopback result exempts the client from throttling and enables
                // AllowUnencryptedForLocalConnections.
                bool isLoopback = await Welbelio.Tools.Network.IsLoopbackAsync(remote_ip);

                await Task.Yield();

                if (OnNewSocketConnectionFilter is not null && OnNewSocketConnectionFilter(this, remote_ip) == false)
                {
                    throw new Exception($"[SPC.Server/{Port}] Connection from {remote_ip} closed from user filter");
                }

                // Loopback clients are never throttled.
                if (this.IsReconnectionThrottleEnabled && !isLoopback)
                { //only scan remote connections
                    TimeSpan? throttledTimespan = null;
                    try
                    {
                        var entry = this.reconnectThrottleBookKeeper.TryGetOrDefault(remote_ip);
                        if (entry == null)
                        {
                            // The first connection from an IP creates its entry with a count of 1.
                            entry = new ReconnectionBookkeepEntry { ConnectionTimestamp = DateTime.Now + TimeSpan.FromMilliseconds(100), Connections = 1 };
                            this.reconnectThrottleBookKeeper.ForceAdd(remote_ip, entry);
                        }
                        else
                        {

                            // Throttling applies only after the count passes
                            // ReconnectionThrottleAfterConnectionCount.
                            if (Interlocked.Increment(ref entry.Connections) > this.ReconnectionThrottleAfterConnectionCount)
                            {
                                // The elapsed time is measured from the entry's creation
                                // timestamp.
                                var _repeatConnectionTimespan = DateTime.Now - entry.ConnectionTimestamp;

                                if (_repeatConnectionTimespan < this.ReconnectionThrottleTimeout)
                                {
                                    throttledTimespan = _repeatConnectionTimespan;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (LogLevel <= LogLevel.Warning)
                            DebugEx.TraceWarning(e, $"[SPC.Server/{Port}] Reconnection throttle exception");
                    }
                    // Throwing here sends control to the catch block, which closes the socket.
                    if (throttledTimespan.HasValue)
                        throw new Exception($"[SPC.Server/{Port}] Connection from {remote_ip} closed due to reconnection throttle ({throttledTimespan.Value.Seconds} sec)");
                }
                // remove old entries
                this.reconnectThrottleBookKeeper.RemoveWhere(e => DateTime.Now - e.Value.ConnectionTimestamp > this.ReconnectionThrottleTimeout);



                // The stream owns the socket, so disposing the stream closes the socket too.
                _netstream = new NetworkStream(newsocket, true);
                ServerFlags serverFlags = ServerFlags.None;
                // Tells the client to expect only a fingerprint. The client must already know the
                // full key to use it.
                if (IsPrivateKeyProvidedByUser && publicKey != null && ExchangePublicKeyFingerprintOnly)
                    serverFlags |= ServerFlags.ExchangePubliKeyFingerprintOnly;
                // The non-short-circuit & gives the same result as && on two bools here.
                if (AllowUnencryptedConnections || (AllowUnencryptedForLocalConnections & isLoopback))
                    serverFlags |= ServerFlags.Encryption_None | ServerFlags.Encryption_RSA_AES;
                if (this.SecurityMode.HasFlag(SecurityModes.None))
                    serverFlags |= ServerFlags.Encryption_None;
                if (this.SecurityMode.HasFlag(SecurityModes.SSL) && this.Certificate != null)
                    serverFlags |= ServerFlags.Encryption_SSL;
                if (this.SecurityMode.HasFlag(SecurityModes.RSA_AES) && this.privateKey != null)
                    serverFlags |= ServerFlags.Encryption_RSA_AES;

                // 4 + 1024 + 12 = 1040 bytes, which matches the second block of 16 bytes written
                // at offset 1024.
                int flagsSize = 4 + InitPacketPaddingSize + 12;
                // The pool may hand out a larger array. Only the first flagsSize bytes are written
                // and read.
                var blob = ArrayPool<byte>.Shared.Rent(flagsSize);
                ClientFlags c;
                try
                {
					// The flags appear at offset 0 and again at offset 1024, followed by two
					// UInt16 and two UInt32 zeros.
					blob.WriteUInt32(0, (uint)serverFlags);
					var ofs = InitPacketPaddingSize;
					blob.WriteUInt32(ref ofs, (uint)serverFlags);
					blob.WriteUInt16(ref ofs, 0);
					blob.WriteUInt16(ref ofs, 0);
					blob.WriteUInt32(ref ofs, 0);
					blob.WriteUInt32(ref ofs, 0);


					await _netstream.WriteAsync(blob, 0, flagsSize);
					await _netstream.FlushAsync();
					// The whole buffer is cleared before it is reused to receive the client's
					// packet of the same layout.
					Array.Clear(blob, 0, blob.Length);

					// Fails if the client sends fewer than 1040 bytes within the step timeout.
					if (!(await _reader(newsocket, _netstream, blob, 0, flagsSize, connectionStepTimeout)))
						throw new TransportSocketException("Could not read client flags");

					var ret = InitPacketPaddingSize;
					var s = blob.ReadUInt32(ref ret);
					// The client flags are the OR of both copies, so a flag set in either copy
					// counts.
					c = (ClientFlags)(s | blob.ReadUInt32(0));

				} finally
                {
					// Returned to the pool in every case. The variable is later reassigned for the
					// RSA_AES key read.
					ArrayPool<byte>.Shared.Return(blob);
					blob = null;
				}

				



				// The first mode both sides offer wins, in this order: None, SSL, RSA_AES. For
				// example, a client offering SSL and RSA_AES to a server that advertises None and
				// RSA_AES gets RSA_AES.
				SecurityModes? selectedMode = null;
                if (c.HasFlag(ClientFlags.Encryption_None) && serverFlags.HasFlag(ServerFlags.Encryption_None))
                {
                    selectedMode = SecurityModes.None;
                }
                else if (c.HasFlag(ClientFlags.Encryption_SSL) && serverFlags.HasFlag(ServerFlags.Encryption_SSL))
                {
                    selectedMode = SecurityModes.SSL;
                }
                else if (c.HasFlag(ClientFlags.Encryption_RSA_AES) && serverFlags.HasFlag(ServerFlags.Encryption_RSA_AES))
                {
                    selectedMode = SecurityModes.RSA_AES;
                }
                else
                {
                    throw new Exception("No valid security mode could be selected for connection.");
                }






                Stream _netWriterStream = _netstream, _netReaderStream = _netstream;
                byte[] txEncKey = null, rxDecKey = null; string sslProtocol = null;

                if (selectedMode == null)
                    throw new Exception("Could not negotiate security mode");
                if (selectedMode == SecurityModes.None)
                {
                }
                else if (selectedMode == SecurityModes.SSL)
                {
                    // The SslStream owns the network stream and replaces it as both reader and
                    // writer.
                    var sslstream = new SslStream(_netstream, leaveInnerStreamOpen: false);

                    // Authentication is bounded by connectionStepTimeout. A timeout is reported as
                    // SSL failure.
                    if (!await sslstream.AuthenticateAsServerAsync(this.Certificate).AwaitEx(connectionStepTimeout))
                        throw new Exception("SSL Authentication failed");

                    if (!sslstream.IsAuthenticated) throw new Exception("Not authenticated");
                    if (!sslstream.IsEncrypted) throw new Exception("No encryption");

                    _netWriterStream = _netReaderStream = _netstream = sslstream;
                    // Records the negotiated protocol name for the connection's SslProtocol.
                    sslProtocol = sslstream.SslProtocol.ToStringInvariant();

                }
                else if (selectedMode == SecurityModes.RSA_AES)
                {
                    // The server sends its public key, or its fingerprint, length-prefixed. The
                    // client answers with an AES key encrypted to that key.
                    if (serverFlags.HasFlag(ServerFlags.ExchangePubliKeyFingerprintOnly))
                        await _netstream.WriteAsync(publicKeyFingerprintWithLength, 0, publicKeyFingerprintWithLength.Length);
                    else
                        await _netstream.WriteAsync(publicKeyWithLength, 0, publicKeyWithLength.Length);
                    await _netstream.FlushAsync();

                    // Exactly clientEncryptedRSAKeySize bytes are expected, as computed by the
                    // constructor's trial encryption.
                    blob = new byte[clientEncryptedRSAKeySize];

                    if (!await _reader(newsocket, _netstream, blob, 0, blob.Length, connectionStepTimeout))
                        throw new TransportSocketException("Could not read client encKey");

                    
					// The decrypted client key becomes txEncKey, which the link uses for traffic
					// this server sends.
					if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.RSA)
					{
						txEncKey = Welbelio.Cryptography.Asymmetric.RSA.RSADecrypt(privateKey, blob);
					}
					else if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.ECDSA)
					{
						txEncKey = Welbelio.Cryptography.Asymmetric.ECDSA.Decrypt(privateKey, blob);
					}
					else
					{
						// The exception shows only the first byte of the client's ciphertext.
						throw new TransportSocketException($"Unknown encryption algorithm used. ({blob[0]})");
					}

					// A fresh random key for traffic the server receives. It is sent to the client
					// wrapped in the client's own key.
					rxDecKey = Welbelio.Cryptography.Tools.GenerateRandomBuffer(CommonStreamConnection.AesKeySize);

                    // Seals rxDecKey under the client's key with AES-GCM, so only that client can
                    // recover it.
                    var aesEnc = new System.Security.Cryptography.AesGcm(txEncKey, CommonStreamConnection.AesGCMTagSize);
                    byte[] nonce = new byte[CommonStreamConnection.AesGCMNonceSize];
                    // Nonce 1…1 is used for this message, and nonce 2…2 for the client's id key
                    // below.
                    nonce[0] = 1;
                    nonce[nonce.Length - 1] = 1;
                    // Layout in code order: GCM tag at offset 0, then the encrypted key, then a
                    // 2-byte signature length in the last bytes.
                    byte[] txEncEncKey = new byte[CommonStreamConnection.AesKeySize + CommonStreamConnection.AesGCMTagSize + CommonStreamConnection.HandshakeSignatureLengthSize]; //will hold:  eK(32), t(16), eKl(2)
                    aesEnc.Encrypt(nonce, rxDecKey, txEncEncKey.AsSpan().Slice(CommonStreamConnection.AesGCMTagSize, CommonStreamConnection.AesKeySize), txEncEncKey.AsSpan().Slice(0, CommonStreamConnection.AesGCMTagSize));
                    byte[] signature = null;
                    // Signs txEncKey followed by rxDecKey with SHA-512, so the client can check
                    // the reply came from the private key's holder.
                    if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.RSA)
                    {
                        signature = Welbelio.Cryptography.Asymmetric.RSA.SignData(privateKey, txEncKey.Concat(rxDecKey).ToArray(), Welbelio.Cryptography.Hashing.SHA.SHA_512);
                    }
                    else if (privateKeyAlgo == Welbelio.Cryptography.Asymmetric.Algorithm.ECDSA)
                    {
                        signature = Welbelio.Cryptography.Asymmetric.ECDSA.SignData(privateKey, txEncKey.Concat(rxDecKey).ToArray(), Welbelio.Cryptography.Hashing.SHA.SHA_512);
                    }
                    // Without a signature, the length field stays zero from array initialization.
                    if (signature != null)
                    {
                        txEncEncKey.WriteUInt16(txEncEncKey.Length - CommonStreamConnection.HandshakeSignatureLengthSize, (ushort)signature.Length);
                    }

                    await _netstream.WriteAsync(txEncEncKey);
                    if (signature != null)
                        await _netstream.WriteAsync(signature);

                    await _netstream.FlushAsync();
					_netWriterStream = _netReaderStream = _netstream;

					// Describes the mode for logging. For example, an RSA key with two 32-byte
					// keys gives "RSA+AES(256:256)".
					sslProtocol = $"{privateKeyAlgo}+AES({rxDecKey.Length * 8}:{txEncKey.Length * 8})";

                }
                else
                {
                    throw new Exception($"Authentication method not allowed (Requested flags {(uint)c}/{(uint)serverFlags})");
                }


                //read key
                byte[] clientKeyBin = new byte[4 * 8];
                // The 32-byte client id key is read as plain bytes under None or SSL. Under
                // RSA_AES it arrives as a GCM tag followed by 32 encrypted bytes under rxDecKey.
                if (rxDecKey == null)
                {
                    if (!await _reader(newsocket, _netReaderStream, clientKeyBin, 0, clientKeyBin.Length, connectionStepTimeout))
                        throw new Exception("Could not read client id-key");
                }
                else
                {
                    var aesDec = new System.Security.Cryptography.AesGcm(rxDecKey, CommonStreamConnection.AesGCMTagSize);

                    var nonce = new byte[CommonStreamConnection.AesGCMNonceSize];
                    nonce[0] = 2;
                    nonce[nonce.Length - 1] = 2;
                    var signature = new byte[CommonStreamConnection.AesGCMTagSize + clientKeyBin.Length];
                    if (!await _reader(newsocket, _netReaderStream, signature, 0, signature.Length, connectionStepTimeout))
                        throw new TransportSocketException("Could not read client id-key");
                    // Decrypt throws if the tag does not match, which aborts the handshake through
                    // the catch block.
                    aesDec.Decrypt(nonce, signature.AsSpan().Slice(CommonStreamConnection.AesGCMTagSize, 32), signature.AsSpan().Slice(0, CommonStreamConnection.AesGCMTagSize), clientKeyBin.AsSpan());
                }
                // This base64 string is the dictionary key, so the same id key always maps to the
                // same logical connection.
                string clientKey = Convert.ToBase64String(clientKeyBin);

                ServerConnection _existingConnection;
                // A known id key means a reconnect: the existing connection, with its state, gets
                // the new socket.
                if (_Connections.TryGetValue(clientKey, out _existingConnection))
                {
                    isNewConnection = false;
                    connection = _existingConnection;
                }
                else
                {
                    connection = new ServerConnection(this, _Protocol, _Serializers) { LogLevel = this.LogLevel };
                }

                if (connection == null) throw new Exception("Null connection detected");

                //-------sec-mode-is-initialized------------------------

                if (connection.ConnectedLinkCount() > 0)
                {
                    // Only one link per connection is kept, so links from an earlier socket are
                    // dropped first.
                    await connection.RemoveAllLinks("no multilinks allowed, terminating old connections", false);
                }
				// NoDelay was forced on during the handshake and is now set to the configured
				// value.
				newsocket.NoDelay = this.SocketOptions.NoDelay;

                Task linkTask;
                // Identity fields and the new link are set under the connection's lock, so they
                // are not interleaved with other users of that lock.
                lock (connection)
                {
                    connection.ConnectionKey = clientKeyBin;
                    connection.SslProtocol = sslProtocol;
                    connection.Negotiator = this.Negotiator;

                    try
                    {
                        // Endpoint lookup failures are ignored, leaving these fields unchanged.
                        connection.LocalHost = newsocket.LocalEndPoint.GetIPAddress().ToStringEx();
                        connection.LocalPort = newsocket.LocalEndPoint.GetPort().ToString();

                        connection.RemoteHost = newsocket.RemoteEndPoint.GetIPAddress().ToStringEx();
                        connection.RemotePort = newsocket.RemoteEndPoint.GetPort().ToString();
                    }
                    catch { }

                    linkTask = connection.AddSocketLink(connection.RemoteHost, connection.RemotePort.ParseToInt32(0), newsocket, _netReaderStream, _netWriterStream, rxDecKey, txEncKey);
                }


                await linkTask;


                // Raised only for new connections, before negotiation.
                if (isNewConnection)
                    try { OnNewConnectionSetup?.Invoke(this, connection); } catch { }

                // Runs the protocol negotiation within the step timeout. A false result aborts
                // through NegotiationFailedException.
                if ((await connection.PerformServerSideNegotiation(connectionStepTimeout, isNewConnection)) == false)
                {
                    throw new NegotiationFailedException("Negotiation Rejected");
                }

                //add some delay to ignore fast disconnect
                Thread.Sleep(10);

                //add to connections
                _Connections.ForceAdd(clientKey, connection);


                // ForceAdd ran just before, so handlers can already find the connection in
                // _Connections.
                try { OnConnectionAccepted?.Invoke(this, connection, isNewConnection); } catch { }

                // The connection is opened only after it is registered and the events have fired.
                await connection.Open();

                if (LogLevel <= LogLevel.Information)
                {
                    DebugEx.TraceLog($"[SPC.Server/{Port}] new connection from " + connection.RemoteHost + ":" + connection.RemotePort + " (Security=" + (connection.SslProtocol ?? "None (Loopback)") + ")");
                }

                await Task.Delay(10);
            }
            catch (Exception ec)
            {
                if (this.LogLevel <= LogLevel.Warning)
                {
                    DebugEx.TraceWarning($"[SPC.Server/{Port}] Failed setting up new connection from {newsocket?.RemoteEndPoint} ({ec.Message})");
                }
                // Removes the link for this socket if the failure happened after a connection was
                // chosen.
                try { await (connection?.RemoveSocketLink(newsocket, "exception:" + ec.Message) ?? Task.CompletedTask); } catch { }
                if (_netstream != null)
                {
                    try { await _netstream.DisposeAsync(); } catch { }
                }
                // Close(3) allows up to 3 s to flush pending data before the socket is closed.
                try { newsocket.Close(3); } catch { }
                try { newsocket.Dispose(); } catch { }
                // Only a connection created by this call is unregistered and disposed. A reused
                // one keeps its entry so it can reconnect again.
                if (isNewConnection && connection != null)
                {
                    if (connection.ConnectionKey != null && connection.ConnectionKey.Length > 0)
                        _Connections.Remove(Convert.ToBase64String(connection.ConnectionKey));

                    await connection.DisposeAsyncSafe();
                }
            }
        }

        /// <summary>
        /// Sums the receive and send counters over all registered connections, passing Reset on to
        /// each.
        /// </summary>
        public (ulong recv, ulong sent) GetMetrics(bool Reset)
        {
            ulong _recv = 0;
            ulong _sent = 0;
            foreach (var (key, value) in this._Connections)
            {
                var con = value;
                if (con == null)
                    continue;

                var m = con.GetMetrics(Reset);
                _recv += m.rxMetric;
                _sent += m.txMetric;
            }
            return (_recv, _sent);
        }

        /// <summary>
        /// Callback from ServerConnection. Persistent connections stay registered so the monitor's
        /// reconnection timeout can handle them.
        /// </summary>
        internal void onConnectionClosed(ServerConnection connection, string Message)
        {
            try
            {
                if (connection is null)
                    return;
                if (connection.IsPersistent)
                    return;

                if (connection.ConnectionKey != null && connection.ConnectionKey.Length > 0)
                    _Connections.Remove(Convert.ToBase64String(connection.ConnectionKey));
                try { connection.Dispose(); } catch { }
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "Unknown exception in onConnectionClosed()");
            }
        }

        /// <summary>
        /// Callback from ServerConnection. It only unregisters; disposal is already under way.
        /// </summary>
        internal void onConnectionDisposed(ServerConnection connection)
        {
            try
            {
                if (connection.ConnectionKey != null && connection.ConnectionKey.Length > 0)
                    _Connections.Remove(Convert.ToBase64String(connection.ConnectionKey));
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "Unknown exception in onConnectionDisposed()");
            }
        }











        /// <summary>
        /// Fills buffer[offset..offset+count) with repeated reads, each bounded by Timeout (default
        /// 5 minutes). For example, 1040 bytes may arrive as 600 and then 440. It returns false on
        /// end of stream, a disconnected socket, a timeout or any exception.
        /// </summary>
        private static async Task<bool> _reader(Socket socket, Stream _stream, byte[] buffer, int offset, int count, TimespanEx? Timeout = null)
        {
            try
            {
                var timeout = Timeout ?? TimespanEx.FromMinutes(5);

                var _offset = 0;
                while (_offset < count)
                {

                    var n = await (_stream.ReadAsync(buffer, offset + _offset, count - _offset)).AwaitEx(timeout);
                    // A zero-byte read means the peer closed the stream.
                    if (n <= 0 || !socket.Connected)
                        return false;
                    _offset += n;
                }

                return true;
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Every 5 s, disposes and unregisters connections that were opened once, are now closed,
        /// and have a nonzero ReconnectionTimeout that has elapsed since ClosedTimestamp.
        /// </summary>
        private async Task ConnectionMonitorEntryPoint()
        {
            try
            {
                while (IsRunning)
                {
                    var now = TimespanEx.GetTimeStamp();
                    foreach (var con in _Connections.Values)
                    {
                        if (!con.IsOpen)
                        {
                            // A zero OpenTimestamp means the connection never opened, so it is
                            // left alone here.
                            if (!con.OpenTimestamp.IsZero)
                            {
                                if ((!con.ReconnectionTimeout.IsZero) && ((now - con.ClosedTimestamp) > con.ReconnectionTimeout))
                                {
                                    if (LogLevel <= LogLevel.Information)
                                    {
                                        DebugEx.TraceLog($"Closing zombie connection ({con.RemoteHost}:{con.RemotePort})");
                                    }
                                    try { await con.DisposeAsync(); } catch { }
                                    _Connections.Remove(Convert.ToBase64String(con.ConnectionKey));
                                }
                            }
                        }
                    }
                    await Task.Delay(5000);
                }
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "Unhandled caught exception in ConnectionMonitorEntryPoint()");
            }
        }





        /// <summary>
        /// The finalizer stops the server and disposes all connections, blocking on StopAsync.
        /// Errors are only logged.
        /// </summary>
        ~Server()
        {
            try { StopAsync(true).Wait(); }
            catch (Exception e)
            {
                if (LogLevel <= LogLevel.Error)
                    DebugEx.TraceError(e, $"[SPC.Server/{Port}] destructor caught unhandled exception");
            }
        }
	}
}

/*
 * Runs the Lighthouse SPChannel server: it accepts socket connections, plus WebSockets handed in
 * by a caller, and authenticates each user during negotiation. A user proves identity with a
 * password hash, a challenge signed by the cloud account service, or a challenge signed with one
 * of the user's stored auth keys. Negotiator stores a ConnectionInfo in the connection's Tag, and
 * the accept, close and timer handlers all read it back from there, so Tag must be set before the
 * connection is accepted. The user-id maps are shared across all connections: Connections, the
 * lockout map and the failed-attempt map. A timer started by StartAsync writes online timestamps
 * every 30 seconds until StopAsync disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.SPChannel;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.SDK;
using static Welbelio.Cryptography.Hashing;
using Welbelio.SPChannel.Channels;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel.DataAnnotations.Schema;
using Welbelio.Cryptography.Asymmetric;
using static Welbelio.Tools.Http;
using Welbelio.Glow.API.Internal;
using System.Net.WebSockets;
using SPChannelMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;

namespace Welbelio.Glow.Lighthouse.SPChannelServer
{
    /// <summary>
    /// Holds one socket transport server plus per-process maps keyed by user id, so a user has at
    /// most one entry in Connections and a later accepted connection replaces the earlier entry.
    /// </summary>
    class Server
    {
        /// <summary>
        /// Created in StartAsync and stopped in StopAsync; servers returned by
        /// StartOnWebSocketAsync are not stored here.
        /// </summary>
        SPChannel.Transport.Sockets.Server SPServer;
        /// <summary>
        /// Created only after the transport starts successfully in StartAsync, and disposed in
        /// StopAsync.
        /// </summary>
        System.Threading.Timer UserOnlineRefreshTimer;
        /// <summary>
        /// A tick that arrives while the previous one is still awaiting its database updates
        /// returns at once instead of running a second batch alongside it.
        /// </summary>
        bool _isUserOnlineRefreshTimerRunning;

        /// <summary>
        /// Maps a user id to that user's latest accepted connection. Both accept handlers fill it,
        /// the online timer reads it, and the close handler prunes it.
        /// </summary>
        public readonly DictionaryTS<long, SPChannel.IConnection> Connections = new();
        /// <summary>
        /// The close handler removes every entry whose channel belongs to the closing connection,
        /// whatever the entry's key.
        /// </summary>
        public readonly DictionaryTS<long, UserConnection.qSpaceChannel> QSpace2ConnectionLookup = new();

        /// <summary>
        /// Maps a user id to the local time when that user's lockout ends.
        /// RegisterFailedLoginAttempt writes it, and Negotiator checks it and removes expired
        /// entries.
        /// </summary>
        private readonly DictionaryTS<long, DateTime> lockedOutUsers = new();
        /// <summary>
        /// Maps a user id to the local times of that user's recent failed logins; each new failure
        /// drops entries older than 10 minutes.
        /// </summary>
        private readonly DictionaryTS<long, List<DateTime>> failedLoggins = new();

        /// <summary>
        /// Per-connection state placed in the connection's Tag once login succeeds; the accept
        /// handlers, the close handler and the timer all recover it by casting Tag.
        /// </summary>
        class ConnectionInfo : IDisposable
        {
            public User User;
            public UserDevice? Device;
            public SPChannel.Connection Connection;
            /// <summary>
            /// Its RequestHandler is assigned as the main channel's request handler, so requests on
            /// that channel are served with this user and device.
            /// </summary>
            public UserConnection.mainChannel MainChannelHandler;

            /// <summary>
            /// Disposing the info disposes its connection.
            /// </summary>
            public void Dispose()
            {
                this.Connection?.DisposeSafe();
            }
        }

        public Server()
        {
        }

        /// <summary>
        /// Collects the ids of open connections that have a user and a device, then runs at most
        /// two bulk updates that set LastOnlinePingTimestamp to the current UTC time. Example: with
        /// users 4 and 9 connected and only user 9's connection carrying a device, the users update
        /// covers ids {4, 9} and the device update covers that single device id. Because the method
        /// is async void, an exception could not reach the timer, so everything is wrapped in the
        /// try.
        /// </summary>
        async void UserOnlineRefreshTimerHandler(Object state)
        {
            if (_isUserOnlineRefreshTimerRunning) return;
            _isUserOnlineRefreshTimerRunning = true;

            try
            {
                // Both sets stay null until needed, so a tick with no qualifying connections never
                // touches the database.
                var uids = null as HashSet<long>;
                var devids = null as HashSet<long>;

                foreach (var __connection in Connections.Values)
                {
                    var __ci = __connection.Tag as ConnectionInfo;
                    var __user = __ci?.User;
                    var __device = __ci?.Device;
                    // Closed connections are skipped, and so are connections without a
                    // ConnectionInfo (negotiation never set Tag).
                    if (__connection.IsOpen && __user != null)
                    {
                        uids ??= new HashSet<long>();
                        uids.Add(__user.Id);
                        if (__device != null)
                        {
                            devids ??= new HashSet<long>();
                            devids.Add(__device.Id);
                        }
                    }
                }

                if (uids != null && uids.Count > 0)
                {
                    await Registry.DB_Master.ExecuteQueryAsync(async db =>
                    {
                        // ExecuteUpdateAsync sends one set-based UPDATE without loading entities,
                        // so User objects already held in ConnectionInfo keep their old timestamp
                        // in memory.
                        await db.Users.Where(u => uids.Contains(u.Id)).ExecuteUpdateAsync(setters => setters.SetProperty(u => u.LastOnlinePingTimestamp, DateTime.UtcNow));
                        // The 0 only satisfies the lambda's return type; the awaited result is
                        // discarded.
                        return 0;
                    });
                }

                if (devids != null && devids.Count > 0)
                {
                    await Registry.DB_Master.ExecuteQueryAsync(async db =>
                    {
                        await db.UserDevices.Where(u => devids.Contains(u.Id)).ExecuteUpdateAsync(setters => setters.SetProperty(u => u.LastOnlinePingTimestamp, DateTime.UtcNow));
                        return 0;
                    });
                }
            }
            catch
            {
            }
            finally
            {
                // Cleared in finally, so a tick that threw does not leave the guard set and block
                // every later tick.
                _isUserOnlineRefreshTimerRunning = false;
            }
        }

        /// <summary>
        /// Builds the socket server for the Lighthouse protocol with RSA_AES security and the given
        /// private key, then wires the negotiator and accept handler and starts listening. Only
        /// after that does it start the timer. Every failure is reported and turned into false
        /// instead of an exception, and on false the timer is never created.
        /// </summary>
        public async Task<bool> StartAsync(int Port, string PrivateKey, bool AllowOnlyLocalConnections, bool AllowOnlyPrivateConnections)
        {
            try
            {
                var _protocol = new SPChannel.Protocol(Welbelio.Glow.API.Internal.Lighthouse.Protocol.Name, Welbelio.Glow.API.Internal.Lighthouse.Protocol.Version, Welbelio.Glow.API.Internal.Lighthouse.Protocol.Types);
                var server = this.SPServer = new SPChannel.Transport.Sockets.Server(Port, _protocol, SPChannel.Transport.Sockets.SecurityModes.RSA_AES, null, null, PrivateKey);
                server.AllowOnlyPrivateConnections = AllowOnlyPrivateConnections;
                server.AllowOnlyLocalConnections = AllowOnlyLocalConnections;
                // The negotiator runs for each incoming connection before OnConnectionAccepted
                // fires; it sets Tag, which the accept handler dereferences without a null check.
                server.Negotiator = Negotiator;

                server.SocketOptions.NoDelay = true;
                // Binding to loopback happens only for local-only without private-only; when both
                // flags are set, no bind address is forced here.
                if (AllowOnlyLocalConnections && !AllowOnlyPrivateConnections)
                    server.SocketOptions.BindIP = new System.Net.IPAddress[] { System.Net.IPAddress.Loopback };

                // _isNew only changes the log text; new or existing, the connection is stored
                // under its user id and gets the close handler.
                server.OnConnectionAccepted += new SPChannel.IServer.OnNewConnectionAcceptedDelegate((SPChannel.IServer _server, SPChannel.IServerConnection _connection, bool _isNew) =>
                {
                    var ci = _connection.Tag as ConnectionInfo;
                    ConsoleEx.WriteLine($"[SPChannel.Server] {(_isNew ? "New" : "Existing")} connection accepted from {_connection.RemoteHost} for user {ci.User.Username}");
                    // Overwrites rather than adds: a second login by the same user displaces the
                    // first in the map, and the first connection is not closed here.
                    Connections[ci.User.Id] = _connection;

                    _connection.OnConnectionClose += _connection_OnConnectionCloseEvent;
                });

                try
                {
                    // A false result ends startup without creating the timer.
                    if (await server.StartAsync() == false) return false;
                }
                catch (Exception e)
                {
                    // Any exception from starting the transport is reported as a certificate load
                    // failure.
                    DebugEx.Assert(e, "Could not load certificate");
                    return false;
                }

                // Create the online refresh timer
                UserOnlineRefreshTimer = new System.Threading.Timer(UserOnlineRefreshTimerHandler);
                // Due time zero makes the first tick run immediately; later ticks follow every 30
                // seconds.
                UserOnlineRefreshTimer.Change(TimeSpan.Zero, TimeSpan.FromSeconds(30));   // refresh every 30s

                return true;
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception while starting SPChannel server");
                return false;
            }
        }

        /// <summary>
        /// Wraps a WebSocket the caller already accepted in its own SPChannel server, using the
        /// user and login request the caller supplies. When negotiation completes, it records the
        /// device and an audit entry and sets Tag; when the connection is accepted, it registers
        /// the connection in Connections. It returns the running server, or throws when StartServer
        /// reports failure. If connectionClosed is given, it completes with the close message.
        /// </summary>
        public async Task<SPChannel.Transport.WebSockets.Server> StartOnWebSocketAsync(System.Net.WebSockets.WebSocket webSocket, User user, SPChannelMessages.Login.Request loginRequest, String clientIP, TaskCompletionSource<string> connectionClosed = null)
        {
            // This context is used inside the negotiation handler and disposed when the method
            // leaves, so the handler's database work has to happen within the awaited StartServer
            // call.
            dbMasterSchemaContext? db = null;

            try
            {
                db = Registry.DB_Master.GetDB();
                // Setup the protocol
                var _protocol = new SPChannel.Protocol(Welbelio.Glow.API.Internal.Lighthouse.Protocol.Name, Welbelio.Glow.API.Internal.Lighthouse.Protocol.Version, Welbelio.Glow.API.Internal.Lighthouse.Protocol.Types);

                // Setup the server
                var server = new SPChannel.Transport.WebSockets.Server(_protocol);

                // On negotiation completed, set up the necessary features
                server.OnNegotiationCompleted += async (_server) =>
                {
                    // Uses the same context as the device lookup and the audit below, so all three
                    // share one unit of work.
                    user.LastOnlinePingTimestamp = DateTime.UtcNow;
                    await db.SaveChangesAsync();

                    // Throws NegotiationFailedException for a disabled device, in which case Tag
                    // is never set for this connection.
                    UserDevice device = await GetOrCreateUserDevice(db, user, loginRequest, clientIP).ConfigureAwait(false);

                    // add a user-connection audit
                    await AddAuditEntryForConnection(db, user, true, loginRequest, clientIP);

                    // The handler is bound to this server's main channel, and Tag is set last, so
                    // the accept handler's cast finds a complete ConnectionInfo.
                    ConnectionInfo ci = new ConnectionInfo() { User = user, Device = device, Connection = server, MainChannelHandler = new UserConnection.mainChannel(user, device, server.MainChannel) };
                    server.MainChannel.OnRequestReceived = ci.MainChannelHandler.RequestHandler;
                    server.Tag = ci;
                };

                // Set the connection accepted
                server.OnConnectionAccepted = async (_server) =>
                {
                    // Reads the ConnectionInfo written by the negotiation handler.
                    ConnectionInfo ci = server.Tag as ConnectionInfo;
                    ConsoleEx.WriteLine("[SPChannel.Server] New connection accepted from " + server.RemoteHost + " for user " + ci.User.Username);
                    Connections[ci.User.Id] = server;
                    server.OnConnectionClose += _connection_OnConnectionCloseEvent;
                };

                // Lets the caller await the close and receive the close message.
                if (connectionClosed != null)
                    server.OnConnectionClose += (_connection, _msg) => { connectionClosed.SetResult(_msg); };


                // start server
                if (await server.StartServer(webSocket) == false) throw new Exception("Negotiation failed");

                return server;

            }
            finally
            {
                // db is null only when GetDB itself threw.
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Close handler shared by both transports. It removes the user's entry only if the entry
        /// still points at this same connection. Example: user 7 connects as A, then as B, so
        /// Connections[7] is B; when A closes, TryGetValue returns B, which is not A, and the entry
        /// stays.
        /// </summary>
        void _connection_OnConnectionCloseEvent(SPChannel.IConnection connection, string Message)
        {
            try
            {
                var ci = connection?.Tag as ConnectionInfo;
                // A connection that closes before negotiation set Tag has nothing to clean up.
                if (ci == null || ci.User == null) return;                  // something went wrong... this maybe should not happen

                if (Connections.TryGetValue(ci.User.Id, out var current) && current == connection)
                    Connections.Remove(ci.User.Id);
                // Every qSpace entry pointing at this connection is removed, whatever its key.
                QSpace2ConnectionLookup.RemoveWhere(kv => kv.Value.Connection == connection);
            }
            catch (Exception ex)
            {
                // Exceptions are reported, not rethrown, because this runs inside the transport's
                // close event.
                DebugEx.Assert(ex, "Unhandled exception while handling client close event.");
            }
        }

        /// <summary>
        /// The login handshake run for each connection. It reads a Login.Request within 20 s,
        /// rejects an empty device id or a blank username, finds the user case-insensitively, and
        /// enforces the lockout and IP/enabled rules. It then authenticates by exactly one method,
        /// saves the user, registers the device, sends success, writes the audit entry and finally
        /// sets Tag. Every rejection sends a failed Response, waits 250 ms and throws
        /// NegotiationFailedException.
        /// </summary>
        private async Task Negotiator(SPChannel.Connection Connection, SequentialChannel Channel, bool IsNewConnection)
        {
            var db = Registry.DB_Master.GetDB();
            SPChannelMessages.Login.Request? loginRequest = null;
            User? user = null;
            // The request the final response must answer: the login request for password logins,
            // or the ChallengeAnswerRequest in the two challenge modes.
            object? respondToReq = null;

            // Negotiate with the client
            try
            {
                // The TimeoutException is not caught here and leaves Negotiator just as
                // NegotiationFailedException does.
                SPChannelMessages.Login.Request? req = (await Channel.GetRequest<SPChannelMessages.Login.Request>(TimespanEx.FromSeconds(20)).ConfigureAwait(false)).request;    // throws TimeoutException if we don't receive a request within 20s
                loginRequest = req;

                // Do some basic sanity checks
                if (req.DeviceId == Guid.Empty) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "Invalid device id" }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("Invalid device id"); }
                if (String.IsNullOrWhiteSpace(req.Username)) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "Invalid username" }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("Invalid username"); }
                if (req.DeviceId == Guid.Empty) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "Invalid device id" }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("Invalid device id"); }

                // Both sides are lowercased, the input with the invariant culture and the column
                // inside the query, so "Admin" matches a stored "admin".
                string userNameLower = req.Username.ToLowerInvariant();
                user = await db.Users.Include(u => u.Role).FirstOrDefaultAsync(u => u.Username.ToLower() == userNameLower);
                if (user == null) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "User not found" }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("User not found"); }
                // An unexpired lockout rejects the login before any credential check; an expired
                // entry is removed and the login proceeds.
                if (lockedOutUsers.TryGetValue(user.Id, out DateTime dt))
                {
                    if (dt > DateTime.Now)
                    {
                        await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "Too many failed login attempts, user has been locked for 15 minutes" }).ConfigureAwait(false); await Task.Delay(250);
                        throw new NegotiationFailedException("Too many failed login attempts, user has been locked for 15 minutes");
                    }
                    lockedOutUsers.Remove(user.Id);
                }
                try
                {
                    // Any exception from the IP/enabled checks is sent to the client with its
                    // message unchanged.
                    bool isLoopback = await Connection.IsLoopbackAsync();
                    await IsUserAllowedToLogin(db, user, isLoopback, Connection.RemoteHost).ConfigureAwait(false);
                }
                catch (Exception ex) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = ex.Message }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException(ex.Message); }

                // Device + connection passed base tests...now we check for authentication
                bool isPasswordAuth = false;
                // Password mode is chosen whenever PasswordHash is non-blank, whatever the other
                // fields hold. The server SHA-512s the client's value and compares the UTF-8 bytes
                // with the stored string in fixed time, so the stored PasswordHash must equal
                // exactly what ComputeSha512 produces. A null stored hash counts as a failure.
                if (!String.IsNullOrWhiteSpace(req.PasswordHash)) // password authentication
                {
                    isPasswordAuth = true;
                    if ((user.PasswordHash == null) || !System.Security.Cryptography.CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(Cryptography.Hashing.ComputeSha512(req.PasswordHash)), Encoding.UTF8.GetBytes(user.PasswordHash)))
                    {
                        // Counts toward the lockout; on the sixth failure within 10 minutes the
                        // lockout message replaces "Incorrect password.".
                        var reason = RegisterFailedLoginAttempt("Incorrect password.", user);
                        await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = reason }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException(reason);
                    }
                    respondToReq = req;
                }
                else
                {
                    // Cloud mode needs both the flag and a CloudUserId; otherwise the request
                    // falls through to auth-key mode.
                    if (req.LogInUsingCloudServices && (req.CloudUserId != null))
                    {
                        isPasswordAuth = false;

                        // First we check if this account just logs-in with the CloudServices
                        if (user.CloudUserId == null) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "User has no linked Cloud Account." }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("User has no linked Cloud Account."); }
                        else if (user.CloudUserId != req.CloudUserId) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "User is linked to a different Cloud Account." }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("User is linked to a different Cloud Account."); }

                        // The challenge goes back in a success response marked with fingerprint
                        // "cloud", and the client has 20 s to answer with a
                        // ChallengeAnswerRequest.
                        var challenge = Cryptography.Tools.GenerateRandomBase64(64);
                        await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = true, Message = challenge, ChallengeKeyFingerprint = "cloud" }).ConfigureAwait(false);

                        var ccReply = (await Channel.GetRequest<SPChannelMessages.Login.ChallengeAnswerRequest>(TimespanEx.FromSeconds(20)).ConfigureAwait(false)).request; // throws TimeoutException if we don't receive a request within 20s
                        // A missing answer or an empty signature throws without sending a
                        // response.
                        if ((ccReply == null) || (ccReply.Signature == null) || (ccReply.Signature.Length == 0)) throw new NegotiationFailedException("ChallengeAnswerRequest failed.");

                        // Validate signature
                        var publicKey = Registry.WelbelioCloudAccountServicesPublicKey;
                        if (publicKey == null)
                        {
                            try
                            {
                                // Load public key
                                RequestResult res = RequestGET("https://cloud-services.example" + "/Glow.BlazeServices/v1/LighthouseAuth/v1/GetPublicKey");
                                // A non-OK status or a null key throws, and the empty catch below
                                // leaves publicKey null, so the next cloud login tries the
                                // download again.
                                if (res.StatusCode != System.Net.HttpStatusCode.OK) throw new Exception($"Invalid response from server (status code:{res.StatusCode})");
                                publicKey = res.ResponseBodyText?.TrimOrNull(); if (publicKey == null) throw new Exception("Invalid key (null)");

                                // Cached in Registry, so the key is downloaded only once after a
                                // successful fetch.
                                Registry.WelbelioCloudAccountServicesPublicKey = publicKey;
                            }
                            catch { }
                        }

                        // Without a key no signature can be checked, so the answer request is
                        // rejected.
                        if (publicKey == null)
                        {
                            var _reason = "Could not download public key from Welbelio Server.";
                            await Channel.SendResponseAsync(ccReply, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = _reason }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException(_reason);
                        }
                        else
                        {
                            // We have the public key, validate signature
                            var data = user.CloudUserId.Value.ToString() + ":" + challenge;
                            // The signed text is the user's cloud id, a colon and the challenge,
                            // e.g. "<CloudUserId>:<challenge>", checked with SHA-512 against the
                            // cloud service's key.
                            if (Cryptography.Asymmetric.Common.VerifyData(publicKey, Encoding.UTF8.GetBytes(data), ccReply.Signature, SHA.SHA_512) == false)
                            {
                                var _reason = "Challenge signature is invalid.";
                                await Channel.SendResponseAsync(ccReply, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = _reason }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException(_reason);
                            }
                        }

                        respondToReq = ccReply;
                    }
                    else
                    {
                        isPasswordAuth = false;

                        // Find auth keys with the provided fingerprint in the user
                        if ((req.AuthKeyFingerprints?.Count ?? 0) == 0) { await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "No authentication method found." }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("No authentication method found."); }

                        // Loads all of the user's auth keys and picks the first whose fingerprint
                        // the client listed; when several match, the query order decides.
                        var userId = user.Id;
                        var authKeys = await db.UserAuthKeys.Where(ak => ak.UserId == userId).ToListAsync();
                        var validAuthKey = authKeys.FirstOrDefault(ak => req.AuthKeyFingerprints.Contains(ak.Fingerprint), null);

                        // No matching fingerprint counts as a failed attempt, like a wrong
                        // password.
                        if (validAuthKey == null)
                        {
                            var reason = RegisterFailedLoginAttempt("No valid auth key found.", user);
                            await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = reason }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException(reason);
                        }

                        // Stage 1 of users authentication: generate a challenge and wait for a challenge response
                        var challenge = Cryptography.Tools.GenerateRandomBase64(64);
                        // The returned fingerprint tells the client which of its keys must sign
                        // the challenge.
                        await Channel.SendResponseAsync(req, new SPChannelMessages.Login.Response() { IsSuccess = true, Message = challenge, ChallengeKeyFingerprint = validAuthKey.Fingerprint }).ConfigureAwait(false);

                        var ccReply = (await Channel.GetRequest<SPChannelMessages.Login.ChallengeAnswerRequest>(TimespanEx.FromSeconds(20)).ConfigureAwait(false)).request; // throws TimeoutException if we don't receive a request within 20s
                        if ((ccReply == null) || (ccReply.Signature == null) || (ccReply.Signature.Length == 0)) throw new NegotiationFailedException("ChallengeAnswerRequest failed.");

                        // Stage 2 of users authentication: verify the signed challenge
                        Cryptography.Asymmetric.Algorithm algo = Cryptography.Tools.GetAsymmetricAlgorithm(validAuthKey.PublicKey);
                        // Hash choice follows the key type, SHA-256 for ECDSA keys and SHA-512 for
                        // all others, and the signature covers only the challenge's UTF-8 bytes.
                        if (Cryptography.Asymmetric.Common.VerifyData(validAuthKey.PublicKey, Encoding.UTF8.GetBytes(challenge), ccReply.Signature, (algo == Cryptography.Asymmetric.Algorithm.ECDSA) ? SHA.SHA_256 : SHA.SHA_512) == false)
                        {
                            await Channel.SendResponseAsync(ccReply, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = "Challenge signature is invalid." }).ConfigureAwait(false); await Task.Delay(250); throw new NegotiationFailedException("Challenge signature is invalid.");
                        }

                        respondToReq = ccReply;
                    }
                }

                // Update cloud user id/name
                user.LastOnlinePingTimestamp = DateTime.UtcNow;
                // Reached only after authentication succeeds; a cloud id and name supplied
                // together in the login request overwrite the stored ones for every user except
                // "root".
                if ((user.Username != "root") && (loginRequest.CloudUserId != null) && (loginRequest.CloudUserName != null))
                {
                    user.CloudUserId = loginRequest.CloudUserId;
                    user.CloudUserName = loginRequest.CloudUserName;
                }
                await db.SaveChangesAsync();

                UserDevice device;
                try
                {
                    // A disabled device fails here; the failure is sent to respondToReq before the
                    // exception is rethrown.
                    device = await GetOrCreateUserDevice(db, user, loginRequest, Connection.RemoteHost).ConfigureAwait(false);
                }
                catch (NegotiationFailedException _nfe)
                {
                    await Channel.SendResponseAsync(respondToReq, new SPChannelMessages.Login.Response() { IsSuccess = false, Message = _nfe.Message }).ConfigureAwait(false);
                    throw;
                }

                // Notify the client of the success
                await Channel.SendResponseAsync(respondToReq, new SPChannelMessages.Login.Response() { IsSuccess = true }).ConfigureAwait(false);

                // Runs after the success response is sent; cloud logins are recorded as AuthKey
                // because isPasswordAuth stays false for them.
                await AddAuditEntryForConnection(db, user, isPasswordAuth, loginRequest, Connection.RemoteHost);

                // All done, lets setup the connection
                ConnectionInfo ci = new ConnectionInfo() { User = user, Device = device, Connection = Connection, MainChannelHandler = new UserConnection.mainChannel(user, device, Connection.MainChannel) };
                // The handler is bound and Tag set last, so the transport's accept handler finds a
                // complete ConnectionInfo.
                Connection.MainChannel.OnRequestReceived = ci.MainChannelHandler.RequestHandler;
                Connection.Tag = ci;
            }
            finally
            {
                // The context is disposed on every outcome; the user and device entities stay
                // referenced by ConnectionInfo after that.
                if (db != null) await db.DisposeAsync();
            }
        }

        public static async Task IsUserAllowedToLogin(dbMasterSchemaContext db, User user, bool isLoopback, String RemoteHost)
        {
            if (string.IsNullOrWhiteSpace(user.AllowedIp))
            {
                if (!isLoopback) throw new Exception("Only localhost connection allowed for user (rejected source " + RemoteHost + ")");
            }
            else
            {
                if (user.AllowedIp != "*")
                    if (!user.AllowedIp.Split(',', StringSplitOptions.TrimEntries).Contains(RemoteHost)) throw new Exception("Source IP not allowed for user (rejected source " + RemoteHost + ")");
            }

            if (!user.IsEnabled) throw new Exception("User '" + user.Username + "' is disabled");
            if (user.IsSuspended) throw new Exception("User '" + user.Username + "' is suspended");
        }

        /// <summary>
        /// Looks up the device by user id and the client's DeviceId and creates one if none exists;
        /// the same DeviceId under another user is a separate row. A new device also triggers a
        /// timeline entry and a security incident. Every login then refreshes the device's tokens,
        /// IP and timestamps and saves them.
        /// </summary>
        public static async Task<UserDevice> GetOrCreateUserDevice(dbMasterSchemaContext db, User user, SPChannelMessages.Login.Request loginRequest, String clientIP)
        {
            // Check if the user's device is already registered
            var userId = user.Id;
            var devId = loginRequest.DeviceId;
            var dev = await db.UserDevices.FirstOrDefaultAsync(x => (x.UserId == userId && x.DeviceId == devId));
            if (dev == null)
            {
                // Create new user device
                dev = new UserDevice()
                {
                    UserId = userId,
                    DeviceId = devId,

                    IsEnabled = true,

                    Name = loginRequest.DeviceName.Clamp(1021, "..."),
                    DeviceType = loginRequest.DeviceType,
                    Description = loginRequest.DeviceDescription.Clamp(4096 - 3, "..."),
                    DevicePlatform = loginRequest.DevicePlatform.Clamp(509, "..."),
                    FirebaseRegistrationToken = loginRequest.FirebaseRegistrationToken,
                    NotificationChannelToken = loginRequest.NotificationChannelToken,
                    LastKnownIP = clientIP,

                    NotificationsEnabled = (DeviceNotificationTypes)long.MaxValue,
                    NotificationFilter_Incidents_MinLevel = SDK.IncidentTypes.None
                };

                // AddAsync only tracks the new row; the insert is sent by a later SaveChangesAsync
                // on this context.
                await db.AddAsync(dev);

                // The timeline entry is submitted through Registry.DB_Master, not through the db
                // passed in.
                await Helpers
                    .SubmitTimelineEntry(null, user.Id, API.Internal.Lighthouse.Timeline.eMessages.device_added_for_user)
                    .WithValue_User("user", user)
                    .WithValue("device", dev.Name, new { dev.Id, dev.DeviceId, dev.Name, dev.DevicePlatform, DeviceType = dev.DeviceType.ToString(), dev.LastKnownIP }.ToJSON())
                    .WithChangeSet(null, dev)
                    .SubmitAsync(Registry.DB_Master);

                // Every newly created device raises a SecurityAlert incident addressed to the
                // user.
                await Helpers
                    .ReportIncident
                    (
                        SDK.IncidentTypes.SecurityAlert,
                        null,
                        "Login from New/Unrecognized Device",
                        "A login to your account was made by a new/unrecognized device!",
                        "Lighthouse.User.Device:NewDevice",
                        null,
                        new { dev.Id, dev.DeviceId, dev.Name, dev.DevicePlatform, DeviceType = dev.DeviceType.ToString(), dev.LastKnownIP }.ToJSON(),
                        null,
                        user
                    );
            }

            // New devices are created enabled, so only an existing disabled device reaches this;
            // pending changes on the context are saved before the throw.
            if (!dev.IsEnabled)
            {
                await db.SaveChangesAsync();
                throw new NegotiationFailedException("Device is disabled");
            }

            // The flag is only ever added here, so a device once reported as cloud-synced keeps it
            // even if a later login reports otherwise.
            dev.Flags |= (loginRequest.IsCloudSynced ? UserDevice.DeviceFlags.IsCloudSynced : 0);
            dev.NotificationChannelToken = loginRequest.NotificationChannelToken;
            dev.FirebaseRegistrationToken = loginRequest.FirebaseRegistrationToken;
            dev.LastKnownIP = clientIP;
            dev.LastKnownLoginTimestamp = DateTime.UtcNow;
            dev.LastOnlinePingTimestamp = DateTime.UtcNow;
            // One save covers the insert of a new device and all of these updates.
            await db.SaveChangesAsync();

            return dev;
        }

        /// <summary>
        /// Writes one Audit_UserLogins row and saves at once. AuthMethod is either Password or
        /// AuthKey, and the description joins name and platform, e.g. "Pixel ( Android )".
        /// </summary>
        static async Task AddAuditEntryForConnection(dbMasterSchemaContext db, User user, bool isPasswordAuth, SPChannelMessages.Login.Request loginRequest, String clientIP)
        {
            // add a user-connection audit
            var audit = new Audit_UserLogins()
            {
                UserId = user.Id,
                IP = clientIP,
                AuthMethod = (int)(isPasswordAuth ? AuthMethods.Password : AuthMethods.AuthKey),

                DeviceDescription = loginRequest.DeviceName + " ( " + loginRequest.DevicePlatform + " )",
                DeviceType = (int)loginRequest.DeviceType,
                Timestamp = DateTime.UtcNow
            };

            await db.AddAsync(audit);
            await db.SaveChangesAsync();
        }

        /// <summary>
        /// Disposes the timer, then stops the socket server and closes its channels, swallowing
        /// every error; WebSocket servers are not touched here.
        /// </summary>
        public async Task StopAsync()
        {
            try
            {
                try { this.UserOnlineRefreshTimer?.Dispose(); } catch { }
                this.UserOnlineRefreshTimer = null;

                await this.SPServer.StopAsync(CloseAllChannels: true);
            }
            catch { }
        }

        /// <summary>
        /// Records a failure and returns the message to send. The seventh-or-later? No: the sixth
        /// failure within 10 minutes sets a 15-minute lockout, clears the list and returns the
        /// lockout text. Example: failures at minutes 0, 1, 2, 3 and 4, then one at minute 11, drop
        /// only the minute-0 entry (11 &gt; 10), leaving 5 entries and no lockout. The lock
        /// serializes this read-modify-write of the list.
        /// </summary>
        string RegisterFailedLoginAttempt(string originalReason, User user)
        {
            // see if too many login attempts
            lock (this.failedLoggins)
            {
                // remove older than 10mins
                var ups = failedLoggins.TryGetOrDefault(user.Id, null) ?? new List<DateTime>();
                var now = DateTime.Now;
                ups.Add(now);

                ups.RemoveAll(i => now - i > TimeSpan.FromMinutes(10));
                failedLoggins[user.Id] = ups;

                if (ups.Count > 5)
                {
                    this.lockedOutUsers[user.Id] = now + TimeSpan.FromMinutes(15);
                    this.failedLoggins.Remove(user.Id);

                    return "Too many failed login attempts, user has been locked for 15 minutes.";
                }
            }

            return originalReason;
        }
    }
}

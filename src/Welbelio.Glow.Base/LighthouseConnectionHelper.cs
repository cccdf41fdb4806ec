/*
 * Opens a socket client to a Lighthouse server and logs in inside the channel's negotiation step,
 * returning the connected client or null. The login request carries the user, a password hash,
 * device details and the fingerprints of every key listed by PageantClient. If the server replies
 * with a challenge key fingerprint, the challenge text is signed either by a cloud answer provider
 * or by the matching Pageant key, and the signature is sent back. Server messages from the
 * negotiator are kept in a captured local variable, so that a failed connect can report them
 * through the caller's ErrorMessage. The device id comes from the caller, from a GUID stored under
 * local application data, or from a GUID generated from machine details.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Cryptography;
using Microsoft.Extensions.Logging;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base
{
    /// <summary>
    /// Used only when UseCloudAuth is set and the server asks for a challenge answer.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ICloudChallengeAnswerProvider
    {
        /// <summary>
        /// Returns the signature bytes for the challenge text; a null result makes the login fail.
        /// </summary>
        Task<Byte[]?> AnswerChallenge(string challenge);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class LighthouseConnectionHelper
    {

        /// <summary>
        /// Failures never reach the caller as exceptions: each one ends in a null result, and the
        /// reason goes into ErrorMessage when one is passed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static async Task<Connection?> StartLighthouseConnection(string hostname, int port, SecurityModes secModes, string Username, string PasswordHash, bool AskForPassword, string ServerPublicKey, bool UseCloudAuth, CancellationToken cancellationToken = default, AsyncRef<string>? ErrorMessage = null, bool? NoDelay = null, Guid DeviceId = default, string? NotificationChannelToken = null, string? FirebaseDeviceToken = null, Guid? CloudUserId = null, string? CloudUserName = null, bool isCloudSynEnabled = false, ICloudChallengeAnswerProvider? cloudChallengeProvider = null, Microsoft.Extensions.Logging.LogLevel logLevel = Microsoft.Extensions.Logging.LogLevel.Debug)
        {
            Client? client = null;
            try
            {
                await Task.Delay(0).ConfigureAwait(false);
                // A server key is required when the link checks it (RSA_AES), except for loopback hosts.
                if (ServerPublicKey == null && secModes.HasFlag(SecurityModes.RSA_AES) == true && !((hostname == "127.0.0.1") || (hostname == "localhost")))
                {
                    // This exception is caught by the outer handler, so the caller gets null with
                    // this text as the error message.
                    throw new Exception("No public key for server found in connection profile");
                }

                var prot = new Protocol(API.Internal.Lighthouse.Protocol.Name, API.Internal.Lighthouse.Protocol.Version, API.Internal.Lighthouse.Protocol.Types);
                client = new SPChannel.Transport.Sockets.Client(hostname, port, prot, secModes, hostname, null, null, ServerPublicKey);
                // NoDelay is on by default and is changed only when the caller passes a value.
                client.SocketOptions.NoDelay = true;
                client.IsPersistent = false;
                client.LogLevel = logLevel;
                if (NoDelay.HasValue)
                {
                    client.SocketOptions.NoDelay = NoDelay.Value;
                }


                // Maps each fingerprint to its public key. Only the fingerprints go into the login
                // request, and the key is looked up later by the fingerprint the server picks. A
                // duplicate fingerprint makes Add throw, which ends in a null result.
                Dictionary<string, string>? pageantKeys = new();
                foreach (var key in PageantClient.ListKeys())
                {
                    pageantKeys.Add(key.Fingerprint, key.PublicKey);
                }

                // Resolved before the negotiator is built, so the lambda captures the final id.
                DeviceId = await GetDeviceId(DeviceId);

                string? errorMessage = null;
                // Runs during client.Connect below. Before each failure it leaves the server's
                // message in errorMessage, and the failure branch prefers that message over the
                // client's own error.
                client.Negotiator = async (_con, _channel, _in) =>
                {
                    // A non-blank PasswordHash wins. Otherwise the hash is computed from
                    // Username.RightOf(":"), while the request sends only Username.LeftOf(":").
                    var _PasswordHash = PasswordHash?.TrimOrNull() ?? API.Internal.Lighthouse.Helpers.PasswordHash(Username.RightOf(":"));
                    if (AskForPassword == true)
                    {
                        // Prompts only while no hash exists, and repeats until the hashed input is
                        // non-blank.
                        while (_PasswordHash == null)
                        {
                            Console.Write("Password : ");
                            _PasswordHash = API.Internal.Lighthouse.Helpers.PasswordHash(ConsoleEx.GetMaskedInput(true)?.TrimOrNull());
                            Console.WriteLine();
                            if (string.IsNullOrWhiteSpace(_PasswordHash) == false)
                            {
                                break;
                            }
                            Console.WriteLine("Invalid password.");
                        }

                    }
                    // IsCloudSynced is true only when sync is enabled and a CloudUserId is
                    // present.
                    var loginReq = new API.Internal.Lighthouse.SPChannelMessages.Login.Request()
                    {
                        CloudUserId = CloudUserId,
                        DeviceId = DeviceId,
                        Username = Username?.LeftOf(":"),
                        PasswordHash = _PasswordHash,
                        AuthKeyFingerprints = pageantKeys.Keys.ToList(),
                        LogInUsingCloudServices = UseCloudAuth,
                        DeviceType = DeviceTypes.Desktop,
                        DeviceName = Environment.UserName + "\\" + Environment.MachineName,
                        DevicePlatform = Environment.OSVersion.VersionString,
                        FirebaseRegistrationToken = FirebaseDeviceToken,
                        NotificationChannelToken = NotificationChannelToken,
                        IsCloudSynced = isCloudSynEnabled && CloudUserId.HasValue,
                        CloudUserName = CloudUserName
                    };
                    var loginResp = await _channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Login.Response>(loginReq, cancellationToken, MessagePriority.HighPriority).ConfigureAwait(false);
                    // Set before the checks so a rejected login's message survives the throw. It
                    // is cleared again once the login succeeds.
                    errorMessage = loginResp?.Message;

                    if (loginResp == null) { throw new NegotiationFailedException("Login response null"); }
                    if (!loginResp.IsSuccess) { throw new NegotiationFailedException("Login response failed"); }
                    errorMessage = null;


                    // A challenge round happens only when the server names a key fingerprint. The
                    // text to sign is the login response's Message.
                    if (string.IsNullOrWhiteSpace(loginResp.ChallengeKeyFingerprint) == false)
                    {
                        var challengeReq = new API.Internal.Lighthouse.SPChannelMessages.Login.ChallengeAnswerRequest();
                        var challenge = loginResp.Message;
                        if (UseCloudAuth)
                        {
                            if (cloudChallengeProvider == null)
                            {
                                throw new Exception("No cloud challenge answer provider found");
                            }
                            challengeReq.Signature = await cloudChallengeProvider.AnswerChallenge(challenge);
                        }
                        else
                        {
                            // Signs the UTF-8 bytes of the challenge with the public key found
                            // under the server's fingerprint in the map built before connecting.
                            challengeReq.Signature = PageantClient.SignData(pageantKeys.TryGetOrDefault(loginResp.ChallengeKeyFingerprint), Encoding.UTF8.GetBytes(challenge));
                        }
                        // Either signing path can yield null, and both are rejected here before
                        // anything is sent.
                        if (challengeReq.Signature == null)
                        {
                            throw new Exception("Could not get challenge answer (signature is null)");
                        }
                        var challengeResp = await _channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.Login.Response>(challengeReq, cancellationToken, MessagePriority.HighPriority).ConfigureAwait(false);
                        errorMessage = challengeResp?.Message;

                        if (challengeResp == null) { throw new NegotiationFailedException("Login response 2 null"); }
                        if (!challengeResp.IsSuccess) { throw new NegotiationFailedException("Login response 2 failed"); }
                    }
                };

                // The negotiator runs inside this call, so a false result can come from a rejected
                // login.
                var connectSuccess = await client.Connect(cancellationToken).ConfigureAwait(false);
                if (connectSuccess == true)
                {
                    return client;
                }
                else
                {
                    // A server message takes priority; the client's LastConnectionError is used
                    // only when no such message was kept.
                    if (string.IsNullOrWhiteSpace(errorMessage) == false)
                    {
                        ErrorMessage?.SetValue(errorMessage);
                    }
                    else if (string.IsNullOrWhiteSpace(client.LastConnectionError) == false)
                    {
                        ErrorMessage?.SetValue(client.LastConnectionError);
                    }
                    // A client that failed to connect is disposed, so only connected clients leave
                    // this method.
                    await client.DisposeAsyncSafe();
                    return null;
                }
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, " Unhandled exception while starting lighthouse connection");
                // Errors during disposal are swallowed so that the null result and the message
                // still reach the caller.
                if (client != null) { try { await client.DisposeAsyncSafe(); } catch { } }
                ErrorMessage?.SetValue(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A non-empty DeviceId is returned unchanged. An empty one is replaced by the stored file
        /// value, then by a generated id. If both steps fail, Guid.Empty is returned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static async Task<Guid> GetDeviceId(Guid DeviceId)
        {
            if (DeviceId == Guid.Empty)
            {
                if (DeviceId == Guid.Empty)
                {
                    try
                    {
                        var devSaveFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Welbelio", "Glow", "Common");
                        if (Directory.Exists(devSaveFolder) == false)
                        {
                            Directory.CreateDirectory(devSaveFolder);
                        }
                        var devFile = Path.Combine(devSaveFolder, "dev.id");
                        if (File.Exists(devFile) == false)
                        {
                            // A random GUID is written once. Later calls read the same file, so
                            // the id stays the same for that user profile.
                            await File.WriteAllBytesAsync(devFile, Guid.NewGuid().ToByteArray());
                        }
                        if (File.Exists(devFile) == true)
                        {
                            var devBytes = await File.ReadAllBytesAsync(devFile);
                            // new Guid(byte[]) needs exactly 16 bytes. A file of any other length
                            // throws here, and the generated id below is used instead.
                            DeviceId = new Guid(devBytes);
                        }
                    }
                    catch { }
                }
                if (DeviceId == Guid.Empty)
                {
                    try
                    {
                        // The input string joins machine name, OS version string and processor
                        // count. The same machine setup therefore gives the same id, and an OS
                        // version change gives a new one.
                        var str = Environment.MachineName + Environment.OSVersion.VersionString + Environment.ProcessorCount.ToString();
                        DeviceId = Cryptography.Tools.GenerateGUID(str);
                    }
                    catch { }
                }
            }

            return DeviceId;
        }
    }
}

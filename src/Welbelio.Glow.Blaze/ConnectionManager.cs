/*
 * Keeps one live server connection and at most one open qSpace channel, with the shared state held
 * in static `Registry` fields and in the `client` field. `ConnectAsync` checks a new `Connection`
 * by asking for user and Lighthouse info and comparing major versions. Only then does it tear down
 * the previous connection and qSpace channel, reset `Registry` and wire the new handlers.
 * `OpenQuantumSpace` opens a qSpace channel over the main channel, one call at a time. Incoming
 * messages and requests are dropped unless they come from the current client or qSpace channel;
 * the rest are passed to the registered listeners. The send methods return null instead of
 * throwing when their channel is not open.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.SystemEvents;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System.Threading.Tasks;
using GetUserInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.GetUserInfo;
using LighthouseInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.LighthouseInfo;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;
using GetSpaceInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo;

namespace Welbelio.Glow.Blaze
{
    public class ConnectionManager : IConnectionManager, IChannel
    {
        private readonly ILogger<ConnectionManager> logger;
        private readonly NavigationManager NavigationManager;
        /// <summary>
        /// The current connection. It is null before the first `ConnectAsync` and after a close;
        /// teardown paths swap it out with `Interlocked.Exchange`.
        /// </summary>
        private Connection? client = null;

        public ITransport Transport { get; }
        public IPlatformServices PlatformServices { get; }

        /// <summary>
        /// Reads `Registry` directly, so it shows 0 rather than null after a connect or disconnect,
        /// because both reset `qSpaceId` to 0.
        /// </summary>
        public long? QuantumSpaceId => Registry.qSpaceId;
        public string? QuantumSpaceName => Registry.qSpaceName;
        public bool IsConnected => client?.IsOpen == true;

        /// <summary>
        /// `locker` lets only one `OpenQuantumSpace` run at a time. `prelocker` guards only a quick
        /// check, so asking for the qSpace that is already open returns false without waiting on
        /// the async lock.
        /// </summary>
        private readonly AsyncLocker locker = new();
        private readonly object prelocker = new();
        private readonly WeakHashSetTS<IChannelEventListener> listeners = new();

        public ConnectionManager(
            ILogger<ConnectionManager> logger,
            NavigationManager NavigationManager,
            ITransport transport,
            IPlatformServices platformServices
        )
        {
            this.logger = logger;
            this.NavigationManager = NavigationManager;
            Transport = transport;
            PlatformServices = platformServices;
        }

        /// <summary>
        /// Every failure before the swap disposes `newClient` and throws, leaving the existing
        /// connection and `Registry` state untouched. Only after both info requests succeed and the
        /// major versions match is the old connection replaced.
        /// </summary>
        public async Task ConnectAsync(
            int connectionId,
            string connectionName,
            Connection newClient,
            string host,
            string username,
            CancellationToken cancellationToken,
            Action<string>? progressCB = null
            )
        {
            progressCB?.Invoke("Getting Lighthouse/User information ...");

            // Both requests are started before either is awaited so they run at the same time. If
            // the user info check fails, the Lighthouse task is left unawaited and the method
            // throws.
            Task<GetUserInfo.Response?> userInfo_rspTask = newClient.MainChannel.SendRequestAsync<GetUserInfo.Response>(new GetUserInfo.Request(), cancellationToken).AsTask();
            Task<LighthouseInfo.Response?> lighthouseInfo_rspTask = newClient.MainChannel.SendRequestAsync<LighthouseInfo.Response>(new LighthouseInfo.Request(), cancellationToken).AsTask();

            var userInfo_rsp = await userInfo_rspTask;
            if (userInfo_rsp is null || !userInfo_rsp.IsSuccess)
            {
                try { await newClient.DisposeAsyncSafe(); } catch { }
                throw new Exception("Could not get user info" + Environment.NewLine + (userInfo_rsp is null ? "(No response from server)" : "(Request failed)"));
            }

            var lighthouseInfo_rsp = await lighthouseInfo_rspTask;
            if (lighthouseInfo_rsp is null || !lighthouseInfo_rsp.IsSuccess)
            {
                try { await newClient.DisposeAsyncSafe(); } catch { }
                throw new Exception("Could not get lighthouse info" + Environment.NewLine + (lighthouseInfo_rsp is null ? "(No response from server)" : "(Request failed)"));
            }

            // The major part of the server's version string, taken with `LeftOf` at '.', must
            // equal `Registry.Version.Major`. For example, Lighthouse major 2 against a local
            // major 3 disposes `newClient` and throws the incompatibility message.
            int lighthouse_majorVersion = lighthouseInfo_rsp.Version.LeftOf(".", 1, 0, true).ParseToInt32();
            if (Registry.Version.Major != lighthouse_majorVersion)
            {
                try { await newClient.DisposeAsyncSafe(); } catch { }
                throw new Exception($"Incompatible Blaze/Lighthouse versions detected.{Environment.NewLine}Blaze v{Registry.Version.Major}.x is not compatible with Lighthouse v{lighthouse_majorVersion}.x");
            }

            // The old client's close handler is unhooked before disposal.
            // `Client_OnConnectionCloseEvent` tears down whatever `client` currently holds rather
            // than the connection it was raised for, so a late close from the old client could
            // otherwise wipe the new one.
            var oldClient = client;
            if (oldClient is not null)
            {
                oldClient.OnConnectionClose -= Client_OnConnectionCloseEvent;
                oldClient.MainChannel.OnMessageReceived = null;
                oldClient.MainChannel.OnRequestReceived = null;
            }

            var oldqSpaceChannel = Registry.qSpaceChannel;
            if (oldqSpaceChannel is not null)
            {
                oldqSpaceChannel.OnMessageReceived = null;
                oldqSpaceChannel.OnRequestReceived = null;
            }

            // `Interlocked.Exchange` reads and nulls each field in one step, so this path and the
            // close handler cannot both get the same object to dispose. Disposal errors are
            // swallowed.
            try { await Interlocked.Exchange(ref Registry.qSpaceChannel, null).DisposeAsyncSafe(); } catch { }
            try { await Interlocked.Exchange(ref client, null).DisposeAsyncSafe(); } catch { }


            // `LogoutRequested` is cleared only here, not in the close handler. The qSpace fields
            // return to their empty values before `ConnectionInfo` is refilled from the two
            // responses.
            client = newClient;
            Registry.LogoutRequested = false;
            Registry.ConnectionInfo.Reset();
            Registry.qSpaceName = null;
            Registry.qSpaceId = 0;
            Registry.qSpaceType = QuantumSpaceTypes.NONE;
            Registry.qSpaceIsVirtual = false;

            var conInfo = Registry.ConnectionInfo;
            conInfo.ConnectionID = connectionId;
            conInfo.ConnectionName = connectionName;
            conInfo.Hostname = host;
            conInfo.Username = username;
            conInfo.UserRole = userInfo_rsp.Role;
            conInfo.UserId = userInfo_rsp.UserId;
            conInfo.Privileges = userInfo_rsp.Privileges;
            conInfo.LighthouseVersionStr = lighthouseInfo_rsp.Version;
            // `Version.Parse` throws if the text that `LeftOf` returns at '-' is not a valid
            // version. By this point `client` already holds `newClient` and the old connection has
            // been disposed.
            conInfo.LighthouseVersion = Version.Parse(lighthouseInfo_rsp.Version.LeftOf("-", 1, 0, true));
            conInfo.AdminIncidents = lighthouseInfo_rsp.AdminIncidents;
            conInfo.UserIncidents = lighthouseInfo_rsp.UserIncidents;
            conInfo.IsLighthouseRunningInReactor = lighthouseInfo_rsp.Flags.HasFlag(LighthouseInfo.Response.eFlags.IsRunningInReactor);

            // Handlers are attached last, after `ConnectionInfo` has been filled.
            newClient.OnConnectionClose += Client_OnConnectionCloseEvent;
            newClient.MainChannel.OnMessageReceived = systemChannel_OnMessageReceived;
            newClient.MainChannel.OnRequestReceived = systemChannel_OnRequestReceived;
        }

        /// <summary>
        /// Raised by the current connection's close. It ignores its arguments and clears the live
        /// `client` and qSpace channel, resets the qSpace fields and `ConnectionInfo`, and then
        /// fires `Registry.OnDisconnected`. Being `async void`, it catches disposal errors itself.
        /// </summary>
        private async void Client_OnConnectionCloseEvent(IConnection connection, string Message)
        {
            var oldClient = client;
            if (oldClient is not null)
            {
                oldClient.OnConnectionClose -= Client_OnConnectionCloseEvent;
                oldClient.MainChannel.OnMessageReceived = null;
                oldClient.MainChannel.OnRequestReceived = null;
            }

            var oldqSpaceChannel = Registry.qSpaceChannel;
            if (oldqSpaceChannel is not null)
            {
                oldqSpaceChannel.OnMessageReceived = null;
                oldqSpaceChannel.OnRequestReceived = null;
            }

            try { await Interlocked.Exchange(ref Registry.qSpaceChannel, null).DisposeAsyncSafe(); } catch { }
            try { await Interlocked.Exchange(ref client, null).DisposeAsyncSafe(); } catch { }

            Registry.ConnectionInfo.Reset();
            Registry.qSpaceName = null;
            Registry.qSpaceId = 0;
            Registry.qSpaceType = QuantumSpaceTypes.NONE;
            Registry.qSpaceIsVirtual = false;

            Registry.OnDisconnected?.Invoke();
        }

        #region Connection Functions

        /// <summary>
        /// Returns false if `id` is already the open qSpace and true after a successful switch. Any
        /// failure throws. The previous qSpace channel is replaced only after the new one has
        /// answered `GetSpaceInfo`, so a failed open leaves the old qSpace in place.
        /// </summary>
        public async Task<bool> OpenQuantumSpace(
            long id,
            CancellationToken cancellationToken
            )
        {
            lock (prelocker)
            {
                if (Registry.qSpaceId == id)
                    return false;
            }

            AsyncChannel? openqSpace = null;
            await locker.GetLockAsync();
            try
            {
                try
                {
                    // This is checked again under the lock because another call may have opened
                    // the same id while this one was waiting.
                    if (Registry.qSpaceId == id)
                        return false;

                    var lp_client = this.client?.MainChannel;
                    if (lp_client is null || !lp_client.IsOpen)
                        throw new Exception("Could not open qSpace (Invalid system channel)");

                    OpenChannel.Request request = new() { Id = id };
                    AsyncRef<string?> ErrorMessage = new();
                    AsyncRef<int> ErrorCode = new();
                    // On failure this returns null and fills `ErrorMessage`, which is put into the
                    // exception text.
                    openqSpace = await lp_client.CreateNewChannelAsync<AsyncChannel>(request, cancellationToken: cancellationToken, ErrorCode: ErrorCode, ErrorMessage: ErrorMessage);
                    if (openqSpace is null)
                        throw new Exception($"Could not open qSpace {Environment.NewLine}{ErrorMessage}");

                    var sp_result = await openqSpace.SendRequestAsync<GetSpaceInfo.Response>(new GetSpaceInfo.Request(), cancellationToken: cancellationToken);
                    if (sp_result is null || !sp_result.IsSuccess)
                        throw new Exception($"Could not get qSpace info{Environment.NewLine}{ErrorMessage}");

                    // Handlers are attached before the channel is stored in `Registry`. The qSpace
                    // handlers drop anything from a channel that is not `Registry.qSpaceChannel`,
                    // so traffic that arrives before the store below is ignored.
                    openqSpace.OnMessageReceived = qSpaceChannel_OnMessageReceived;
                    openqSpace.OnRequestReceived = qSpaceChannel_OnRequestReceived;

                    // The old channel is taken out atomically and unhooked before disposal so its
                    // late traffic reaches no handler. Disposal errors do not stop the switch.
                    var existingqSpace = Interlocked.Exchange(ref Registry.qSpaceChannel, null);
                    if (existingqSpace is not null)
                    {
                        try
                        {
                            existingqSpace.OnMessageReceived = null;
                            existingqSpace.OnRequestReceived = null;
                            await existingqSpace.DisposeAsyncSafe();
                        }
                        catch
                        {
                            ; // Ignore and move on
                        }
                    }

                    Registry.qSpaceName = sp_result.Name;
                    // The stored id comes from the server's reply, not from the requested `id`;
                    // later duplicate checks compare against this value.
                    Registry.qSpaceId = sp_result.Id;
                    Registry.qSpaceChannel = openqSpace;
                    Registry.qSpaceType = sp_result.Type;
                    Registry.qSpaceIsVirtual = sp_result.IsVirtual;

                    return true;
                }
                catch (Exception)
                {
                    // Disposes the half-opened channel. `openqSpace` is still null if channel
                    // creation itself threw.
                    try
                    {
                        await openqSpace.DisposeAsyncSafe();
                    }
                    catch
                    {
                        ; // Ignore and move on...
                    }

                    // When the main channel is gone, the app first navigates to "/Disconnected" in
                    // place. After 150 ms it navigates again with `forceLoad` true, which in
                    // Blazor makes the browser do a full page load. The original exception is
                    // rethrown either way.
                    var lp_client = this.client?.MainChannel;
                    if (lp_client is null || !lp_client.IsOpen)
                    {
                        // We are disconnected
                        try
                        {
                            NavigationManager.NavigateTo("/Disconnected", forceLoad: false);
                        }
                        catch
                        {
                        }

                        await Task.Delay(150);

                        try
                        {
                            NavigationManager.NavigateTo("/Disconnected", forceLoad: true);
                        }
                        catch
                        {

                        }
                    }

                    throw;
                }
            }
            finally
            {
                // Runs on every exit path (the early false return, the success return and the
                // rethrow), so the lock is always released.
                locker.ReleaseLock();
            }
        }

        /// <summary>
        /// Listeners added here receive every event passed on by the four channel handlers below.
        /// </summary>
        public void AddListener(IChannelEventListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveListener(IChannelEventListener listener)
        {
            listeners.Remove(listener);
        }

        /// <summary>
        /// Handles messages received in the channel
        /// </summary>
        private async ValueTask systemChannel_OnMessageReceived(
            IConnection Connection,
            CommonRPCChannel Channel,
            object Message
        )
        {
            // A message from any connection other than the current `client`, such as one already
            // replaced, is dropped before it reaches listeners.
            if (this.client != Connection)
                return;

            switch (Message)
            {
                case HadIncident m:
                    // Incident severity maps to the log level of the snackbar. LOW and INFO become
                    // Information, MINOR through CRITICAL become Warning, and HIGH, SEVERE, FATAL
                    // and any unknown value become Error. For example, MAJOR shows as a Warning
                    // snackbar.
                    switch (m.IncidentType)
                    {
                        case IncidentTypes.LOW:
                        case IncidentTypes.INFO:
                            PlatformServices.CreateNotification(NotificationType.Snackbar, LogLevel.Information, m.Title, m.Description, null);
                            break;

                        case IncidentTypes.MINOR:
                        case IncidentTypes.MEDIUM:
                        case IncidentTypes.MAJOR:
                        case IncidentTypes.CRITICAL:
                            PlatformServices.CreateNotification(NotificationType.Snackbar, LogLevel.Warning, m.Title, m.Description, null);
                            break;

                        case IncidentTypes.HIGH:
                        case IncidentTypes.SEVERE:
                        case IncidentTypes.FATAL:
                        default:
                            PlatformServices.CreateNotification(NotificationType.Snackbar, LogLevel.Error, m.Title, m.Description, null);
                            break;
                    }
                    break;
            }

            // Every listener gets the message in turn, each awaited before the next. A listener
            // that throws is skipped so it cannot stop the others.
            foreach (var listener in listeners)
            {
                try
                {
                    await listener.Handle_SystemChannel_MessageReceived(this, Connection, Channel, Message);
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles requests received in the channel
        /// </summary>
        public async ValueTask<object?> systemChannel_OnRequestReceived(
            IConnection Connection,
            CommonRPCChannel Channel,
            object Request,
            CancellationToken cancellationToken)
        {
            // Listeners are asked in turn, and the first non-null reply is returned without asking
            // the rest. If none answers, or all throw, the result is null.
            if (this.client != Connection)
                return null;

            foreach (var listener in listeners)
            {
                try
                {
                    object? reply = await listener.Handle_SystemChannel_RequestReceived(this, Connection, Channel, Request, cancellationToken);
                    if (reply is not null)
                        return reply;
                }
                catch { }
            }

            return null;
        }

        /// <summary>
        /// Handles messages received in the channel
        /// </summary>
        public async ValueTask qSpaceChannel_OnMessageReceived(
            IConnection Connection,
            CommonRPCChannel Channel,
            object Message
            )
        {
            // Only the channel currently stored in `Registry` is served, so a qSpace channel that
            // has been replaced is ignored.
            if (Registry.qSpaceChannel != Channel)
                return;

            foreach (var listener in listeners)
            {
                try
                {
                    await listener.Handle_QuantumSpace_MessageReceived(this, Connection, Channel, Message);
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles requests received in the channel
        /// </summary>
        public async ValueTask<object?> qSpaceChannel_OnRequestReceived(
            IConnection Connection,
            CommonRPCChannel Channel,
            object Request,
            CancellationToken cancellationToken
            )
        {
            // Same first-non-null-reply rule as the system request handler, applied to the current
            // qSpace channel.
            if (Registry.qSpaceChannel != Channel)
                return null;

            foreach (var listener in listeners)
            {
                try
                {
                    object? reply = await listener.Handle_QuantumSpace_RequestReceived(this, Connection, Channel, Request, cancellationToken);
                    if (reply is not null)
                        return reply;
                }
                catch { }
            }

            return null;
        }

        #region Requests / Channels

        /// <summary>
        /// Returns an already finished null result when there is no open main channel. If no
        /// timeout is given, the default depends on the token: with a cancellable token none is
        /// applied here, otherwise it is 30 seconds. For example, `default` with no timeout gets 30
        /// s.
        /// </summary>
        public ValueTask<TResp?> SendSystemRequestAsync<TResp>(
            object request,
            TimespanEx? Timeout = null,
            CancellationToken cancellationToken = default,
            CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null)
            where TResp : class
        {
            // The `!` only silences the compiler; the null check on the next line is what handles
            // a missing client.
            var systemChannel = client?.MainChannel!;
            if (systemChannel is null || !systemChannel.IsOpen)
                return new((TResp?)null);

            var timeout = Timeout ?? (cancellationToken.CanBeCanceled ? null : TimespanEx.FromSeconds(30));
            return systemChannel!.SendRequestAsync<TResp>(request, timeout, cancellationToken, progressReportCB: progressReportCB);
        }

        public ValueTask<TResp?> SendRequestAsync<TResp>(
            object request,
            TimespanEx? Timeout = null,
            CancellationToken cancellationToken = default,
            CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null
            )
            where TResp : class
        {
            // The channel is read once into a local, so the open check and the send use the same
            // object even if `OpenQuantumSpace` swaps `Registry.qSpaceChannel` in between.
            var qSpaceChannel = Registry.qSpaceChannel;
            if (qSpaceChannel is null || !qSpaceChannel.IsOpen)
                return new((TResp?)null);
            
            var timeout = Timeout ?? (cancellationToken.CanBeCanceled ? null : TimespanEx.FromSeconds(30));
            return qSpaceChannel!.SendRequestAsync<TResp>(request, timeout, cancellationToken, progressReportCB: progressReportCB);
        }

        /// <summary>
        /// Creates a new channel
        /// </summary>
        public Task<TChannel?> CreateNewChannelAsync<TChannel>(
            object Request,
            TimespanEx? Timeout = null,
            CancellationToken cancellationToken = default,
            ISerializer? NewChannelSerializer = null,
            AsyncRef<int>? ErrorCode = null,
            AsyncRef<string?>? ErrorMessage = null)
            where TChannel : Channel, new()
        {
            // Project Channel
            return Registry.qSpaceChannel?.CreateNewChannelAsync<TChannel>(Request, Timeout, cancellationToken, NewChannelSerializer, ErrorCode, ErrorMessage)
                ?? Task.FromResult<TChannel?>(null);
        }

        /// <summary>
        /// Creates a new channel
        /// </summary>
        public Task<TChannel?> CreateNewSystemChannelAsync<TChannel>(
            object Request,
            TimespanEx? Timeout = null,
            CancellationToken cancellationToken = default,
            ISerializer? NewChannelSerializer = null,
            AsyncRef<int>? ErrorCode = null,
            AsyncRef<string?>? ErrorMessage = null)
            where TChannel : Channel, new()
        {
            // Unlike the send methods, neither create method checks `IsOpen` or applies a default
            // timeout. With no client or main channel, it returns a finished task with null.
            return this.client?.MainChannel?.CreateNewChannelAsync<TChannel>(Request, Timeout, cancellationToken, NewChannelSerializer, ErrorCode, ErrorMessage)
                ?? Task.FromResult<TChannel?>(null);
        }

        #endregion

        /// <summary>
        /// Disconnects through `Transport` instead of the client. Any failure is traced and
        /// swallowed, so this never throws. The 150 ms delay runs only after a successful transport
        /// disconnect.
        /// </summary>
        public async Task DisconnectAsync()
        {
            try
            {
                await Transport.DisconnectAsync();
                await Task.Delay(150);
            }
            catch (Exception ex)
            {
                // Ignore any disconnection failures...
                DebugEx.TraceErrorException(ex, "Client disconnect failure");
            }

            return;
        }

        #endregion
    }
}

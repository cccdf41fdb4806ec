/*
 * Drives an admin page for one entity. LoadAsync first fetches the entity's descriptor and
 * hardware info with a system request, then opens a tunnel channel. Over that tunnel it speaks the
 * Blaze protocol: it requests the entity's info with retries and seeds the Log buffer from it.
 * Afterwards, log batches pushed by the entity arrive through OnMessageReceived. The
 * TunnelConnection field is shared by LoadAsync, UnloadAsync and the finalizer, and each disposal
 * path takes it with Interlocked.Exchange. The restart and forget handlers wrap a system request
 * in StartOperation/EndOperation, gated by IsAdmin and a confirmation prompt.
 */
using Microsoft.Extensions.Logging;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Common;
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.TunnelChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ForgetEntity = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.ForgetEntity;
using GetInfo = Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;
using OpenEntityTunnel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel;
using RestartEntity = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.RestartEntity;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Entities
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EntityManagerViewModel : ViewModelBase
    {
        public EntityDashboardViewModel.EntityMV Entity { get; }
        public string EntityId { get; init; }
        public string EntityType { get; init; }
        public string EntityName { get; private set; }
        public bool IsOnline { get; private set; }
        public bool IsSuspended { get; private set; }
        public bool IsSecondary { get; private set; }
        public string HadwareInfoJson { get; private set; }
        public bool IsTunnelConnected { get; set; }
        /// <summary>
        /// Sized by MAX_LOG_LINES; lines are added with PushFront, both when seeding from GetInfo
        /// and from pushed NewLogMsg batches.
        /// </summary>
        public CircularBufferTS<string> Log { get; set; } = new CircularBufferTS<string>(MAX_LOG_LINES);

        public const int MAX_LOG_LINES = 5000;

        public readonly bool IsAdmin;
        public Welbelio.SPChannel.Transport.TunnelChannel.TunnelConnection TunnelConnection = null;

        /// <summary>
        /// Receives every non-empty pushed log batch, after its lines have gone into Log; it is
        /// called without a null check.
        /// </summary>
        private Func<List<string>, Task> AddLogLines = null;

        public EntityManagerViewModel(IBusyPage BusyPage, IChannel Channel, bool IsAdmin, string EntityId, Func<List<string>, Task> AddLogLines)
            : base(BusyPage, Channel)
        {
            this.IsAdmin = IsAdmin;
            this.EntityId = EntityId;
            // The type is derived from the id alone, so an id whose type cannot be resolved makes
            // construction throw.
            EntityType = EntityNames.GetEntityType(EntityId) ?? throw new ArgumentNullException(nameof(EntityType));
            this.AddLogLines = AddLogLines;
        }

        /// <summary>
        /// Disposes any tunnel still held, swallowing errors because a finalizer must not throw;
        /// Exchange means only one of the disposal paths gets a non-null connection.
        /// </summary>
        ~EntityManagerViewModel()
        {
            try { Interlocked.Exchange(ref TunnelConnection, null)?.Dispose(); } catch { }
        }

        public async Task LoadAsync(CancellationToken cancellationToken)
        {
            // Dispose old tunnel
            try { Interlocked.Exchange(ref TunnelConnection, null)?.Dispose(); } catch { }
            // Get info about entity
            var request2 = new GetEntities.Request() { EntityIds = [EntityId], Flags = GetEntities.Request.eFlags.GetHardwareInfo };
            // The GetHardwareInfo flag is what makes the descriptor carry HadwareInfoJson.
            var response2 = await Channel.SendSystemRequestAsync<GetEntities.Response>(request2);
            if (response2 == null || !response2.IsSuccess)
                throw new Exception("Could not get entity info");
            // The response is searched by id rather than taking the first entry, so an empty or
            // unrelated list ends in "Entity not found".
            var entity = response2.Entities.FirstOrDefault(e => e.Id == EntityId);
            if (entity == null)
                throw new Exception("Entity not found");
            EntityName = entity.Name;
            IsOnline = entity.Flags.HasFlag(GetEntities.EntityDescriptor.eFlags.IsOnline);
            IsSuspended = entity.Flags.HasFlag(GetEntities.EntityDescriptor.eFlags.IsSuspended);
            IsSecondary = entity.Flags.HasFlag(GetEntities.EntityDescriptor.eFlags.IsSecondaryMode);
            HadwareInfoJson = entity.HadwareInfoJson;
            // Connect to tunnel
            var tunnelRequest = new OpenEntityTunnel.Request
            {
                EntityType = EntityType,
                EntityId = EntityId,
                TunnelType = OpenEntityTunnel.Request.TunnelTypes.BlazeAssist
            };
            // Filled by CreateNewSystemChannelAsync with a failure reason; when it stays null, the
            // generic message below is shown instead.
            var refError = new AsyncRef<string>();
            var tunnel = await Channel.CreateNewSystemChannelAsync<TunnelChannel>(tunnelRequest, cancellationToken: cancellationToken, ErrorMessage: refError);
            // A tunnel failure is reported to the user and LoadAsync returns normally instead of
            // throwing, leaving entity details loaded but no connection.
            if (tunnel == null)
            {
                await ShowOperationError(refError.Value ?? "Could not open tunnel to entity");
                return;
            }
            // The protocol name, version and type list come from BlazeProtocol and must agree with
            // the entity's side of the tunnel.
            TunnelConnection = new Welbelio.SPChannel.Transport.TunnelChannel.TunnelConnection(false, tunnel, new Protocol(BlazeProtocol.Name, BlazeProtocol.Version, BlazeProtocol.Types));
            // Handlers are attached before Connect so that nothing the entity sends once connected
            // goes unhandled.
            TunnelConnection.MainChannel.OnMessageReceived = OnMessageReceived;
            TunnelConnection.MainChannel.OnRequestReceived = OnRequestReceived;
            BusyStatusMsg = "Connecting to entity...";
            // Connect gets 30 seconds; a false result is reported, not thrown, and
            // IsTunnelConnected is not set.
            if (!await TunnelConnection.Connect(TimespanEx.FromSeconds(30)))
            {
                await ShowOperationError("Could not connect to entity");
                return;
            }
            IsTunnelConnected = true;
            // A brief 100 ms pause separates connecting from the first GetInfo request.
            await Task.Delay(100);
            BusyStatusMsg = "Fetching entity information...";
            GetInfo.Response response = null;
            // At most three attempts, breaking on the first success. After a failed first attempt
            // the status reads "(attempt 1)". If all three fail, the exception text depends on the
            // last response only, for example "Could not get entity info (no response)".
            for (int i = 0; i < 3; i++)
            {
                response =
                    await TunnelConnection.MainChannel.SendRequestAsync<GetInfo.Response>(new GetInfo.Request());
                if (response != null && response.IsSuccess)
                    break;
                BusyStatusMsg = $"Fetching entity information... (attempt {i + 1})";
            }
            if (response == null || !response.IsSuccess)
                throw new Exception("Could not get entity info" + (response == null ? " (no response" : " (failed") + ")");
            if (response.Services != null)
            {
                // Only the first service entry's log seeds the buffer; null lines are skipped.
                var logsvc = response.Services.FirstOrDefault();
                if (logsvc.Log != null)
                {
                    foreach (var line in logsvc.Log)
                    {
                        if(line != null)
                            Log.PushFront(line);
                    }
                }
            }
        }

        /// <summary>
        /// With no connection held, "?? default" awaits an already completed ValueTask, so calling
        /// this repeatedly does nothing more.
        /// </summary>
        public async Task UnloadAsync()
        {
            // Dispose old tunnel; awaited, as the page's (renderer's) context would deadlock on a
            // synchronous Dispose, which waits on the same DisposeAsync
            try { await (Interlocked.Exchange(ref TunnelConnection, null)?.DisposeAsync() ?? default); } catch { }
        }

        /// <summary>
        /// Only NewLogMsg is handled; other messages are ignored. Null or empty batches return
        /// early and never reach AddLogLines.
        /// </summary>
        public async ValueTask OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
        {
            if (Message is NewLogMsg logMsg)
            {
                if (logMsg.Lines == null || logMsg.Lines.Count == 0)
                    return;
                foreach (var line in logMsg.Lines)
                {
                    if(line != null)
                        Log.PushFront(line);
                }
                // The whole batch is forwarded, including any null lines that were left out of
                // Log.
                await AddLogLines(logMsg.Lines);
            }
        }
        /// <summary>
        /// Every incoming request from the entity is answered with null.
        /// </summary>
        public async ValueTask<object> OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
        {
            return null;
        }

        /// <summary>
        /// StartOperation opens the operation. A non-admin only sees an error, and declining the
        /// prompt returns early. The finally block still runs EndOperation on every path, including
        /// that early return and any exception.
        /// </summary>
        public async Task btn_Management_RestartEntity_Click()
        {
            await StartOperation("Restart Entity");
            try
            {
                if (!IsAdmin)
                    await ShowOperationError("Insufficient privilege. You must be an admin to perform this action");
                else if (!await ShowOperationOkCancel("This operation will restart the entire system service, causing all running firefly services running (from all quantum spaces) to be restarted as well." + Environment.NewLine +
                    "Are you sure you wish to continue?"))
                {
                    return;
                }
                else
                {
                    var request = new RestartEntity.Request
                    {
                        EntityId = EntityId
                    };

                    // A 60-second timeout; a null response is reported as no response from the
                    // server.
                    var response = await Channel.SendSystemRequestAsync<RestartEntity.Response>(request, Timeout: Welbelio.TimespanEx.FromSeconds(60));

                    if (response == null)
                        await ShowOperationError("No response received from server.");
                    else if (!response.IsSuccess)
                        await ShowOperationError(response.Message);
                    else
                        await ShowOperationSuccess("Entity restart initiated");
                }
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Returns true only when the server confirms the forget; non-admin, a declined prompt, no
        /// response, a failed response or an exception all yield false.
        /// </summary>
        public async Task<bool> btn_Management_ForgetEntity_Click()
        {
            await StartOperation("Forget Entity");
            try
            {
                if (!IsAdmin)
                    await ShowOperationError("Insufficient privilege. You must be an admin to perform this action");
                else if (!await ShowOperationOkCancel("This operation will remove any information about the entity from the lighthouse." + Environment.NewLine +
                    "Are you sure you wish to continue?"))
                {
                    return false;
                }
                else
                {
                    var request = new ForgetEntity.Request
                    {
                        EntityId = EntityId
                    };

                    var response = await Channel.SendSystemRequestAsync<ForgetEntity.Response>(request, Timeout: Welbelio.TimespanEx.FromSeconds(60));

                    if (response == null)
                        await ShowOperationError("No response received from server.");
                    else if (!response.IsSuccess)
                        await ShowOperationError(response.Message);
                    else
                    {
                        await ShowOperationSuccess("Entity information deleted");
                        return true;
                    }

                    // Reached after a null or unsuccessful response, once the error has been
                    // shown.
                    return false;
                }
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
            }
            finally
            {
                await EndOperation();
            }
            // Reached after the non-admin message or a caught exception.
            return false;
        }
    }
}

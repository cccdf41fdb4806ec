/*
 * Two request handlers on the space channel: one purges records from an app state machine bucket,
 * the other lists the space's archives. Each checks a permission first, opens its own database
 * context for the duration of the call and builds a typed response. Any exception, including a
 * permission denial, becomes a response with IsSuccess false rather than propagating. Only
 * exceptions other than PermissionDeniedException are passed to DebugEx.Assert.
 */
#pragma warning disable IDE1006
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

using static Welbelio.Database;
using static Welbelio.Extensions;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;
using System.Threading;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        /// <summary>
        /// Runs a purge, optionally as a dry run, on one bucket of this space, after confirming the
        /// bucket exists. The timeline records the purge only when it removes rows for real.
        /// </summary>
        private async System.Threading.Tasks.Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Response> handle_qSpace_App_AppStateMachines_Purge(API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(QuantumSpacePermissions.App_AppStateMachinePermissions.Purge);
                // Copied into a local so the query lambda below captures a plain value rather than
                // the channel instance.
                var _qSpaceId = this.qSpaceId;
                var dryRun = req.DryRun;

                await using var db = Registry.DB_AppData.GetDB();

                var queueId = req.BucketId;
                // The bucket lookup needs the space's slot, so a space without one fails here
                // before any query runs.
                if (!this.qSpace.SlotId.HasValue)
                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Response
                    {
                        IsSuccess = false,
                        Message = "No slotId assigned to qspace"
                    };

                // Matching on both space id and bucket id means a bucket id from another space is
                // reported as not found. The service and queue names are read only for the
                // timeline entry. The result is cached for just 25 ms.
                var q = await db.GetAppFSMBuckets(this.qSpace.SlotId.Value)
                    .Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId)
                    .Select(e => new
                    {
                        e.ServiceName,
                        QueueName = e.Name,
                        e.Scope
                    })
                    .Cacheable(EFCoreSecondLevelCacheInterceptor.CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .FirstOrDefaultAsync(cancellationToken);
                if (q == null)
                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Response
                    {
                        IsSuccess = false,
                        Message = "Queue not found"
                    };

                // The request's dry-run flag and every filter are forwarded unchanged. The
                // returned count is reported back to the caller.
                var deleted = await new SubSystems.Jobs.Handlers.AppStateMachines.Purge().PurgeAsync(
                    req.DryRun,
                    this.qSpace,
                    req.BucketId,
                    Filter_Timestamp_NewerThan: req.Filter_Timestamp_NewerThan,
                    Filter_Timestamp_OlderThan: req.Filter_Timestamp_OlderThan,
                    Filter_Volume_DeleteOlder: req.Filter_Volume_DeleteOlder,
                    Filter_Volume_KeepLatest: req.Filter_Volume_KeepLatest,
                    Filter_Completed: req.Filter_Completed,
                    Filter_Running: req.Filter_Running,
                    Filter_Faulted: req.Filter_Faulted,
                    Filter_Canceled: req.Filter_Canceled,
                    cancellationToken
                );

                // Skipped for dry runs and for purges that removed nothing. The bucket label joins
                // the service and queue names: service "svc" and queue "jobs" give "svc:jobs", and
                // a null service gives just "jobs".
                if (!req.DryRun && deleted > 0)
                    await Helpers.SubmitTimelineEntry(quantumSpaceId: this.qSpaceId, userId: this.User.Id, eMessages.user_purged_appfsm_bucket)
                        .WithValue_User("user", this.User)
                        .WithValue_QuantumSpace("qspace", this.qSpace)
                        .WithValue("bucket", $"{(q.ServiceName is null ? null : $"{q.ServiceName}:")}{q.QueueName}")
                        .WithValue("deleted", deleted.ToStringInvariant())
                        .WithActionContext((req.BucketId, q.ServiceName, q.QueueName, req.Filter_Timestamp_NewerThan, req.Filter_Timestamp_OlderThan, req.Filter_Volume_DeleteOlder, req.Filter_Volume_KeepLatest, req.Filter_Completed, req.Filter_Running, req.Filter_Faulted, req.Filter_Canceled))
                        .SubmitAsync(Lighthouse.Registry.DB_Master);

                // IsDryRun echoes the request flag, so the caller can tell whether the count came
                // from a dry run.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Response
                {
                    IsSuccess = true,
                    Deleted = deleted,
                    IsDryRun = dryRun
                };
            }
            catch (Exception ex)
            {
                // A permission denial is an expected outcome, so it is not asserted.
                if (ex is not PermissionDeniedException)
                    Welbelio.DebugEx.Assert(ex, "Unhandled exception");

                // The inner exception's message is preferred because it usually carries the
                // underlying cause. The outer message is used when there is no inner exception.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }


        /// <summary>
        /// Returns up to 1000 archives of this space, newest id first, together with the id of the
        /// archive that is currently deployed.
        /// </summary>
        private async System.Threading.Tasks.Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Response> handle_qSpace_Archives_List(API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(QuantumSpacePermissions.HologramPermissions.ViewArchive);
                var _qSpaceId = this.qSpaceId;

                // Archives and deployments are read from the master database, not from the
                // app-data database the purge uses.
                await using var db = Registry.DB_Master.GetDB();

                // The deployed archive id is read separately so it is still returned when that
                // archive falls outside the 1000 listed; null while nothing is deployed.
                var hologramId = await db.QuantumSpaces
                    .Where(q => q.Id == _qSpaceId)
                    .Select(q => (long?)q.Deployment.HologramId)
                    .FirstOrDefaultAsync();

                // The descending order is applied before Take, so the 1000 kept are those with the
                // highest ids. An archive without a deployment reports DeploymentId 0 and a
                // default DateTime rather than null.
                var archives = await db.Holograms
                    .Where(x => x.QuantumSpaceId == _qSpaceId)
                    .OrderByDescending(x => x.Id)
                    .Select(x => new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Response.Archive
                    {
                        HologramId = x.Id,
                        DeploymentId = (x.Deployment == null ? 0 : x.Deployment.Id),
                        DeploymentVersion = x.DeploymentVersion,
                        DeploymentTimestamp = (x.Deployment == null ? default(DateTime) : x.Deployment.Timestamp),
                        Description = x.Description,
                    })
                    .Take(1000)
                    .ToListAsync();

                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Response()
                {
                    IsSuccess = true,
                    DeployedHologramId = hologramId,
                    Archives = archives
                };
            }
            catch (Exception ex)
            {
                // As in the purge handler, a permission denial is turned into IsPermissionDenied
                // without an assertion.
                if (ex is not PermissionDeniedException)
                    Welbelio.DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_Archives_List");

                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }
    }
}

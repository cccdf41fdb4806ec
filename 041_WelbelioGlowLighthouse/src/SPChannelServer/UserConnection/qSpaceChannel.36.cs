using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.SPChannel.Channels;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

#nullable enable

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    /// <summary>
    /// Deletes one state machine, req.FSMId, from the queue req.BucketId in this channel's qSpace.
    /// Failures are returned as a response and never thrown.
    /// </summary>
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response> handle_qSpace_App_AppStateMachines_DeleteFSM(
        Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Request req,
        CancellationToken cancellationToken)
    {
        try
        {
            // This runs before any database work. A denial throws and is mapped below to
            // IsPermissionDenied.
            await this.CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppStateMachinePermissions.Delete);
            // Copied into a local so the query lambda captures a plain value, not the channel
            // instance.
            long _qSpaceId = this.qSpaceId;
            await using var db = Registry.DB_AppData.GetDB();

            // The slot id selects which app data set GetAppFSMBuckets reads, so nothing can be
            // looked up without it.
            if (!this.qSpace.SlotId.HasValue)
            {
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response
                {
                    IsSuccess = false,
                    Message = "No slot id for qspace",
                };
            }
            Int32 SlotId = this.qSpace.SlotId.Value;
            Int64 queueId = req.BucketId;

            // The bucket must also belong to this qSpace, so an id from another qSpace in the same
            // slot reads as "Queue not found". The result may be served from cache for up to 25
            // ms.
            QueueIdentity<string, string, Welbelio.Glow.SDK.GlowAppScope>? bucket = await db.GetAppFSMBuckets(SlotId)
                .Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId)
                .Select(e => new QueueIdentity<string, string, Welbelio.Glow.SDK.GlowAppScope>(e.ServiceName, e.Name, e.Scope))
                .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                .FirstOrDefaultAsync(cancellationToken);

            if (bucket is null)
            {
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response
                {
                    IsSuccess = false,
                    Message = "Queue not found"
                };
            }

            var (ok, err, affected) = await Registry.AppDistributedFSM.DeleteFSM(
                qSpaceId,
                bucket.ServiceName,
                bucket.QueueName,
                req.FSMId,
                cancellationToken);

            if (!ok)
            {
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response
                {
                    IsSuccess = false,
                    Message = err
                };
            }

            // timeline entry only if deleted
            if (affected > 0)
            {
                    // This runs after the delete has happened, so an exception here returns
                    // IsSuccess = false even though the state machine is gone. The bucket label is
                    // "svc:jobs" for service "svc" and queue "jobs", or just "jobs" when
                    // ServiceName is null.
                    await Helpers.SubmitTimelineEntry(_qSpaceId,
                        this.User.Id,
                        eMessages.DeleteFSM)
                    .WithValue_User("user", this.User)
                    .WithValue_QuantumSpace("qspace", this.qSpace)
                    .WithValue("bucket", $"{(bucket.ServiceName is null ? null : $"{bucket.ServiceName}:")}{bucket.QueueName}")
                    .WithValue("fsmId", req.FSMId.ToStringInvariant())
                    .ForDeploymentId(qSpace.DeploymentId)
                    .SubmitAsync(Registry.DB_Master);
            }

            // A successful call that removed nothing still reports IsSuccess, with Deleted =
            // false.
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response
            {
                IsSuccess = true,
                Deleted = affected > 0
            };
        }
        catch (Exception ex)
        {
            // A permission denial is an expected outcome, so it is not asserted.
            if (ex is not PermissionDeniedException)
            {
                _ = DebugEx.Assert( ex, "Unhandled exception");
            }
            // The inner exception's message is preferred when there is one.
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM.Response
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    /// <summary>
    /// Turns the whole queue identified by req.BucketId on or off. The checks and lookup are the
    /// same as in DeleteFSM.
    /// </summary>
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response> handle_qSpace_App_AppStateMachines_DisableEnable(
        Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Request req,
        CancellationToken cancellationToken)
    {
        try
        {
            await this.CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppStateMachinePermissions.DisableEnable);
            long _qSpaceId = this.qSpaceId;
            await using var db = Registry.DB_AppData.GetDB();

            bool enable = req.Enable;
            if (!this.qSpace.SlotId.HasValue)
            {
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response
                {
                    IsSuccess = false,
                    Message = "No slot id for qspace",
                };
            }
            Int32 SlotId = this.qSpace.SlotId.Value;
            Int64 queueId = req.BucketId;

            QueueIdentity<string, string, Welbelio.Glow.SDK.GlowAppScope>? bucket = await db.GetAppFSMBuckets(SlotId)
                .Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId)
                .Select(e => new QueueIdentity<string, string, Welbelio.Glow.SDK.GlowAppScope>(e.ServiceName, e.Name, e.Scope))
                .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                .FirstOrDefaultAsync(cancellationToken);

            if (bucket is null)
            {
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response
                {
                    IsSuccess = false,
                    Message = "Queue not found"
                };
            }

            (bool ok, string err) = await Registry.AppDistributedFSM.DisableEnable(qSpaceId, bucket.ServiceName, bucket.QueueName, req.Enable, cancellationToken);

            if (!ok)
            {
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response
                {
                    IsSuccess = false,
                    Message = err
                };
            }

            // This is written on every successful call, even if the queue was already in the
            // requested state. Because the change is already applied here, an exception returns
            // IsSuccess = false.
            await Helpers.SubmitTimelineEntry(
                    _qSpaceId,
                    this.User.Id, enable ? eMessages.EnableFSM : eMessages.DisableFSM)
                .WithValue_User("user", this.User)
                .WithValue_QuantumSpace("qspace", this.qSpace)
                .WithValue("bucket", $"{(bucket.ServiceName is null ? null : $"{bucket.ServiceName}:")}{bucket.QueueName}")
                .ForDeploymentId(qSpace.DeploymentId)
                .SubmitAsync(Registry.DB_Master);

            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response
            {
                IsSuccess = true
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
}

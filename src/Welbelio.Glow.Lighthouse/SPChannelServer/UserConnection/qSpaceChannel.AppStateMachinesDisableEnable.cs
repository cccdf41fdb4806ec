/*
 * Handles a channel request that turns one of a quantum space's app state-machine buckets on or
 * off. It checks edit permission, finds the bucket by id within the space's slot, asks the
 * distributed state-machine registry to apply the change, and then writes a timeline entry. Every
 * failure, including a thrown exception, comes back as an unsuccessful response instead of
 * propagating.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.SPChannel.Channels;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

#nullable enable

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response> handle_qSpace_App_AppStateMachines_DisableEnable(
        Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Request req,
        CancellationToken cancellationToken)
    {
        try
        {
            // The permission check runs before the database is opened, so a refused caller
            // triggers no lookup.
            await this.CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppStateMachinePermissions.Edit);
            // The space id is copied into a local so the query lambda below captures a plain
            // value.
            long _qSpaceId = this.qSpaceId;
            await using var db = Registry.DB_AppData.GetDB();

            bool enable = req.Enable;
            // Bucket rows are read per slot, so a space with no slot id cannot resolve any bucket.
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

            // Filtering on both the space id and the bucket id stops an id that belongs to another
            // space from matching. The result is cached for an absolute 25 ms, and the value is
            // null when no row matches.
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

            // The timeline entry is written only after the registry reports success.
            if (!ok)
            {
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response
                {
                    IsSuccess = false,
                    Message = err
                };
            }

            // The bucket value reads "service:queue", or just the queue name when ServiceName is
            // null. For example, service "billing" and queue "retry" give "billing:retry".
            await Helpers.SubmitTimelineEntry(
                    _qSpaceId,
                    this.User.Id, enable ? eMessages.user_enabled_appfsm_bucket : eMessages.user_disabled_appfsm_bucket)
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
            // Permission denials are expected outcomes, so only other exceptions reach the debug
            // assertion.
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }
            // The inner exception's message is preferred when there is one, otherwise the outer
            // message is used.
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DisableEnable.Response
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
}

/*
 * Handles two user requests on a qSpace channel: cancelling and deleting one app state machine
 * (FSM) inside a bucket. Each handler first checks a permission. It then looks up the bucket by id
 * within the current qSpace's slot in the app-data database and passes the action to
 * Registry.AppDistributedFSM. On success it writes a timeline entry to the master database. Every
 * failure, thrown or reported, is returned as a response with IsSuccess false, and permission
 * failures also set IsPermissionDenied.
 */
using static global::Welbelio.Database;
using global::Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs;
using global::Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using global::Welbelio.Glow.Lighthouse.AppDataDatabase;
using global::Welbelio.Glow.SDK;
using static global::Welbelio.Glow.SDK.Hologram;
using global::Welbelio.Glow.SDK.Photons;
using global::Welbelio.SPChannel.Channels;
using global::EFCoreSecondLevelCacheInterceptor;
using global::Microsoft.EntityFrameworkCore;
using global::System;
using global::System.Collections.Generic;
using global::System.Data.Common;
using global::System.Linq;
using global::System.Linq.Expressions;
using global::System.Threading;
using global::System.Threading.Tasks;
using global::System.Text.Json;
using global::System.Text.RegularExpressions;
using CancelFSMMessages = global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM;
using DeleteFSMMessages = global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        /// <summary>
        /// Cancels the FSM req.FSMId in bucket req.BucketId. A denied permission check throws
        /// before any database work, and the catch block below turns it into a denied response.
        /// </summary>
        async Task<CancelFSMMessages.Response> handle_qSpace_App_AppStateMachines_CancelFSM(CancelFSMMessages.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(App_AppStateMachinePermissions.Edit_FSM);
                // The local copy is captured by the bucket filter below and reused as the timeline
                // entry's qSpace id.
                long _qSpaceId = qSpaceId;

                // Disposed when the method leaves by any path, including the early failure returns
                // and exceptions.
                await using var db = Registry.DB_AppData.GetDB();

                long queueId = req.BucketId;
                // Buckets are read per slot, so a qSpace without a slot cannot resolve any bucket,
                // and the request fails without querying.
                if(qSpace.SlotId == null)
                    return new CancelFSMMessages.Response { IsSuccess = false, Message = "No slot id for qspace" };
                int slotId = qSpace.SlotId.Value;

                // Filtering on both the qSpace id and the bucket id makes a bucket id from another
                // qSpace yield no row, which is reported as "Queue not found".
                var q_ = db
                    .GetAppFSMBuckets(slotId)
                    .Where(e => e.QuantumSpaceId == (long?)_qSpaceId && e.Id == queueId)
                    .Select(e => new
                    {
                        ServiceName = e.ServiceName,
                        QueueName = e.Name,
                        Scope = e.Scope
                    })
                ;

                // The second-level cache keeps this lookup for 25 ms absolute, so repeated
                // requests inside that window can be answered without hitting the database.
                var queue = await q_
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .FirstOrDefaultAsync(cancellationToken);

                if(queue == null)
                    return new CancelFSMMessages.Response { IsSuccess = false, Message = "Queue not found" };

                // Returns a success flag and a message. On failure the message is sent back to the
                // client unchanged.
                var (status, msg) = await Registry.AppDistributedFSM.Cancel(
                    qSpaceId,
                    queue.ServiceName,
                    queue.QueueName,
                    req.FSMId,
                    cancellationToken
                );

                // Only a successful cancel is written to the timeline.
                if(status == false)
                    return new CancelFSMMessages.Response { IsSuccess = false, Message = msg };

                // The bucket value joins service and queue names with a colon. For example,
                // service "svc" and queue "jobs" give "svc:jobs", while a null service name gives
                // just "jobs", because the conditional yields null and interpolating null adds
                // nothing.
                await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, eMessages.user_canceled_appfsm)
                    .WithValue_User("user", User)
                    .WithValue_QuantumSpace("qspace", qSpace)
                    .WithValue("bucket", $"{(queue.ServiceName != null ? queue.ServiceName + ":" : null)}{queue.QueueName}")
                    .WithValue("fsmId", req.FSMId.ToStringInvariant())
                    .ForDeploymentId(qSpace.DeploymentId)
                    .SubmitAsync(Registry.DB_Master);

                return new CancelFSMMessages.Response { IsSuccess = true };
            }
            catch(Exception ex)
            {
                // Permission denials skip DebugEx.Assert, and every other exception is reported
                // through it before being turned into a response.
                if(ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception");
                // An inner exception's message is preferred when present, so a wrapped error
                // reports its cause to the client.
                return ex switch
                {
                    PermissionDeniedException pe => new CancelFSMMessages.Response
                    {
                        IsSuccess = false,
                        IsPermissionDenied = true,
                        Message = pe.InnerException?.Message ?? pe.Message
                    },
                    _ => new CancelFSMMessages.Response
                    {
                        IsSuccess = false,
                        Message = ex.InnerException?.Message ?? ex.Message
                    },
                };
            }
        }
        /// <summary>
        /// Deletes the FSM req.FSMId in bucket req.BucketId. It follows the cancel handler step for
        /// step but requires the Delete_FSM permission.
        /// </summary>
        async Task<DeleteFSMMessages.Response> handle_qSpace_App_AppStateMachines_DeleteFSM(DeleteFSMMessages.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(App_AppStateMachinePermissions.Delete_FSM);
                long _qSpaceId = qSpaceId;

                await using var db = Registry.DB_AppData.GetDB();

                long queueId = req.BucketId;
                if(qSpace.SlotId == null)
                    return new DeleteFSMMessages.Response { IsSuccess = false, Message = "No slot id for qspace" };
                int slotId = qSpace.SlotId.Value;

                var q_ = db
                    .GetAppFSMBuckets(slotId)
                    .Where(e => e.QuantumSpaceId == (long?)_qSpaceId && e.Id == queueId)
                    .Select(e => new
                    {
                        ServiceName = e.ServiceName,
                        QueueName = e.Name,
                        Scope = e.Scope
                    })
                ;

                // Cacheable without arguments uses the interceptor's configured default expiration
                // instead of the 25 ms window used when cancelling.
                var queue = await q_
                    .Cacheable()
                    .FirstOrDefaultAsync(cancellationToken);

                if(queue == null)
                    return new DeleteFSMMessages.Response { IsSuccess = false, Message = "Queue not found" };

                // Besides the status and message, the delete call returns a schedule id, which is
                // recorded in the timeline entry below.
                var (status, msg, scheduleId) = await Registry.AppDistributedFSM.DeleteFSM(
                    qSpace.Id,
                    queue.ServiceName,
                    queue.QueueName,
                    req.FSMId,
                    cancellationToken
                );

                // A failed delete returns the distributed call's message and writes no timeline
                // entry.
                if (status == false)
                    return new DeleteFSMMessages.Response { IsSuccess = false, Message = msg };

                // Same entry shape as a cancel, plus the schedule id. The bucket value follows the
                // same service:queue rule, for example "svc:jobs".
                await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, eMessages.user_deleted_appfsm)
                    .WithValue_User("user", User)
                    .WithValue_QuantumSpace("qspace", qSpace)
                    .WithValue("scheduleId", scheduleId.ToStringInvariant())
                    .WithValue("bucket", $"{(queue.ServiceName != null ? queue.ServiceName + ":" : null)}{queue.QueueName}")
                    .WithValue("fsmId", req.FSMId.ToStringInvariant())
                    .ForDeploymentId(qSpace.DeploymentId)
                    .SubmitAsync(Registry.DB_Master);

                return new DeleteFSMMessages.Response { IsSuccess = true };
            }
            catch(Exception ex)
            {
                // As in the cancel handler, only exceptions other than permission denials are
                // reported through DebugEx.Assert.
                if(ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception");
                // Maps the exception to a failed response. Only a PermissionDeniedException sets
                // IsPermissionDenied, and the inner message wins when there is one.
                return ex switch
                {
                    PermissionDeniedException pe => new DeleteFSMMessages.Response
                    {
                        IsSuccess = false,
                        IsPermissionDenied = true,
                        Message = pe.InnerException?.Message ?? pe.Message
                    },
                    _ => new DeleteFSMMessages.Response
                    {
                        IsSuccess = false,
                        Message = ex.InnerException?.Message ?? ex.Message
                    },
                };
            }
        }
    }
}

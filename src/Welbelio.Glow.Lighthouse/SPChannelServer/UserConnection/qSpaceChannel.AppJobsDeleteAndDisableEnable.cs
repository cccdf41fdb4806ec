/*
 * Handles two requests on a user channel for a space's app job queues: deleting one job and
 * switching a whole queue on or off. Both handlers follow the same path. They check the caller's
 * permission, then turn the request's queue id into a service name, queue name and scope within
 * the space's slot. They pass that identity to the distributed job registry and then record a
 * timeline entry in the master database. Failures come back as a response with IsSuccess false
 * instead of an exception, and an opened app data context is disposed on each exit.
 */
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using ok = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    /// <summary>
    /// Deletes one job from a queue of this space. Deleted is true only when the registry reports a
    /// count above zero; a count of 0 still gives IsSuccess true, but with Deleted false and no
    /// timeline entry.
    /// </summary>
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DeleteJob.Response> handle_qSpace_App_AppJobs_DeleteJob(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DeleteJob.Request req, CancellationToken cancellationToken = default(CancellationToken))
    {
        try
        {
            // Runs before the database context is opened, so a denial needs no disposal; the catch
            // below reports it with IsPermissionDenied set.
            await CheckPermission(ok.App_AppJobPermissions.Delete);

            long _qSpaceId = qSpaceId;

            var db = Registry.DB_AppData.GetDB();

            try
            {
                long queueId = req.QueueId;
                // Queues are looked up per slot, so a space without one fails here with a message
                // instead of throwing on SlotId.Value.
                if (qSpace.SlotId == null)
                {
                    return new()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace"
                    };
                }
                else
                {
                    // Filters on both space id and queue id, so a queue id belonging to another
                    // space finds no row. The lookup is cached for 25 ms absolute, so repeated
                    // requests inside that window reuse the first result.
                    var info = await db.GetAppJobQueues(qSpace.SlotId.Value).Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId).Select(e => new QueueIdentity<string, string, GlowAppScope>(e.ServiceName, e.Name, e.Scope)).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).FirstOrDefaultAsync(cancellationToken);

                    if (info == null)
                    {
                        return new()
                        {
                            IsSuccess = false,
                            Message = "Queue not found"
                        };
                    }

                    // The registry addresses the job by service and queue name, not by the numeric
                    // queue id; the result carries a success flag, a message and a count.
                    var result = await Registry.AppDistributedJobs.DeleteJob(qSpaceId, info.ServiceName, info.QueueName, req.JobId, cancellationToken);

                    if (!result.success)
                    {
                        return new()
                        {
                            IsSuccess = false,
                            Message = result.message
                        };
                    }

                    if (result.result > 0)
                    {
                        // The queue value is "service:queue", or just the queue name when the
                        // service is null; for example, service "mail" and queue "send" give
                        // "mail:send".
                        await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, eMessages.user_deleted_appjob)
                        .WithValue_User("user", User)
                        .WithValue_QuantumSpace("qspace", qSpace)
                        .WithValue("queue", $"{(info.ServiceName is null ? null : $"{info.ServiceName}:")}{info.QueueName}")
                        .WithValue("appJob", req.JobId.ToStringInvariant())
                        .ForDeploymentId(qSpace.DeploymentId)
                        .SubmitAsync(Registry.DB_Master);
                    }

                    return new()
                    {
                        IsSuccess = true,
                        Deleted = result.result > 0
                    };
                }
            }
            finally
            {
                // Disposal sits in finally so the context is released on the early returns and on
                // exceptions alike.
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }
        catch (Exception ex)
        {
            // A permission denial is an expected outcome, so only other exceptions reach the debug
            // assertion; the message prefers the inner exception's text.
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

    /// <summary>
    /// Enables or disables a whole queue, which needs the Edit permission instead of Delete. The
    /// queue lookup and error handling mirror the delete handler, and the response has no count.
    /// </summary>
    public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DisableEnable.Response> handle_qSpace_App_AppJobs_DisableEnable(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DisableEnable.Request req, CancellationToken cancellationToken = default(CancellationToken))
    {
        try
        {
            await CheckPermission(ok.App_AppJobPermissions.Edit);

            long _qSpaceId = qSpaceId;

            var db = Registry.DB_AppData.GetDB();

            try
            {
                long queueId = req.QueueId;
                bool enable = req.Enable;
                if (qSpace.SlotId == null)
                {
                    return new()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace"
                    };
                }
                else
                {
                    var info = await db.GetAppJobQueues(qSpace.SlotId.Value).Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId).Select(e => new QueueIdentity<string, string, GlowAppScope>(e.ServiceName, e.Name, e.Scope)).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).FirstOrDefaultAsync(cancellationToken);

                    if (info == null)
                    {
                        return new()
                        {
                            IsSuccess = false,
                            Message = "Queue not found"
                        };
                    }

                    // req.Enable is the same value as the local enable, which later picks the
                    // timeline message.
                    var result = await Registry.AppDistributedJobs.DisableEnable(qSpaceId, info.ServiceName, info.QueueName, req.Enable, cancellationToken);

                    if (!result.success)
                    {
                        return new()
                        {
                            IsSuccess = false,
                            Message = result.message
                        };
                    }

                    // Unlike the delete handler, an entry is written on every successful call,
                    // using the enabled or disabled message according to the requested state.
                    await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, enable ? eMessages.user_enabled_appjob_queue : eMessages.user_disabled_appjob_queue)
                    .WithValue_User("user", User)
                    .WithValue_QuantumSpace("qspace", qSpace)
                    .WithValue("queue", $"{(info.ServiceName is null ? null : $"{info.ServiceName}:")}{info.QueueName}")
                    .ForDeploymentId(qSpace.DeploymentId)
                    .SubmitAsync(Registry.DB_Master);

                    return new()
                    {
                        IsSuccess = true
                    };
                }
            }
            finally
            {
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }
        catch (Exception ex)
        {
            // Same rule as the delete handler: only exceptions other than a permission denial
            // trigger the assertion.
            if (ex is not PermissionDeniedException)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }

            return new()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
}

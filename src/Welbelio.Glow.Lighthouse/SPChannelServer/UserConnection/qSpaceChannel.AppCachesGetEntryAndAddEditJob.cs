/*
 * Two channel request handlers for a quantum space: one reads a single app cache entry and one
 * adds a job to an app job queue. Each handler first checks a permission, opens an app-data
 * database context, and refuses the request when the quantum space has no slot id, because every
 * lookup runs against slot-specific tables. Each lookup is filtered by both the slot and this
 * quantum space's id, so that rows belonging to other spaces are never matched. Any exception is
 * turned into a failed response instead of being thrown back to the caller.
 */
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using SPChannelMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse.WebUI;
using Welbelio.ExpressionParser;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    sealed partial class qSpaceChannel
    {
        /// <summary>
        /// Returns the stored value, both expiration settings, timestamps and tag names of one
        /// cache entry, looked up by CacheEntryId.
        /// </summary>
        async ValueTask<SPChannelMessages.qSpace.App.AppCaches.GetEntry.Response> handle_qSpace_App_AppCaches_GetEntry(SPChannelMessages.qSpace.App.AppCaches.GetEntry.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // A denial arriving as a PermissionDeniedException is handled by the catch block,
                // which sets IsPermissionDenied on the response.
                await CheckPermission(QuantumSpacePermissions.App_AppCachesPermissions.View);

                // These values are copied into locals so that the query lambdas capture them
                // rather than the channel instance.
                var qSpaceId = this.qSpaceId;
                var entryId = req.CacheEntryId;
                // The context is disposed asynchronously when the method exits, and this includes
                // the early returns.
                await using var db = Registry.DB_AppData.GetDB();

                if (qSpace.SlotId is null)
                    return new() { IsSuccess = false, Message = "No slot id for qspace" };

                var slotId = qSpace.SlotId.Value;
                // The entry id alone is not enough: an id that exists in the slot but belongs to
                // another quantum space's cache yields "Not found".
                var entryQuery = db.GetAppCacheEntries(slotId).Where(e => e.Cache.QuantumSpaceId == qSpaceId && e.Id == entryId);
                // Identical queries made within 25 ms can be answered from the second-level cache.
                // The tag names and the owning cache's scope are projected in the same query, and
                // FirstOrDefaultAsync gives null when no row matches.
                var res = await entryQuery
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .Select(e => new
                    {
                        Entry = e,
                        Tags = e.Tags.Select(t => t.CacheTag.Name).ToList(),
                        Scope = e.Cache.Scope
                    })
                    .AsNoTracking()
                    .FirstOrDefaultAsync(cancellationToken);

                if (res is null || res.Entry is null)
                    return new() { IsSuccess = false, Message = "Not found" };

                var entry = res.Entry;
                // Scope is taken from the parent cache, not from the entry; every other value
                // field is copied from the entry as stored.
                return new SPChannelMessages.qSpace.App.AppCaches.GetEntry.Response()
                {
                    IsSuccess = true,
                    CacheId = entry.CacheId,
                    Key = entry.Key,
                    Flags = entry.Flags,
                    Scope = res.Scope,
                    Serializer = entry.Serializer,
                    Timestamp = entry.Timestamp,
                    Value_String = entry.Value_String,
                    Value_Buffer = entry.Value_Buffer,
                    Value_Number = entry.Value_Number,
                    AbsoluteExpirationSeconds = entry.AbsoluteExpirationSeconds,
                    SlidingExpirationSeconds = entry.SlidingExpirationSeconds,
                    AbsoluteExpirationAt = entry.AbsoluteExpirationAt,
                    SlidingExpirationAt = entry.SlidingExpirationAt,
                    AddedAt = entry.AddedAt,
                    EditAt = entry.EditAt,
                    DeploymentId = entry.DeploymentId,
                    Tags = res?.Tags
                };
            }
            catch (Exception ex)
            {
                // Permission denials are expected, so only other exceptions reach the assert. The
                // message prefers the inner exception's text, which is the wrapped error when an
                // exception such as a database update failure wraps another.
                if (ex is not PermissionDeniedException)
                    DebugEx.Assert(ex);
                return new()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }

        /// <summary>
        /// Resolves the queue id to its service name and queue name, then passes the job to the
        /// distributed job registry.
        /// </summary>
        async ValueTask<SPChannelMessages.qSpace.App.AppJobs.AddEditJob.Response> handle_qSpace_App_AppJobs_AddEditJob(SPChannelMessages.qSpace.App.AppJobs.AddEditJob.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.Edit_Job);

                var qSpaceId = this.qSpaceId;
                var queueId = req.QueueId;
                var job = req.Job;
                await using var db = Registry.DB_AppData.GetDB();

                if (qSpace.SlotId is null)
                    return new() { IsSuccess = false, Message = "No slot id for qspace" };

                var slotId = qSpace.SlotId.Value;
                // The queue must belong to this quantum space inside the slot; otherwise the
                // handler returns "Queue not found".
                var q = db.GetAppJobQueues(slotId).Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId);
                var res = await q
                    .Select(e => new
                    {
                        ServiceName = e.ServiceName,
                        QueueName = e.Name,
                        Scope = e.Scope
                    })
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .FirstOrDefaultAsync(cancellationToken);

                if (res is null)
                    return new() { IsSuccess = false, Message = "Queue not found" };

                // The registry identifies the queue by service name and queue name, not by id. Its
                // result tuple holds success, message and job id, in that order, which the
                // response maps one to one.
                var sres = await Registry.AppDistributedJobs.Add(qSpaceId, res.ServiceName, res.QueueName, job, null, cancellationToken);

                return new SPChannelMessages.qSpace.App.AppJobs.AddEditJob.Response
                {
                    IsSuccess = sres.Item1,
                    Message = sres.Item2,
                    JobId = sres.Item3
                };
            }
            catch (Exception ex)
            {
                // This is the same error mapping as in the cache entry handler.
                if (ex is not PermissionDeniedException)
                    DebugEx.Assert(ex);
                return new()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }
    }
}

/*
 * Handles the channel requests that read and change per-user generic data, and the requests that
 * delete, purge and count log records of the connected quantum space. The three user-data handlers
 * pass the current User and qSpaceId straight to commonHelpers. The log handlers first await
 * CheckPermission, then require qSpace to have a logging SlotId, and run Entity Framework queries
 * against a logging database opened from Registry.DB_Logging. Every handler catches any exception
 * and turns it into a response with IsSuccess false, so callers read failures from the response
 * instead of from an exception. The delete and purge paths also clear related cached data or start
 * log-string cleanup once the rows are gone.
 */
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.Logs;
using Welbelio.SPChannel.Channels;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

#pragma warning disable CS8632
internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
	/// <summary>
	/// Forwards the request, with the connection's User and qSpaceId, to commonHelpers and returns
	/// the helper's response unchanged; any exception the helper throws is caught below and
	/// converted into a failure response.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Response> handle_UserGenericData_Get(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Request req, CancellationToken cancellationToken)
    {
        try
        {
            return await commonHelpers.UserGenericData_Get(User!, qSpaceId, req, cancellationToken);
        }
        catch (Exception ex)
        {
            // Permission denials skip DebugEx.Assert; every other exception is passed to it before
            // the failure response is built.
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            // The message prefers the inner exception's text, so a wrapped exception reports its
            // cause rather than the wrapper's generic text.
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

	/// <summary>
	/// Same wrapper shape as the Get handler: commonHelpers does the work, and failures come back
	/// as a response rather than an exception.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Response> handle_UserGenericData_AddUpdate(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Request req, CancellationToken cancellationToken)
    {
        try
        {
            return await commonHelpers.UserGenericData_AddUpdate(User!, qSpaceId, req, cancellationToken);
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

	/// <summary>
	/// Same wrapper shape again; deletion itself is done entirely by commonHelpers.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Response> handle_UserGenericData_Delete(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            return await commonHelpers.UserGenericData_Delete(User!, qSpaceId, req, cancellationToken);
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

	/// <summary>
	/// Deletes one log ray of this quantum space by Id within the space's slot, and reports whether
	/// a row was removed.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Response> handle_qSpace_Logs_Delete(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // The permission check runs before the database is opened; a denial throws
            // PermissionDeniedException, which the catch maps to IsPermissionDenied true.
            await CheckPermission(QuantumSpacePermissions.LogsPermissions.Delete);
            DebugEx.Assert(qSpaceId != null);
            var reqId = req.Id;
            await using (var logdb = Registry.DB_Logging.GetDB())
            {
                // Without a SlotId there is no slot to query, so the handler returns a failure
                // message instead of querying the logging database.
                if (!qSpace!.SlotId.HasValue)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Response()
                    {
                        IsSuccess = false,
                        Message = "No logging slot assigned to qspace"
                    };
                int slotId = qSpace!.SlotId.Value;

                var query = logdb.GetLogRays(slotId).Where(g => g.Id == reqId);
                // ExecuteDeleteAsync issues a single DELETE in the database without loading
                // entities, and returns the affected row count.
                var deleted = await query.ExecuteDeleteAsync();
                // Cache removal uses RayId from the request and runs whatever the delete count
                // was; the ?. skips it when no writer exists.
                qSpace.RayLogDBWriter?.RemoveFromCache(req.RayId);
                // Deleted is true when at least one row matched, e.g. 1 row gives true and 0 gives
                // false, while IsSuccess is true in both cases.
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Response()
                {
                    IsSuccess = true,
                    Deleted = deleted > 0
                };
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

	/// <summary>
	/// Deletes a list of log rays by Id in one statement, with the list capped at 50,000 ids.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Response> handle_qSpace_Logs_DeleteBatch(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QuantumSpacePermissions.LogsPermissions.Delete);
            DebugEx.Assert(qSpaceId != null);

            var ids = req.Ids;
            await using (var logdb = Registry.DB_Logging.GetDB())
            {
                // A null or empty list succeeds with zero deleted; this check comes before the
                // slot check, so it succeeds even for a quantum space without a SlotId.
                if (ids == null || ids.Count == 0)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Response()
                    {
                        IsSuccess = true,
                        Deleted = 0
                    };
                if (!qSpace!.SlotId.HasValue)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Response()
                    {
                        IsSuccess = false,
                        Message = "No logging slot assigned to qspace"
                    };
                // The cap is inclusive: 50,000 ids are accepted, while 50,001 are rejected before
                // any query runs. The ids go into the query as a Contains filter, so the cap
                // bounds how many ids one statement carries.
                if (req.Ids.Count > 50_000)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Response()
                    {
                        IsSuccess = false,
                        Message = "Cannot delete more than 50000 rays in a single query."
                    };

                int slotId = qSpace!.SlotId.Value;
                var query = logdb.GetLogRays(slotId).Where(g => req.Ids.Contains(g.Id));
                var deleted = await query.ExecuteDeleteAsync();
                // Cached entries for the listed RayIds are dropped after the database delete, then
                // log-string cleanup is started; that call is not awaited here, so the response
                // does not wait for it.
                qSpace.RayLogDBWriter?.RemoveFromCache(req.RayIds);
                dbLoggingSchemaContext.CleanupLogStrings().IgnoreWarning();

                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Response()
                {
                    IsSuccess = true,
                    Deleted = deleted
                };
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

	/// <summary>
	/// Marks matching log metadata with a cutoff time, then deletes log entries in batches of 500,
	/// first for orphaned metadata and, on request, also every older entry of the slot.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Response> handle_qSpace_Logs_DeleteOrphans(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QuantumSpacePermissions.LogsPermissions.Delete);
            DebugEx.Assert(qSpaceId != null);
            await using (var logdb = Registry.DB_Logging.GetDB())
            {
                // The cutoff is half a second before now, e.g. a request at 12:00:00.700 gives
                // 12:00:00.200, so entries written in the last half second survive the time-based
                // delete below.
                var nowTicks = (DateTime.UtcNow - TimeSpan.FromSeconds(0.5)).Ticks;
                if (!qSpace!.SlotId.HasValue)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Response()
                    {
                        IsSuccess = false,
                        Message = "No logging slot assigned to qspace"
                    };
                int slotId = qSpace.SlotId.Value;
                var entries = logdb.GetLogEntries(slotId);

                // Metadata is narrowed step by step: by ServiceName when it is non-empty, to
                // orphaned Firefly entities unless IncludeNonOrphan is set, and by EntityId when
                // given; with no ServiceName, no EntityId and IncludeNonOrphan set, every metadata
                // row is loaded.
                IQueryable<LogEntryMetadata> metaQuery = logdb.LogEntryMetadata;

                if (!string.IsNullOrEmpty(req.ServiceName))
                    metaQuery = metaQuery.Where(g => g.ServiceName == req.ServiceName);

                if (!req.IncludeNonOrphan)
                    metaQuery = metaQuery.Where(g => g.IsOrphan && g.EntityType == "Firefly");

                if (req.EntityId != null)
                    metaQuery = metaQuery.Where(g => g.EntityId == req.EntityId);


                var metadata = await metaQuery.ToListAsync(cancellationToken);

                // No matching metadata means there is nothing to mark or delete, and the handler
                // reports success with Deleted left at its default.
                if (metadata == null || metadata.Count == 0)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Response()
                    {
                        IsSuccess = true
                    };

                // Every loaded row gets the same cutoff ticks, and all of them are saved in one
                // SaveChangesAsync before any entry is removed, so the marking is stored even if
                // the deletes later fail.
                foreach (var m in metadata)
                    m.OrphanLogsCuttoffTicks = nowTicks;

                await logdb.SaveChangesAsync();

                // When IncludeNonOrphan also loads non-orphan metadata, only the rows with
                // IsOrphan set supply ids for the entry delete.
                var orphanMetadataIds = metadata
                .Where(m => m.IsOrphan)
                .Select(m => m.Id)
                .ToList();

                // With no orphaned ids, success is returned before any entry is deleted, so the
                // IncludeNonOrphan time-based pass below does not run either.
                if (orphanMetadataIds is null || orphanMetadataIds?.Count == 0)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Response()
                    {
                        IsSuccess = true
                    };


                // Logs
                var query = entries
                .Where(e => orphanMetadataIds!.Contains(e.MetadataId))
                .OrderByDescending(e => e.TimestampTicks)
                .Take(500);

                // Each run deletes up to the 500 newest matching entries, and with at most 1000
                // runs one call removes at most 500,000 entries in this phase. For example, 1,200
                // entries take runs of 500, 500 and 200, and the fourth run deletes 0 and ends the
                // loop.
                long LogsDeleted = 0;
                for (int runs = 0; runs < 1000; runs++)
                {
                    int deleted = 0;
                    try
                    {
                        deleted = await query.ExecuteDeleteAsync();
                        if (deleted <= 0)
                            break;

                        LogsDeleted += deleted;
                        // The one-millisecond delay yields between batches.
                        await Task.Delay(1);
                    }
                    catch
                    {
                        // A failure before anything was deleted is rethrown to the outer catch.
                        // After at least one successful batch, the error is swallowed and the loop
                        // goes on to the next run, which still counts toward the 1000-run limit.
                        if (LogsDeleted == 0)
                            throw;
                    }
                }

                // The second pass deletes every entry of the slot older than the cutoff, newest
                // first, in batches of 500 for up to 100 runs, so at most 50,000 entries; any
                // exception ends the pass silently and keeps the count gathered so far.
                if (req.IncludeNonOrphan)
                {
                    try
                    {
                        var rayQuery = logdb.GetLogEntries(slotId)
                        .Where(r => r.TimestampTicks < nowTicks)
                        .OrderByDescending(r => r.TimestampTicks)
                        .Take(500);

                        for (int runs = 0; runs < 100; runs++)
                        {
                            int deleted = await rayQuery.ExecuteDeleteAsync();
                            if (deleted <= 0)
                                break;

                            LogsDeleted += deleted;
                            await Task.Delay(1);
                        }
                    }
                    catch { }
                }

                // Log-string cleanup is started without being awaited; Deleted is the sum of both
                // passes.
                dbLoggingSchemaContext.CleanupLogStrings().IgnoreWarning();
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Response()
                {
                    IsSuccess = true,
                    Deleted = LogsDeleted
                };
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

	/// <summary>
	/// Runs the Purge helper with the request's filters for this quantum space, records a timeline
	/// entry for real deletions, then starts cleanup of the string caches and of users' saved logs.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Response> handle_qSpace_Logs_Purge(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Request req, CancellationToken cancellationToken, CommonRPCChannel.InProcessRequestInfo context)
    {
        try
        {
            await CheckPermission(QuantumSpacePermissions.LogsPermissions.Purge);
            DebugEx.Assert(qSpaceId != null);
            // isDryRun is only echoed in the response; the purge call and the timeline check read
            // req.DryRun directly.
            var isDryRun = req.DryRun;

            // Perform the purge using the Purge helper.
            if (!qSpace!.SlotId.HasValue)
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Response()
                {
                    IsSuccess = false,
                    Message = "No logging slot assigned to qspace"
                };
            var p = new Purge();
            // The helper receives the dry-run flag, every filter, the cancellation token and the
            // in-process request context, and returns the count that is reported and checked
            // below.
            var logsDeleted = await p.PurgeAsync(req.DryRun, qSpace, req.Filter_RayTag, req.Filter_Timestamp_NewerThan, req.Filter_Timestamp_OlderThan, req.Filter_Volume_DeleteOlder, req.Filter_Volume_KeepLatest, req.Filter_Minimum_LogLevel, req.Filter_Maximum_LogLevel, req.Filter_ServiceName, req.Filter_ModuleName, req.Filter_ActionName, req.Filter_Category, req.Filter_LogMessage, cancellationToken, context);

            // A timeline entry is written to the master database only for a real purge that
            // removed at least one log; a dry run, or a purge with zero deletions, leaves no
            // entry.
            if (!req.DryRun && logsDeleted > 0)
            {
                // The action context stores the filters as they were sent, with the two log-level
                // filters turned into strings, and the deleted count is formatted
                // culture-invariantly.
                await Helpers.SubmitTimelineEntry(qSpaceId, User!.Id, eMessages.user_purged_logs_for_qspace)
                .WithValue_User("user", User!)
                .WithValue_QuantumSpace("qspace", qSpace!)
                .WithValue("deleted", logsDeleted.ToStringInvariant())
                .WithActionContext(new
                {
                    req.Filter_RayTag,
                    req.Filter_Timestamp_NewerThan,
                    req.Filter_Timestamp_OlderThan,
                    req.Filter_Volume_DeleteOlder,
                    req.Filter_Volume_KeepLatest,
                    Filter_Minimum_LogLevel = req.Filter_Minimum_LogLevel.ToString(),
                    Filter_Maximum_LogLevel = req.Filter_Maximum_LogLevel.ToString(),
                    req.Filter_ServiceName,
                    req.Filter_ModuleName,
                    req.Filter_ActionName,
                    req.Filter_Category,
                    req.Filter_LogMessage
                })
                .SubmitAsync(Registry.DB_Master);
            }

            // These cleanups run after every successful purge, dry runs included; the global
            // string caches are cleared both before and after log-string cleanup is started.
            LogDBWriter.CleanupGlobalStringCaches();

            dbLoggingSchemaContext.CleanupLogStrings().IgnoreWarning();
            LogDBWriter.CleanupGlobalStringCaches();
            // Cleanup of users' saved logs runs on the thread pool and is not awaited, so the
            // response returns without waiting for it, and its exceptions do not reach the catch
            // below.
            Task.Run(() => Helpers.CleanupUserSavedLogsForQspace(qSpace)).IgnoreWarning();

            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Response()
            {
                IsSuccess = true,
                Deleted = logsDeleted,
                IsDryRun = isDryRun
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }

	/// <summary>
	/// Counts the log rays of the slot for each of six log levels and returns all six counts in one
	/// response.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics.Response> handle_qSpace_Logs_GetStatistics(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics.Request req, CancellationToken cancellationToken)
    {
        try
        {
            await CheckPermission(QuantumSpacePermissions.LogsPermissions.View);
            DebugEx.Assert(qSpaceId != null);
            if (!qSpace!.SlotId.HasValue)
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics.Response()
                {
                    IsSuccess = false,
                    Message = "No logging slot assigned to qspace"
                };
            int slotId = qSpace.SlotId.Value;

            // All six counts start before any of them is awaited, so they can run concurrently.
            // Each call passes a level together with the next level up, except Critical, which
            // passes Critical for both.
            var countTask_rays_LogLevel_Trace = CountLogRaysByLevelAsync(slotId, LogLevel.Trace, LogLevel.Debug, cancellationToken);
            var countTask_rays_LogLevel_Debug = CountLogRaysByLevelAsync(slotId, LogLevel.Debug, LogLevel.Information, cancellationToken);
            var countTask_rays_LogLevel_Information = CountLogRaysByLevelAsync(slotId, LogLevel.Information, LogLevel.Warning, cancellationToken);
            var countTask_rays_LogLevel_Warning = CountLogRaysByLevelAsync(slotId, LogLevel.Warning, LogLevel.Error, cancellationToken);
            var countTask_rays_LogLevel_Error = CountLogRaysByLevelAsync(slotId, LogLevel.Error, LogLevel.Critical, cancellationToken);
            var countTask_rays_LogLevel_Critical = CountLogRaysByLevelAsync(slotId, LogLevel.Critical, LogLevel.Critical, cancellationToken);

            // The awaits happen in initializer order; if one count throws, the catch returns a
            // failure while the remaining tasks are left unawaited.
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics.Response()
            {
                IsSuccess = true,

                Rays_LogLevel_Trace = await countTask_rays_LogLevel_Trace,
                Rays_LogLevel_Debug = await countTask_rays_LogLevel_Debug,
                Rays_LogLevel_Information = await countTask_rays_LogLevel_Information,
                Rays_LogLevel_Warning = await countTask_rays_LogLevel_Warning,
                Rays_LogLevel_Error = await countTask_rays_LogLevel_Error,
                Rays_LogLevel_Critical = await countTask_rays_LogLevel_Critical
            };
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex);
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
}

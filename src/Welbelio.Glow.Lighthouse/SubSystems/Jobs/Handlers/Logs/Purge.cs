/*
 * Purges log rays from the logging database as a scheduled job, for either the job's own quantum
 * space or every registered one. RunAsync reads the job's purge settings and calls PurgeAsync once
 * per space. It records a JobRunLog row per space and saves all rows together at the end.
 * PurgeAsync uses ApplyFilters to build one filtered query, then deletes matches in chunks on its
 * own database context. ApplyFilters also serves a dry run that only counts matches.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using static Welbelio.SPChannel.Channels.CommonRPCChannel;

namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.Logs
{
    /// <summary>
    /// Job handler that applies the purge to each targeted quantum space and turns failures into
    /// run-log rows and incidents instead of exceptions.
    /// </summary>
    internal sealed class Purge: IJobHandler
    {
        /// <summary>
        /// Category passed to Helpers.ReportIncident when the purge of a space fails.
        /// </summary>
        public const string IncidentCategory = "Lighthouse.SystemJobs.Logs.Purge";
        
        public async Task RunAsync(System.Threading.CancellationToken cancellationToken, Job job)
        {
            // If the metadata is missing or cannot be read as purge settings, the job ends here
            // without touching any space and without writing a run-log row.
            var metadata = job?.Metadata?.FromJSON<global::Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs.Purge.Metadata>(false);
            if (metadata is null)
                return;

            List<long> qspaceIds = new List<long>();
            // A job bound to one quantum space purges only that space. Otherwise the ids are
            // copied from the registry keys into a list, so the loop works on a snapshot.
            if (job.QuantumSpaceId is long qspaceId_filtered)
                qspaceIds.Add(qspaceId_filtered);
            else
                qspaceIds.AddFromSource(Registry.QuantumSpaces.Keys);

            // This context only collects JobRunLog rows. PurgeAsync opens its own context for the
            // deletes, so the run log is not saved in the same unit as the purge.
            var logdb = Registry.DB_Logging.GetDB();
            try
            {
                long deleted = 0;
                foreach (var qspaceId in qspaceIds)
                {
                    var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qspaceId, null);
                    // An id that is no longer in the registry is skipped silently, with no run-log
                    // row.
                    if (qSpace is null)
                        continue;

                    // One row per space. Started is the reference for Duration in the finally
                    // block below.
                    JobRunLog logEntry = new JobRunLog()
                    {
                        JobId = job.Id,
                        QuantumSpaceId = qspaceId,
                        StartedTicks = DateTime.UtcNow.Ticks,
                        Started = DateTime.UtcNow,
                    };

                    int deletedInQSpace = 0;
                    Exception? error = null;
                    try
                    {
                        // ByDate turns Date_OlderThan days into a cutoff before now; with 30, rays
                        // stamped 30 days ago or earlier match. ByVolume keeps only the newest
                        // Volume_KeepLatest matching rays. When a flag is off, its filter is
                        // passed as null and not applied.
                        deletedInQSpace = await PurgeAsync(isDryRun: false, qSpace, metadata.RayTag, Filter_Timestamp_NewerThan: null, Filter_Timestamp_OlderThan: metadata.ByDate ? DateTime.UtcNow.AddDays(-metadata.Date_OlderThan) : null, Filter_Volume_DeleteOlder: null, Filter_Volume_KeepLatest: metadata.ByVolume ? metadata.Volume_KeepLatest : null, metadata.MinLogLevel, metadata.MaxLogLevel, metadata.ServiceName, metadata.ModuleName, metadata.ActionName, metadata.Category, metadata.LogMessage, cancellationToken);
                    }
                    catch (Exception otherEx)
                    {
                        // Remembering the exception lets the success message further down be
                        // skipped, so the failure text set here is kept.
                        error = otherEx;
                        DebugEx.Assert(otherEx, $"Purge failed for qspace with id {qspaceId}");
                        logEntry.ResultCode = 1;
                        // The message is clamped to the column's limit with ".." as the marker, so
                        // a long exception text still fits the row.
                        logEntry.ResultMessage = ("Purge failed, " + otherEx.Message).Clamp(JobRunLog.MaxLength_ResultMessage, "..");
                        logEntry.ResultException = otherEx.ToJSON(false, false, true, false);
                        // A serialized exception longer than 16384 characters is dropped entirely
                        // rather than cut, leaving only the message and code.
                        if (logEntry.ResultException?.Length > 16384)
                            logEntry.ResultException = null;

                        // A failure in one space is reported and the loop goes on with the next
                        // space.
                        await Helpers.ReportIncident(IncidentTypes.CoreSystem_Error, qSpace, $"System-Job '{job.Name}' (Logs.Purge) failed", otherEx.Message, Category: IncidentCategory, Exception: otherEx);
                    }
                    finally 
                    { 
                        // Whole seconds rounded up, so a run of 0.2 s is stored as 1 and any run
                        // that got this far shows at least 1.
                        logEntry.Duration = (int)Math.Ceiling((DateTime.UtcNow - logEntry.Started).TotalSeconds);
                    }
                    // The total counts only spaces that finished; a failed space adds its initial
                    // 0.
                    deleted += deletedInQSpace;
                    if (error is null)
                        logEntry.ResultMessage = $"Deleted {deletedInQSpace} entries";
                    // Rows are only queued here. Nothing reaches the database until the single
                    // save after the loop.
                    logdb.Add(logEntry);
                }
                 
                try
                {
                    // One save for all spaces. If it fails, every row of this run is lost, but the
                    // deletes already done stay done.
                    await logdb.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    // A save failure is asserted and swallowed, so the job itself still completes
                    // normally.
                    DebugEx.Assert(ex, "Failed to save changes");
                }
            }
            finally
            {
                // Disposed in finally so the context is released even if an exception escapes the
                // loop.
                if (logdb is not null)
                    await logdb.DisposeAsync();
            }
        }

        /// <summary>
        /// Deletes, or with isDryRun only counts, the log rays of one space that match every given
        /// filter, and returns that number. While it deletes, it writes the running total into
        /// request_context.Data after each chunk, if a context is given.
        /// </summary>
        public async Task<int> PurgeAsync(bool isDryRun, QuantumSpaceInfo qSpace, string? Filter_RayTag, DateTime? Filter_Timestamp_NewerThan, DateTime? Filter_Timestamp_OlderThan, int? Filter_Volume_DeleteOlder, int? Filter_Volume_KeepLatest, LogLevel Filter_Minimum_LogLevel, LogLevel Filter_Maximum_LogLevel, string? Filter_ServiceName, string? Filter_ModuleName, string? Filter_ActionName, string? Filter_Category, string? Filter_LogMessage, CancellationToken cancellationToken, InProcessRequestInfo request_context = null)
        {
            await using dbLoggingSchemaContext logdb = Registry.DB_Logging.GetDB();

            // SlotId must be set. If it is null, this throws, and RunAsync logs that as a failure
            // for the space.
            int qspaceId = qSpace.SlotId!.Value;
            var LogRays = logdb.GetLogRays(qspaceId);
            var LogEntries = logdb.GetLogEntries(qspaceId);

            // String filters are trimmed before use. The dates, volume limits and log levels pass
            // through unchanged.
            string? Filter_RayTag_clamped = Filter_RayTag?.TrimOrNull();
            DateTime? Filter_Timestamp_NewerThan_clamped = Filter_Timestamp_NewerThan;
            DateTime? Filter_Timestamp_OlderThan_clamped = Filter_Timestamp_OlderThan;
            int? Filter_Volume_DeleteOlder_clamped = Filter_Volume_DeleteOlder;
            int? Filter_Volume_KeepLatest_clamped = Filter_Volume_KeepLatest;
            LogLevel Filter_Minimum_LogLevel_clamped = Filter_Minimum_LogLevel;
            LogLevel Filter_Maximum_LogLevel_clamped = Filter_Maximum_LogLevel;
            string? Filter_ServiceName_clamped = Filter_ServiceName?.TrimOrNull();
            string? Filter_ModuleName_clamped = Filter_ModuleName?.TrimOrNull();
            string? Filter_ActionName_clamped = Filter_ActionName?.TrimOrNull();
            string? Filter_Category_clamped = Filter_Category?.TrimOrNull();
            string? Filter_LogMessage_clamped = Filter_LogMessage?.TrimOrNull();

            var query = ApplyFilters(LogRays, Filter_RayTag_clamped, Filter_Timestamp_NewerThan_clamped, Filter_Timestamp_OlderThan_clamped, Filter_Volume_DeleteOlder_clamped, Filter_Volume_KeepLatest_clamped, Filter_Minimum_LogLevel_clamped, Filter_Maximum_LogLevel_clamped, Filter_ServiceName_clamped, Filter_ModuleName_clamped, Filter_ActionName_clamped, Filter_Category_clamped, Filter_LogMessage_clamped);

            // A dry run counts with the full query, including any volume limit, and returns before
            // the chunk loop and the string cleanup.
            if (isDryRun)
                return await query.CountAsync(cancellationToken);

            // Each pass deletes at most 50,000 rays. The same query is run again each time,
            // because rays already deleted no longer match it. With DeleteOlder, each pass is
            // limited to the rays still left to delete.
            var chunkedFilter = query.Take(10000 * 5);
            int deleted = 0;

            // With 50,000 rays per pass, at most 50 million rays are deleted in one call.
            const int MAX_ITERATIONS = 1000;
            for (int i = 0; i < MAX_ITERATIONS; i++)
            {
                // Cancellation between passes ends the loop quietly and returns the partial total,
                // with the cleanup still run.
                if (cancellationToken.IsCancellationRequested)
                    break;

                // The remaining DeleteOlder budget is recomputed each pass. With 70,000 the first
                // pass removes 50,000, and the next rebuilds the query with 20,000.
                if (Filter_Volume_DeleteOlder_clamped.HasValue)
                    chunkedFilter = ApplyFilters(LogRays, Filter_RayTag_clamped, Filter_Timestamp_NewerThan_clamped, Filter_Timestamp_OlderThan_clamped, Math.Max(0, Filter_Volume_DeleteOlder_clamped.Value - deleted), Filter_Volume_KeepLatest_clamped, Filter_Minimum_LogLevel_clamped, Filter_Maximum_LogLevel_clamped, Filter_ServiceName_clamped, Filter_ModuleName_clamped, Filter_ActionName_clamped, Filter_Category_clamped, Filter_LogMessage_clamped).Take(10000 * 5);

                // ExecuteDeleteAsync runs the delete on the server without loading any rays into
                // memory.
                int chunkDeleted = await chunkedFilter.ExecuteDeleteAsync(cancellationToken);
                deleted += chunkDeleted;
                if (request_context is not null)
                    request_context.Data = deleted.ToString();

                // A pass that removes fewer than 37,500 rays is taken as the last one. For 120,000
                // matches the passes delete 50,000, 50,000 and 20,000, and the third ends the
                // loop. A result between 37,500 and 50,000 still triggers one more pass.
                if (chunkDeleted < (10000 * 3.75))
                    break;

                // Yields between passes so other work on the scheduler can run during a long
                // purge.
                await Task.Yield();
            }
            
            // Runs once after all passes. Its result is not awaited, and warnings about that are
            // suppressed.
            dbLoggingSchemaContext.CleanupLogStrings().IgnoreWarning();
            return deleted;
        }

        /// <summary>
        /// Adds one Where clause per filter that is set. Text filters accept a leading or trailing
        /// '*' as a wildcard: "*err*" becomes Contains, "err*" StartsWith, "*err" EndsWith, and
        /// "err" an exact match. A '*' in the middle stays literal.
        /// </summary>
        internal static IQueryable<LogRay> ApplyFilters(IQueryable<LogRay> query, string? filter_RayTag, DateTime? filter_Timestamp_NewerThan, DateTime? filter_Timestamp_OlderThan, int? filter_Volume_DeleteOlder, int? filter_Volume_KeepLatest, LogLevel filter_Minimum_LogLevel, LogLevel filter_Maximum_LogLevel, string? filter_ServiceName, string? filter_ModuleName, string? filter_ActionName, string? filter_Category, string? filter_LogMessage)
        {
            if (!string.IsNullOrEmpty(filter_RayTag))
            {
                var lowerCase = filter_RayTag.ToLowerInvariant();
                // Start and end are read before the asterisks are trimmed, so they decide which
                // kind of match is used.
                var start = lowerCase[0];
                var end = lowerCase[lowerCase.Length - 1];
                // Trim removes every leading and trailing '*'. A pattern made only of asterisks
                // leaves an empty string, and no tag filter is added.
                var stripped = lowerCase.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (start == '*' && end == '*')
                        query = query.Where(p => p.Tag.String.Contains(stripped));
                    else if (end == '*')
                        query = query.Where(p => p.Tag.String.StartsWith(stripped));
                    else if (start == '*')
                        query = query.Where(p => p.Tag.String.EndsWith(stripped));
                    else
                        query = query.Where(p => p.Tag.String == stripped);
                }
            }

            // A minimum of Trace or below adds no condition. Only a stricter bound filters on the
            // stored byte level.
            if (filter_Minimum_LogLevel > LogLevel.Trace)
            {
                var _minLevel = (byte)filter_Minimum_LogLevel;
                query = query.Where(p => p.LogLevel >= _minLevel);
            }

            // Likewise, a maximum of Critical or above, None included, adds no upper bound.
            if (filter_Maximum_LogLevel < LogLevel.Critical)
            {
                var _maxLevel = (byte)filter_Maximum_LogLevel;
                query = query.Where(p => p.LogLevel <= _maxLevel);
            }

            if (filter_Timestamp_NewerThan.HasValue)
            {
                var ticks = filter_Timestamp_NewerThan.Value.Ticks;
                // Both timestamp bounds are inclusive and compare raw ticks.
                query = query.Where(p => p.TimestampTicks >= ticks);
            }

            if (filter_Timestamp_OlderThan.HasValue)
            {
                var ticks = filter_Timestamp_OlderThan.Value.Ticks;
                query = query.Where(p => p.TimestampTicks <= ticks);
            }

            // Unlike the tag, category and message, this text is not lowercased before matching.
            if (!string.IsNullOrEmpty(filter_ServiceName))
            {
                var lowerCase = filter_ServiceName;
                var start = lowerCase[0];
                var end = lowerCase[lowerCase.Length - 1];
                var stripped = lowerCase.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    // A ray matches when at least one of its entries matches. The same holds for
                    // the module, action, category and message filters.
                    if (start == '*' && end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName.Contains(stripped)));
                    else if (end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName.StartsWith(stripped)));
                    else if (start == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName.EndsWith(stripped)));
                    else
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName == stripped));
                }
            }

            if (!string.IsNullOrEmpty(filter_ModuleName))
            {
                var lowerCase = filter_ModuleName;
                var start = lowerCase[0];
                var end = lowerCase[lowerCase.Length - 1];
                var stripped = lowerCase.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (start == '*' && end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName.Contains(stripped)));
                    else if (end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName.StartsWith(stripped)));
                    else if (start == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName.EndsWith(stripped)));
                    else
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName == stripped));
                }
            }

            if (!string.IsNullOrEmpty(filter_ActionName))
            {
                var lowerCase = filter_ActionName;
                var start = lowerCase[0];
                var end = lowerCase[lowerCase.Length - 1];
                var stripped = lowerCase.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (start == '*' && end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName.Contains(stripped)));
                    else if (end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName.StartsWith(stripped)));
                    else if (start == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName.EndsWith(stripped)));
                    else
                        query = query.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName == stripped));
                }
            }

            if (!string.IsNullOrEmpty(filter_Category))
            {
                // The category pattern is lowercased like the ray tag.
                var lowerCase = filter_Category?.ToLowerInvariant();
                var start = lowerCase[0];
                var end = lowerCase[lowerCase.Length - 1];
                var stripped = lowerCase.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (start == '*' && end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Category.String.Contains(stripped)));
                    else if (end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Category.String.StartsWith(stripped)));
                    else if (start == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Category.String.EndsWith(stripped)));
                    else
                        query = query.Where(p => p.LogEntries.Any(l => l.Category.String == stripped));
                }
            }

            if (!string.IsNullOrEmpty(filter_LogMessage))
            {
                // The message pattern is trimmed again and lowercased. The exact-match branch
                // below compares with the trimmed text, without lowercasing it.
                var trimmedStr = filter_LogMessage?.Trim();
                var lowerCase = trimmedStr?.ToLowerInvariant();
                var start = lowerCase[0]; 
                var end = lowerCase[lowerCase.Length - 1];
                var stripped = lowerCase.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (start == '*' && end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Message.String.Contains(stripped)));
                    else if (end == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Message.String.StartsWith(stripped)));
                    else if (start == '*')
                        query = query.Where(p => p.LogEntries.Any(l => l.Message.String.EndsWith(stripped)));
                    else
                        query = query.Where(p => p.LogEntries.Any(l => l.Message.String == trimmedStr));
                }
            }

            // The volume limit is applied last, so it counts only rays that passed every other
            // filter. If both limits are given, DeleteOlder wins and KeepLatest is ignored. With
            // 1,000 matches, KeepLatest 200 selects the 800 oldest, and DeleteOlder 200 selects
            // the 200 oldest.
            if (filter_Volume_DeleteOlder.HasValue)
                query = query.OrderBy(e => e.TimestampTicks).Take(filter_Volume_DeleteOlder.Value);
            else if (filter_Volume_KeepLatest.HasValue)
                query = query.OrderByDescending(e => e.TimestampTicks).Skip(filter_Volume_KeepLatest.Value);

            return query;
        }
    }
}

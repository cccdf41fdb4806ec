/*
 * Purges stored app state machine records for one quantum space or for every registered one, as a
 * scheduled job driven by JSON metadata. RunAsync lists the app FSM buckets of each space's slot
 * and calls PurgeAsync once per bucket. PurgeAsync narrows the query through ApplyFilters, then
 * either counts the matches or deletes them in chunks. One run-log row per space is added to a
 * single logging database context and saved once after the loop. Any exception escaping the loop
 * is held until that context is disposed, then rethrown.
 */
using Metadata = Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppStateMachines.Purge.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using Microsoft.EntityFrameworkCore;
using System.Runtime.ExceptionServices;

namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.AppStateMachines;

internal sealed class Purge : IJobHandler
{
    public const string IncidentCategory = "Lighthouse.SystemJobs.AppStateMachines.Purge";

	public async Task RunAsync(CancellationToken cancellationToken, Job job)
	{
		// When the job or its metadata is null, or parsing yields null, the job returns without
		// purging or logging anything.
		var meta = job?.Metadata?.FromJSON<Metadata>();

        if (meta is null)
			return;

        List <long> qspacesToPurge = [];

        // A job bound to a quantum space purges only that space; otherwise every key in the
        // registry is processed.
        if (job!.QuantumSpaceId.HasValue)
            qspacesToPurge.Add(job!.QuantumSpaceId!.Value);
        else
            qspacesToPurge.AddFromSource(Registry.QuantumSpaces.Keys);

        var DB_Logging = Registry.DB_Logging.GetDB();
        Exception? ex = null;
        try
        {
            foreach (var Id_qSpace in qspacesToPurge)
            {
                var qSpace = Registry.QuantumSpaces.TryGetOrDefault(Id_qSpace);
                // Spaces that are no longer registered or have no slot are skipped without a log
                // row, because the per-bucket queries need the slot id.
                if (qSpace is null || !qSpace.SlotId.HasValue)
                    continue;

                var log = new JobRunLog() { JobId = job!.Id!, QuantumSpaceId = Id_qSpace };
                log.StartedTicks = DateTime.UtcNow.Ticks;
                log.Started = DateTime.UtcNow;
                int deleted = 0;
                // Counts only the buckets where at least one record was deleted, so buckets with
                // nothing to purge are left out of the result message.
                int deleted_times = 0;
                try
                {
                    var buckets = await Registry.DB_AppData.ExecuteQueryAsync(appdb => appdb.GetAppFSMBuckets(qSpace.SlotId.Value).Select(q => q.Id).ToListAsync());
                    foreach (var id in buckets)
                    {
                        int d = await PurgeAsync(
                            false,
                            qSpace,
                            id,
                            null,
                            meta.ByDate ? DateTime.UtcNow.AddDays(-meta.Date_OlderThan) : null,
                            null,
                            meta.ByVolume ? meta.Volume_KeepLatest : null,
                            meta.Filter_Completed,
                            meta.Filter_Running,
                            meta.Filter_Faulted,
                            meta.Filter_Canceled,
                            cancellationToken);

                        deleted += d;
                        if(d > 0)
                            deleted_times++;
                    }
                }
                catch (Exception e)
                {
                    DebugEx.Assert(e, $"Purge failed for qspace with id {Id_qSpace}");
                    log.ResultCode = 1;
                    log.ResultMessage = $"Purge failed, {e.Message}".Clamp(JobRunLog.MaxLength_ResultMessage);
                    log.ResultException = e.ToJSON(false);
                    // The serialized exception is dropped entirely rather than cut when it exceeds
                    // 16384 characters.
                    if (log.ResultException.Length > 16384)
                        log.ResultException = null;

                await Helpers.ReportIncident(
                            IncidentTypes.Unknown,
                            qSpace,
                            $"System-Job '{job.Name}' (Logs.Purge) failed",
                            e.Message,
                            IncidentCategory,
                            Exception: e);
                }


                // Duration is rounded up to whole seconds, so a run of 0.2 seconds is logged as 1.
                log.Duration = (int)Math.Ceiling((DateTime.UtcNow - log.Started).TotalSeconds);
                log.ResultMessage = $"Deleted {deleted} entries, from {deleted_times} queues";

                DB_Logging.Add(log);
            }

            try
            {
                // All log rows are saved in one call after every space has been processed, and a
                // failure here is only asserted, not rethrown.
                await DB_Logging.SaveChangesAsync(default);
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "Failed to save changes");
            }
        }
        catch (Exception e)
        {
            ex = e;
        }

        // Disposal runs before any captured exception is rethrown, and the capture keeps the
        // original stack trace.
        if (DB_Logging is not null)
            await DB_Logging.DisposeAsync();

        if (ex is not null)
            ExceptionDispatchInfo.Capture(ex).Throw();
    }

    public async Task<int> PurgeAsync(bool isDryRun, QuantumSpaceInfo qSpace, long bucketId, DateTime? Filter_Timestamp_NewerThan, DateTime? Filter_Timestamp_OlderThan,
        int? Filter_Volume_DeleteOlder, int? Filter_Volume_KeepLatest,
        bool Filter_Completed, bool Filter_Running, bool Filter_Faulted, bool Filter_Canceled, CancellationToken cancellationToken)
    {
        await using var appdb = Registry.DB_AppData.GetDB();

        int slotId = qSpace.SlotId!.Value; // Checked before calling this
        IQueryable<AppFSMMachine> query = appdb.GetAppFSMMachines(slotId).Where(j => j.BucketId == bucketId);

        query = ApplyFilters(query, Filter_Timestamp_NewerThan, Filter_Timestamp_OlderThan, Filter_Volume_DeleteOlder, Filter_Volume_KeepLatest,
            Filter_Completed, Filter_Running, Filter_Faulted, Filter_Canceled);

        if (isDryRun)
        {
            // A dry run deletes nothing and reports how many records the filters match.
            return await query.CountAsync();
        }
        else
        {
            // The query is re-run on every pass, so with keep-latest the newest records are
            // skipped again each time and stay in place. With delete-older, each pass is limited to
            // the records still left to delete.
            var chunkedFilter = query.Take(50000);

            int deleted = 0;
            // The loop stops after 1000 passes, on cancellation, or once a pass deletes fewer than
            // 37500 rows. With keep-latest 100 and 120100 matching rows, passes delete 50000,
            // 50000 and then 20000, which ends the loop at 120000.
            for (int i = 0; i < 1000; i++)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                // The delete-older limit shrinks by what has been deleted so far. With a limit of
                // 60000, the first pass deletes 50000 and the second is limited to 10000.
                if (Filter_Volume_DeleteOlder is not null)
                    chunkedFilter = ApplyFilters(appdb.GetAppFSMMachines(slotId).Where(j => j.BucketId == bucketId), Filter_Timestamp_NewerThan, Filter_Timestamp_OlderThan, Math.Max(0, Filter_Volume_DeleteOlder.Value - deleted), Filter_Volume_KeepLatest, Filter_Completed, Filter_Running, Filter_Faulted, Filter_Canceled).Take(50000);

                var d = await chunkedFilter.ExecuteDeleteAsync(cancellationToken);
                deleted += d;
                if (d < 37500)
                    break;

                await Task.Yield();
            }
            return deleted;
        }
    }

    internal static IQueryable<AppFSMMachine> ApplyFilters(IQueryable<AppFSMMachine> query, DateTime? filter_Timestamp_NewerThan, DateTime? filter_Timestamp_OlderThan,
        int? filter_Volume_DeleteOlder, int? filter_Volume_KeepLatest,
        bool Filter_Completed, bool Filter_Running, bool Filter_Faulted, bool Filter_Canceled)
    {
        // Each state flag that is false excludes machines in that state, so clearing all four
        // flags leaves no Completed, Running, Faulted or Canceled machines.
        if (!Filter_Completed)
            query = query.Where(c => c.State != AppStateMachineStates.Completed);
        if (!Filter_Running)
            query = query.Where(c => c.State != AppStateMachineStates.Running);
        if (!Filter_Faulted)
            query = query.Where(c => c.State != AppStateMachineStates.Faulted);
        if (!Filter_Canceled)
            query = query.Where(c => c.State != AppStateMachineStates.Canceled);

        if (filter_Timestamp_NewerThan is not null)
        {
            var ticks = filter_Timestamp_NewerThan.Value.Ticks;

            // A machine whose CompletedAtTicks is 0 is judged by its AddedAtTicks instead.
            query = query.Where(p => (p.CompletedAtTicks >= ticks) || (p.CompletedAtTicks == 0 && p.AddedAtTicks >= ticks));
        }

        if (filter_Timestamp_OlderThan is not null)
        {
            var ticks = filter_Timestamp_OlderThan.Value.Ticks;

            query = query.Where(p => (p.CompletedAtTicks != 0 && p.CompletedAtTicks <= ticks) || (p.CompletedAtTicks == 0 && p.AddedAtTicks <= ticks));
        }

        // When both volume filters are given, only delete-older applies. It takes the oldest N by
        // added time, while keep-latest skips the newest N.
        if (filter_Volume_DeleteOlder is not null)
            query = query.OrderBy(e => e.AddedAtTicks).Take(filter_Volume_DeleteOlder.Value);
        else if (filter_Volume_KeepLatest is not null)
            query = query.OrderByDescending(e => e.AddedAtTicks).Skip(filter_Volume_KeepLatest.Value);

        return query;
    }
}

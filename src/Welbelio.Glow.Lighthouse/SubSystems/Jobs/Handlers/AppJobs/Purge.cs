using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppJobs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using Metadata = Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppJobs.Purge.Metadata;

namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.AppJobs;

/// <summary>
/// Job handler for purging app jobs from the job queues
/// </summary>
internal sealed class Purge : IJobHandler
{
	/// <summary>
	/// Incident category used when reporting incidents from the purge job.
	/// </summary>
	public const string IncidentCategory = "Lighthouse.SystemJobs.AppJobs.Purge";

	/// <summary>
	/// Runs the job
	/// </summary>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <param name="job">The job that needs to run</param>
	/// <returns>The task for the job</returns>
	public async Task RunAsync(CancellationToken cancellationToken, Job job)
	{
		dbLoggingSchemaContext? dbCtx = null;
		try
		{
			// Missing metadata ends the run with nothing deleted and no run log written.
			Metadata? metadata = job?.Metadata?.FromJSON<Metadata>(false);
			if (metadata == null) return;

			List<long> qspaces = [];
			// A job bound to one qspace purges only that one; otherwise every registered qspace is
			// processed.
			if (job?.QuantumSpaceId != null) qspaces.Add(job.QuantumSpaceId.Value);
			else qspaces.AddFromSource(Registry.QuantumSpaces.Keys);

			dbCtx = Registry.DB_Logging.GetDB();

			foreach (long qspace in qspaces)
			{
				var qspaceInfo = Registry.QuantumSpaces.TryGetOrDefault(qspace);
				// Qspaces without a slot get no run log.
				if (qspaceInfo is null || !qspaceInfo.SlotId.HasValue) continue;

				JobRunLog log = new()
				{
					JobId = job!.Id,
					QuantumSpaceId = qspace,
					StartedTicks = DateTime.UtcNow.Ticks,
					Started = DateTime.UtcNow
				};

				int n_purged = 0;
				int n_queues = 0;

				try
				{
					var batch = await Registry.DB_AppData.ExecuteQueryAsync(appdb =>
						appdb.GetAppJobQueues(qspaceInfo.SlotId.Value).Select(q => q.Id).ToListAsync());
					foreach (var queueId in batch)
					{
						int n = await PurgeAsync(
							isDryRun: false,
							qSpace: qspaceInfo,
							queueId: queueId,
							Filter_Timestamp_NewerThan: null,
							Filter_Timestamp_OlderThan: metadata.ByDate ? DateTime.UtcNow.AddDays(-metadata.Date_OlderThan) : null,
							Filter_Volume_DeleteOlder: null,
							Filter_Volume_KeepLatest: metadata.ByVolume ? metadata.Volume_KeepLatest : null,
							Filter_Completed: metadata.Filter_Completed,
							Filter_Pending: metadata.Filter_Pending,
							Filter_Scheduled: metadata.Filter_Scheduled,
							Filter_Running: metadata.Filter_Running,
							Filter_Failed: metadata.Filter_Failed,
							Filter_Faulted: metadata.Filter_Faulted,
							Filter_Canceled: metadata.Filter_Canceled,
							Filter_OneTime: metadata.Filter_OneTime,
							Filter_Recurring: metadata.Filter_Recurring,
							cancellationToken: cancellationToken);

						n_purged += n;
						// Only queues where something was deleted are counted.
						if (n > 0) n_queues++;
					}
				}
				catch (Exception ex)
				{
					DebugEx.Assert(ex, $"Purge failed for qspace with id {qspace}");
					log.ResultCode = 1;
					log.ResultMessage = $"Purge failed, {ex.Message}".Clamp(JobRunLog.MaxLength_ResultMessage);
					log.ResultException = ex.ToJSON();
					// An oversized exception JSON is dropped rather than cut, keeping the column
					// within 16384 characters.
					if (log.ResultException.Length > (16384))
						log.ResultException = null;

					await Helpers.ReportIncident(
						IncidentType: IncidentTypes.ERROR,
						TargetQuantumSpace: qspaceInfo,
						Title: $"System-Job '{job.Name}' (Logs.Purge) failed",
						Description: ex.Message,
						Category: IncidentCategory,
						Exception: ex);
				}
				finally
				{
					// Rounded up, so any run under one second logs as 1.
					log.Duration = (int)Math.Ceiling((DateTime.UtcNow - log.Started).TotalSeconds);
				}

				log.ResultMessage = $"Deleted {n_purged} entries, from {n_queues} queues";
				dbCtx.Add(log);
			}

			try
			{
				// All run logs are saved in one call after every qspace; a failure here is only
				// asserted, not rethrown.
				await dbCtx.SaveChangesAsync();
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, $"Failed to save changes");
			}
		}
		finally
		{
			if (dbCtx != null) await dbCtx.DisposeAsync();
		}
	}

	/// <summary>
	/// Deletes app jobs of a job queue from the database
	/// </summary>
	/// <param name="isDryRun">Run without actually deleting anything</param>
	/// <param name="qSpace">The qspace where the jobs are</param>
	/// <param name="queueId">The job queue.</param>
	/// <param name="Filter_Timestamp_NewerThan">Filter jobs on date-time. Delete NewerThan (after this date)</param>
	/// <param name="Filter_Timestamp_OlderThan">Filter jobs on date-time. Delete OlderThan (before this date)</param>
	/// <param name="Filter_Volume_DeleteOlder">Filter jobs on volume. Delete N of the oldest jobs</param>
	/// <param name="Filter_Volume_KeepLatest">Filter jobs on volume. Keep N of the newest jobs</param>
	/// <param name="Filter_Completed">Include completed jobs</param>
	/// <param name="Filter_Pending">Include pending jobs</param>
	/// <param name="Filter_Scheduled">Include scheduled jobs</param>
	/// <param name="Filter_Running">Include running jobs</param>
	/// <param name="Filter_Failed">Include failed jobs</param>
	/// <param name="Filter_Faulted">Include faulted jobs</param>
	/// <param name="Filter_Canceled">Include canceled jobs</param>
	/// <param name="Filter_OneTime">Include one-time jobs</param>
	/// <param name="Filter_Recurring">Include recurring jobs</param>
	/// <param name="cancellationToken">The cancellation token</param>
	/// <returns>How many jobs were deleted</returns>
	public async Task<int> PurgeAsync(
		bool isDryRun,
		QuantumSpaceInfo qSpace,
		long queueId,
		DateTime? Filter_Timestamp_NewerThan,
		DateTime? Filter_Timestamp_OlderThan,
		int? Filter_Volume_DeleteOlder,
		int? Filter_Volume_KeepLatest,
		bool Filter_Completed,
		bool Filter_Pending,
		bool Filter_Scheduled,
		bool Filter_Running,
		bool Filter_Failed,
		bool Filter_Faulted,
		bool Filter_Canceled,
		bool Filter_OneTime,
		bool Filter_Recurring,
		CancellationToken cancellationToken)
	{
		// Each queue gets its own context, disposed even when a delete throws.
		var appdb = Registry.DB_AppData.GetDB();
		try
		{
			// The caller only passes qspaces that have a SlotId.
			int qspaceslotid = qSpace.SlotId!.Value;

			IQueryable<AppJob> query = appdb.GetAppJobs(qspaceslotid).Where(j => j.QueueId == queueId);

			query = ApplyFilters(
				query: query,
				filter_Timestamp_NewerThan: Filter_Timestamp_NewerThan,
				filter_Timestamp_OlderThan: Filter_Timestamp_OlderThan,
				filter_Volume_DeleteOlder: Filter_Volume_DeleteOlder,
				filter_Volume_KeepLatest: Filter_Volume_KeepLatest,
				Filter_Completed: Filter_Completed,
				Filter_Pending: Filter_Pending,
				Filter_Scheduled: Filter_Scheduled,
				Filter_Running: Filter_Running,
				Filter_Failed: Filter_Failed,
				Filter_Faulted: Filter_Faulted,
				Filter_Canceled: Filter_Canceled,
				Filter_OneTime: Filter_OneTime,
				Filter_Recurring: Filter_Recurring);
			
			if (isDryRun)
			{
				// A dry run counts every matching row, without the 50,000-row batching.
				return await query.CountAsync();
			}
			else
			{
				// Each ExecuteDeleteAsync re-runs the whole filtered query, so rows removed by one
				// batch drop out and the next batch takes the following 50,000; with KeepLatest
				// the newest N are skipped again each time and stay kept. With DeleteOlder, each batch
				// is limited to the jobs still left to delete.
				var chunkedFilter = query.Take(50_000);
				int deleted = 0;
				// chunk jobs to process, to not overload the tmeout limit
				// lets say, do 1m in 1000 batches of 50k
				for (int i = 0; i < 1000; i++)
				{
					// Cancellation is checked only between batches; the count deleted so far is
					// still returned.
					if (cancellationToken.IsCancellationRequested) break;

					if (Filter_Volume_DeleteOlder.HasValue)
						chunkedFilter = ApplyFilters(appdb.GetAppJobs(qspaceslotid).Where(j => j.QueueId == queueId), Filter_Timestamp_NewerThan, Filter_Timestamp_OlderThan, Math.Max(0, Filter_Volume_DeleteOlder.Value - deleted), Filter_Volume_KeepLatest, Filter_Completed, Filter_Pending, Filter_Scheduled, Filter_Running, Filter_Failed, Filter_Faulted, Filter_Canceled, Filter_OneTime, Filter_Recurring).Take(50_000);

					int n_batch = await chunkedFilter.ExecuteDeleteAsync(cancellationToken);
					deleted += n_batch;

					// A batch under 37,500 rows means the filter is close to exhausted, so the
					// loop stops rather than running another near-empty delete; at most 1000
					// batches, about 50 million rows, go per queue.
					if (n_batch < (50_000 * .75)) break;
					await Task.Yield(); // cooperative wait
				}
				return deleted;
			}
		}
		finally
		{
			if (appdb != null)
				await appdb.DisposeAsync();
		}
	}

	/// <summary>
	/// Get's the current queue with the list of filters applied
	/// </summary>
	internal static IQueryable<AppJob> ApplyFilters(
		IQueryable<AppJob> query,
		DateTime? filter_Timestamp_NewerThan,
		DateTime? filter_Timestamp_OlderThan,
		int? filter_Volume_DeleteOlder,
		int? filter_Volume_KeepLatest,
		bool Filter_Completed,
		bool Filter_Pending,
		bool Filter_Scheduled,
		bool Filter_Running,
		bool Filter_Failed,
		bool Filter_Faulted,
		bool Filter_Canceled,
		bool Filter_OneTime,
		bool Filter_Recurring)
	{
		// Each false flag excludes that state; a true flag adds no condition.
		if (!Filter_Completed) query = query.Where(c => c.State != AppJobStates.Completed);
		if (!Filter_Pending) query = query.Where(c => c.State != AppJobStates.Pending);
		if (!Filter_Scheduled) query = query.Where(c => c.State != AppJobStates.Scheduled);
		if (!Filter_Running) query = query.Where(c => c.State != AppJobStates.Running);
		if (!Filter_Failed) query = query.Where(c => c.State != AppJobStates.Failed);
		if (!Filter_Faulted) query = query.Where(c => c.State != AppJobStates.Faulted);
		if (!Filter_Canceled) query = query.Where(c => c.State != AppJobStates.Canceled);

		if (!Filter_OneTime) query = query.Where(c => c.JobType != AppJobTypes.OneTime);
		if (!Filter_Recurring) query = query.Where(c => c.JobType != AppJobTypes.Recurring);

		if (filter_Timestamp_NewerThan.HasValue)
		{
			long ticks = filter_Timestamp_NewerThan.Value.Ticks;
			// A job with CompletedAtTicks of 0 is judged by AddedAtTicks instead.
			query = query.Where(p =>
				p.CompletedAtTicks >= ticks ||
				(p.CompletedAtTicks == 0 && p.AddedAtTicks >= ticks));
		}
		if (filter_Timestamp_OlderThan.HasValue)
		{
			long ticks = filter_Timestamp_OlderThan.Value.Ticks;
			query = query.Where(p =>
				(p.CompletedAtTicks != 0 && p.CompletedAtTicks <= ticks) ||
				(p.CompletedAtTicks == 0 && p.AddedAtTicks <= ticks));
		}

		// DeleteOlder wins over KeepLatest when both are set; either counts only jobs that passed
		// the state, type and time filters. Example: 120 matching jobs with KeepLatest 100 leaves
		// the 20 oldest to delete.
		if (filter_Volume_DeleteOlder.HasValue)
		{
			query = query.OrderBy(e => e.AddedAtTicks).Take(filter_Volume_DeleteOlder.Value);
		}
		else if (filter_Volume_KeepLatest.HasValue)
		{
			query = query.OrderByDescending(e => e.AddedAtTicks).Skip(filter_Volume_KeepLatest.Value);
		}
		return query;
	}
}

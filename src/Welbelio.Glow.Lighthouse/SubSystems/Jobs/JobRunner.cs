/*
 * Polls enabled jobs on a one-minute period and picks those whose cron expression fell due between
 * the previous check and now. It flags them as running in the master database and runs their
 * handlers in parallel in the background. Start creates the worker. BeginStop disposes the worker
 * and cancels the shared stopping token, which in-flight handlers receive. StopAsync then awaits
 * every batch still tracked in inProgress.
 */
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs;

// Periodic job check against Jobs.Cron; marks jobs RUNNING and enqueues handlers.
internal sealed class JobRunner
{
	public const string IncidentCategory = "Lighthouse.SystemJobs";

	private PeriodicWorker? worker;
	/// <summary>
	/// Set ten minutes ahead, so ticks are skipped until that time passes after construction.
	/// </summary>
	private DateTime lastRunTimestamp = DateTime.UtcNow.AddMinutes(10);
	private readonly CancellationTokenSource stoppingCTS = new();
	private readonly HashSetTS<Task> inProgress = new();

	// handlers
	private readonly Dictionary<(JobCategories category, int subCategory), Type> handlers;

	// Periodic job run log cleanup task
	DateTime lastCleanupTimestamp = DateTime.UtcNow.AddMinutes(10);

    //////////////////////////////////////////////////////////////////////////

	public JobRunner()
	{
		handlers = new()
		{
            { (JobCategories.Logs,         (int)JobHandlers.LogsHandlers.Purge ),             typeof( Handlers.Logs.Purge) },
            { (JobCategories.Archives,     (int)JobHandlers.ArchivesHandlers.Purge),          typeof( Handlers.Archives.Purge) },
            { (JobCategories.Metrics,      (int)JobHandlers.MetricsHandlers.Purge),           typeof( Handlers.Metrics.Purge) },
			{ (JobCategories.AppJobs,      (int)JobHandlers.AppJobsgHandlers.Purge),          typeof( Handlers.AppJobs.Purge) },
			{ (JobCategories.AppStateMachines, (int)JobHandlers.AppStateMachinesHandlers.Purge), typeof( Handlers.AppStateMachines.Purge) },
        };
	}
	public void Start()
	{
		this.worker = new PeriodicWorker(workerEntry, TimespanEx.FromMinutes(1), fixedRate: true);
	}

	public void BeginStop()
	{
		try { Interlocked.Exchange( ref this.worker, null )?.Dispose(); } catch { }
		try { this.stoppingCTS.Cancel(); } catch { }
	}

	public async Task StopAsync()
	{
		// Takes a snapshot and empties the set so later continuations find nothing to remove;
		// batch exceptions are swallowed.
		var inflight = inProgress.GetAndClear().ToArray();
		if( inflight.Length != 0 )
		{
			try { await Task.WhenAll( inflight ); } catch {}
		}
	}

    //////////////////////////////////////////////////////////////////////////
    #region [worker]

	private async ValueTask workerEntry(CancellationToken ct)
	{
		try
		{
			DateTime now = DateTime.UtcNow;
			// Once stopping is requested, no new batch starts even if the worker fires again.
			if (this.lastRunTimestamp > now || this.stoppingCTS.Token.IsCancellationRequested) return;

			await using dbMasterSchemaContext ctx = Registry.DB_Master.GetDB();

			List<long> job2run = [];
			var listOfJobs = await ctx.Jobs
				.Where( j => 
					j.IsEnabled &&
					(	(
							j.QuantumSpaceId != null &&
							j.QuantumSpace!.IsEnabled
						) || (
							j.UserId != null &&
							j.User!.IsEnabled
						)
					)
				)
				.Select( j => new { j.Id, j.CronExpression } )
				.ToListAsync();
			foreach (var job in listOfJobs)
			{
				try
				{
					// A job whose expression fails to parse is silently skipped. Example: with the
					// last check at 10:00:30 and now 10:01:30, an every-minute expression yields
					// 10:01:00, which is due.
					var cronParser = Cronos.CronExpression.Parse(job.CronExpression);
					var nextOccurance = cronParser.GetNextOccurrence(this.lastRunTimestamp);
					if ( nextOccurance != null && nextOccurance.Value <= now )
					{
						job2run.Add(job.Id);
					}
				}
				catch { }
			}
			// The next window starts exactly where this one ended, so an occurrence is neither
			// missed nor counted twice.
			this.lastRunTimestamp = now;

			if (job2run.Count == 0) return;

			List<Job> jobs2start = await ctx.Jobs
				.Where(j => job2run.Contains(j.Id))
				.ToListAsync();

			try
			{
				foreach (Job job in jobs2start)
				{
					job.IsRunning = true;
					job.LastRunTimestamp = now;
				}
				// If saving fails, the handlers still run below.
				await ctx.SaveChangesAsync();
			}
			catch (Exception x) { DebugEx.Assert(x, "Unhandled exception while marking jobs as RUNNING"); }

			/////////
			var task = Parallel.ForEachAsync(
				jobs2start,
				this.stoppingCTS.Token,
				async (job, ct) =>
				{
					try
					{
						// Jobs with no registered category pair, or whose type is not an
						// IJobHandler, are skipped; each job gets a fresh handler instance.
						if (this.handlers.TryGetValue((job.Category, job.SubCategory), out var handlerType))
						{
							if (handlerType != null && Activator.CreateInstance(handlerType) is IJobHandler handler)
							{
								await handler.RunAsync( ct, job );
							}
						}
					}
					catch( Exception x ) 
					{ 
						DebugEx.Assert( x, "Unhandled exception in JobRunner.Handler run" );
					}
				}
			);
			// The batch is not awaited, so this tick returns while handlers run; tracking lets
			// StopAsync wait for it.
			inProgress.Add(task);
			task.ContinueWith(t => inProgress.Remove(t));

			// Reached only on ticks that start at least one job, so cleanup runs at most about
			// once a day.
			if ((DateTime.UtcNow - this.lastCleanupTimestamp).TotalDays > 1)
			{
				this.lastCleanupTimestamp = DateTime.UtcNow;

				try
				{
					long cutoff = DateTime.UtcNow.AddMonths(-3).Ticks;
					await using var ctx2 = Registry.DB_Logging.GetDB();
					await ctx2.JobRunLogs.Where(l => l.StartedTicks < cutoff).ExecuteDeleteAsync();
				}
				catch { }
			}
		}
		catch (Exception x) { DebugEx.Assert(x, "Unhandled exception in JobRunner heartbeat"); }
	}

    #endregion
}

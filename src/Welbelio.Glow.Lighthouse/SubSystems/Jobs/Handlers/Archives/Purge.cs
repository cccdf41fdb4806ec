/*
 * Removes hologram records and their files for one quantum space or for every registered one,
 * based on the job's JSON metadata. RunAsync reads the date and volume filters, calls PurgeAsync
 * for each space, and adds one run log per space to the logging database, saving them together at
 * the end. PurgeAsync leaves out the deployed hologram, bulk-deletes the matching rows and then
 * removes their files with retries. A failure in one space is reported as an incident and does not
 * stop the remaining spaces.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.SDK;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.Archives;

internal sealed class Purge : IJobHandler
{
	public const string IncidentCategory = "Lighthouse.SystemJobs.Archives.Purge";

	public async Task RunAsync(CancellationToken ct, Job job)
	{
		var mt = job?.Metadata?.FromJSON<API.Internal.Lighthouse.Jobs.Archives.Purge.Metadata>();
		// Missing or unparsable metadata ends the job without writing any run log.
		if (mt is null) return;
		List<long> qspaces = [];
		if (job!.QuantumSpaceId is not null)
			qspaces.Add(job!.QuantumSpaceId!.Value);
		else
			qspaces.AddFromSource(Registry.QuantumSpaces.Keys);
		await using (dbLoggingSchemaContext db = Registry.DB_Logging.GetDB())
		{
			long deleted = 0;
			foreach (var qspaceid in qspaces)
			{
				// Ids absent from the registry are skipped without a log entry.
				if (Registry.QuantumSpaces.TryGetOrDefault(qspaceid) is not QuantumSpaceInfo qSpace)
					continue;
				var log = new JobRunLog()
				{
					JobId = job.Id,
					QuantumSpaceId = qspaceid,
				};
				log.StartedTicks = DateTime.UtcNow.Ticks;
				log.Started = DateTime.UtcNow;
				int deletedByQSpace = 0;
				try
				{
					deletedByQSpace = await PurgeAsync(qSpace,
						mt.ByDate ? DateTime.UtcNow.AddDays(-mt.Date_OlderThan) : null,
						mt.ByVolume ? mt.Volume_KeepLatest : null);
				}
				catch (Exception ex)
				{
					DebugEx.Assert(ex, $"Purge failed for qspace with id {qspaceid}");
					log.ResultCode = 1;
					log.ResultMessage = $"Purge failed, {ex.Message}".Clamp(JobRunLog.MaxLength_ResultMessage, "..");
					log.ResultException = ex.ToJSON();
					// Exception JSON over 16384 characters is dropped entirely rather than
					// truncated.
					if (log.ResultException.Length > 16384)
						log.ResultException = null;
					await Helpers.ReportIncident(IncidentTypes.LogicalError, qSpace, $"System-Job '{job.Name}' (Archives.Purge) failed", ex.Message, IncidentCategory, null, null, ex);
				}
				finally
				{
					// Rounds up to whole seconds, so a 1.2 s run is stored as 2.
					log.Duration = (int)Math.Ceiling((DateTime.UtcNow - log.Started).TotalSeconds);
				}
				deleted += deletedByQSpace;
				log.ResultMessage = $"Deleted {deletedByQSpace} entries";
				db.Add(log);
			}
			try
			{
				await db.SaveChangesAsync();
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Failed to save changes");
			}
		}
	}

	public async Task<int> PurgeAsync(QuantumSpaceInfo qSpace, DateTime? Filter_Timestamp_OlderThan, int? Filter_Volume_KeepLatest,  long? hologramId = null)
	{
		long _qSpaceId = qSpace.Id;
		long? _holoId = hologramId;
		await using (dbMasterSchemaContext db = Registry.DB_Master.GetDB())
		{
			// ===== safety: never delete deployed hologram
			long? deployed = await db.QuantumSpaces
				.Where(q => q.Id == _qSpaceId)
				.Select(q => q.Deployment!.HologramId)
				.FirstOrDefaultAsync();
			// Throws only when an explicit hologram id is the deployed one; filter-based purges
			// just exclude it below.
			if (deployed != null && _holoId != null && deployed == _holoId)
				throw new Exception("Cannot delete deployed hologram/deployment");

			IQueryable<Hologram> holos = db.Holograms.Where(h => h.QuantumSpaceId == _qSpaceId);
			if (deployed is not null)
				holos = holos.Where(h => h.Id != deployed.Value);

			if (_holoId is not null)
				holos = holos.Where(h => h.Id == _holoId.Value);
			else
			{
				if (Filter_Timestamp_OlderThan is not null)
					holos = holos.Where(h => h.AddedAt < Filter_Timestamp_OlderThan.Value);
				if (Filter_Volume_KeepLatest is not null)
					holos = holos.OrderByDescending(e => e.AddedAt).Skip(Filter_Volume_KeepLatest.Value).Take(1000000);
			}

			List<long> deleted = await holos.Select(h => h.Id).ToListAsync();
			if (deleted.Count == 0)
				return 0;
			// Rows are deleted before files, so a file failure cannot restore them.
			await db.Holograms.Where(h => deleted.Contains(h.Id)).ExecuteDeleteAsync();

			// delete only if NOT a deployed version
			for (int i = 0; i < 3; i++)
			{
				try
				{
					// A failed pass restarts the whole list; File.Exists skips files already
					// removed, and after three failed passes the method continues silently.
					foreach (var id in deleted)
					{
						var file = Registry.GetDirectory_HologramFile(qSpace.Id, id);

						if (File.Exists(file))
							File.Delete(file);
					}
					break;
				}
				catch
				{
					await Task.Delay(500);
				}
			}
			await qSpace.CleanupFiles();
			// The count is of deleted database rows, whether or not their files were removed.
			return deleted.Count;
		}
	}
}

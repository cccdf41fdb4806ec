/*
 * Deletes metric entries older than a configured number of days, for one quantum space or every
 * registered one. RunAsync reads the job metadata and picks the target spaces. It calls PurgeAsync
 * for each space and records one JobRunLog per space, saving them all together at the end.
 * PurgeAsync opens its own metrics database context for each call, while the logging context is
 * shared across the loop and disposed in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EFCoreSecondLevelCacheInterceptor;

using Microsoft.EntityFrameworkCore;

using Welbelio.Glow.API.Internal.Lighthouse.Jobs.Metrics.Purge;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

using static Welbelio.Extensions;

namespace Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.Metrics
{
	internal sealed class Purge : IJobHandler
	{
		public const string IncidentCategory = nameof( Lighthouse ) + ".SystemJobs." + nameof( Metrics ) + "." + nameof( Purge );

		public async Task RunAsync( CancellationToken ct, Job job )
		{
			// Get metadata
			var metadata = job?.Metadata?.FromJSON<Metadata>();
			// Missing or unparsable metadata ends the run silently, with no log rows written.
			if ( metadata is null ) return;

			var qSpaceIds = new List<long>();
			// A job bound to one space purges only that space; otherwise it covers all registered
			// spaces.
			if ( job.QuantumSpaceId is not null)
				qSpaceIds.Add( job.QuantumSpaceId.Value );
			else
				qSpaceIds.AddFromSource( Registry.QuantumSpaces.Keys );

			// Get logging database
			var loggingDb = Registry.DB_Logging.GetDB();
			try
			{
				long totalDeleted = 0;

				foreach ( var qSpaceId in qSpaceIds )
				{
					var qSpace = Registry.QuantumSpaces.TryGetOrDefault( qSpaceId );
					// Ids that no longer resolve are skipped without a log row.
					if ( qSpace is null ) continue;

					// logging
					var jrl = new JobRunLog()
					{
						JobId = job.Id,
						QuantumSpaceId = qSpaceId,
						StartedTicks = DateTime.UtcNow.Ticks,
					};
					jrl.Started = DateTime.UtcNow;

					int deleted = 0;
					try
					{
						// The cutoff is now minus Date_OlderThan days, so 30 removes entries older
						// than 30 days.
						deleted = await PurgeAsync( qSpace, DateTime.UtcNow.AddDays(-metadata.Date_OlderThan) );
					}
					catch ( Exception ex )
					{
						DebugEx.Assert( ex, $"Purge failed for qspace with id {qSpaceId}" );

						// update logging
						jrl.ResultCode = 1;
						jrl.ResultMessage = $"Purge failed, { ex.Message }".Clamp( JobRunLog.MaxLength_ResultMessage, ".." );
						jrl.ResultException = ex.ToJSON( false, false, true, false );
						// Serialized exceptions over 16384 characters are dropped rather than
						// truncated.
						if ( jrl.ResultException.Length > 16384 ) jrl.ResultException = null; // to long, set to null

						//Report incident
						await Helpers.ReportIncident( SDK.IncidentTypes.MajorIssue, qSpace,
							$"System-Job '{ job.Name }' ({ nameof( Metrics ) }.{ nameof( Purge ) }) failed",
							ex.Message, IncidentCategory, Exception: ex );
					}

					totalDeleted += deleted;

					// logging
					jrl.ResultMessage = $"Deleted {deleted} entries";
					// Rounds up to whole seconds, so a 0.2 s purge records 1.
					jrl.Duration = (int)Math.Ceiling((DateTime.UtcNow - jrl.Started).TotalSeconds);
					loggingDb.Add( jrl );
				}

				// commit loggingDb changes
				try { await loggingDb.SaveChangesAsync(); }
				catch ( Exception ex ) { DebugEx.Assert( ex, $"Failed to save changes" ); }
			}
			finally
			{
				if ( loggingDb is not null )
					await loggingDb.DisposeAsync();
			}
		}


		public async Task<int> PurgeAsync( QuantumSpaceInfo qSpace, DateTime Filter_Timestamp_OlderThan )
		{
			var _qSpaceId = qSpace.Id;
			var db = Registry.DB_Metrics.GetDB();
			try
			{
				var metadataRecord = await db.MetricMetadata.Where( h => h.QuantumSpaceId == _qSpaceId ).FirstOrDefaultAsync();
				// A space without a metadata record has nothing to purge.
				if ( metadataRecord is null ) return 0;
				long metadataId = metadataRecord.Id;

				var deleted = 0;

				// Timestamps are stored as whole minutes since the serialization epoch, so a
				// cutoff two days after the epoch gives 2880.
				var cutoff = (long)(Filter_Timestamp_OlderThan - TimespanEx.TimestampSerializationEpoch).TotalMinutes;
				// ExecuteDeleteAsync runs each delete directly in the database without loading
				// entities, and the five counts are summed.
				deleted += await db.Entries_E.Where(  m => m.MetadataId == metadataId && m.Timestamp < cutoff ).ExecuteDeleteAsync();
				deleted += await db.Entries_Q.Where(  m => m.MetadataId == metadataId && m.Timestamp < cutoff ).ExecuteDeleteAsync();
				deleted += await db.Entries_QE.Where( m => m.MetadataId == metadataId && m.Timestamp < cutoff ).ExecuteDeleteAsync();
				deleted += await db.Entries_QES.Where(m => m.MetadataId == metadataId && m.Timestamp < cutoff ).ExecuteDeleteAsync();
				deleted += await db.Entries_QS.Where( m => m.MetadataId == metadataId && m.Timestamp < cutoff ).ExecuteDeleteAsync();

				return deleted;
			}
			finally { await db.DisposeAsync(); }
		}
	}
}

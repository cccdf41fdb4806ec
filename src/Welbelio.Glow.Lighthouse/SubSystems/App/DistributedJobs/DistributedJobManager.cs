/*
 * Keeps persistent job queues in the app-data database, keyed by quantum space, service name and
 * queue name, and hands their jobs to workers. Callers add jobs. Workers request a Created job,
 * which becomes Assigned with a deadline, then send status reports that push the deadline back, or
 * a result that moves the job to Completed, Cancelled, Faulted, Failed or Repeat. A timeout
 * detector resets every job whose AssignmentTimeoutAtTicks has passed to Created, which reclaims
 * stalled assignments and also releases delayed, backed-off and cron jobs. Each operation first
 * resolves its queue through getOrCreateQueueId, which caches per-queue metadata and counters that
 * the metrics worker drains. Start must be called for either worker to run.
 */
using Cronos;

using EFCoreSecondLevelCacheInterceptor;

using Microsoft.EntityFrameworkCore;

using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;

using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

using SubmitResultRequest = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult.Request;
using SubmitStatusRequest = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus.Request;


namespace Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs;

internal sealed class DistributedJobManager
{
    /// <summary>
    /// How long an assigned job may go without a status report before the timeout detector returns
    /// it to Created; RequestJob and each SubmitStatus set the deadline to now plus this value, and
    /// the detector only notices an expired deadline on its next pass.
    /// </summary>
    private static readonly TimeSpan DefaultJobTimeout = TimeSpan.FromSeconds( 80 );
    /// <summary>
    /// Used by Add whenever the caller's MaxRetries is zero or negative.
    /// </summary>
    private const int DefaultMaxRetries = 20;

    /// <summary>
    /// Back-off before a Failed job is offered again, indexed by Failures minus one and clamped to
    /// the last entry. The delay is stored as AssignmentTimeoutAtTicks, so it is the timeout
    /// detector, not SubmitResult, that re-queues the job.
    /// </summary>
    private static readonly TimeSpan[] FailureRequeueBackOffTimes = [
        TimeSpan.FromSeconds( 2 ), // 1st attempt
        TimeSpan.FromSeconds( 5 ), // 2nd attempt
        TimeSpan.FromSeconds( 10 ), // 3rd attempt
        TimeSpan.FromSeconds( 20 ), // 4th attempt
        TimeSpan.FromSeconds( 30 ), // 5th attempt
        TimeSpan.FromMinutes( 1 ), // 6th attempt
        TimeSpan.FromMinutes( 2 ), // 7th attempt
        TimeSpan.FromMinutes( 3 ), // 8th attempt
        TimeSpan.FromMinutes( 5 ), // 9th attempt
        TimeSpan.FromMinutes( 10 ), // 10th attempt
        TimeSpan.FromMinutes( 15 ) // >= 11th attempt
    ];



    /// <summary>
    /// Cache key for QueueMetadata. getOrCreateQueueId builds it from lowercased names, so
    /// "Mail"/"Send" and "mail"/"send" share one entry.
    /// </summary>
    public readonly struct LocalQueueKey( long quantumSpaceId, string serviceName, string queueName ) : IEquatable<LocalQueueKey>
    {
        public readonly long QuantumSpaceId = quantumSpaceId;
        public readonly string ServiceName = serviceName;
        public readonly string QueueName = queueName;


        /// <summary>
        /// Boxed comparison; an object of any other type is never equal.
        /// </summary>
        public override bool Equals ( object obj )
        {
            if(obj is LocalQueueKey last)
                return Equals( ref last );
            return false;
        }

        public bool Equals ( LocalQueueKey other )
        {
            return Equals( ref other );
        }

        /// <summary>
        /// Shared comparison behind both other Equals overloads; strings are compared ordinally
        /// with ==, so two null names count as equal.
        /// </summary>
        public bool Equals ( ref readonly LocalQueueKey other )
        {
            return QuantumSpaceId == other.QuantumSpaceId &&
            ServiceName == other.ServiceName &&
            QueueName == other.QueueName;
        }

        /// <summary>
        /// Combines the same three fields Equals compares, so equal keys always hash alike; null
        /// names are accepted.
        /// </summary>
        public override int GetHashCode ()
        {
            return HashCode.Combine( QuantumSpaceId, ServiceName, QueueName );
        }
    }


    /// <summary>
    /// In-memory state for one resolved queue, created once by getOrCreateQueueId and shared by all
    /// callers until DeleteQueue removes it. Locker serializes RequestJob for this queue; TagLocker
    /// and Tags serve getOrCreateTag, where Tags maps a lowercased tag name to its database id.
    /// </summary>
    public sealed class QueueMetadataDesc ( QuantumSpaceInfo qSpace, long id, int slotId, LocalQueueKey localKey )
    {
        public readonly QuantumSpaceInfo qSpace = qSpace;
        public readonly LocalQueueKey LocalKey = localKey;
        public readonly long Id = id;
        public readonly int SlotId = slotId;
        public readonly AsyncLocker Locker = new();
        public readonly AsyncLocker TagLocker = new();
        public readonly DictionaryTS<string, long> Tags = new( StringComparer.OrdinalIgnoreCase );

        /// <summary>
        /// IsPaused and IsEnabled are read from the database when the entry is first loaded; after
        /// that they change only through PauseContinue and DisableEnable, since the cached entry is
        /// never reloaded.
        /// </summary>
        public bool IsPaused { get; set; }
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Holds the last 200 samples; at one sample every 20 seconds that is 4000 seconds, about
        /// 66 minutes of history.
        /// </summary>
        public readonly FileCircularBufferTS<MetricsSample> MetricsLog = new( 200, Registry.GetSharedMetricsFile() );
        /// <summary>
        /// Running counters since the last metrics pass; the byte counters are added with
        /// Interlocked and all four are drained to zero by periodicWorker_Metrics_Handler.
        /// </summary>
        public ulong Metrics_Enqueues = 0;
        public ulong Metrics_Dequeues = 0;
        public long Metrics_DataWrite = 0;
        public long Metrics_DataRead = 0;


        /// <summary>
        /// One metrics interval for a queue; DataWrite and DataRead hold KiB, because the handler
        /// divides the byte counters by 1024.
        /// </summary>
        public struct MetricsSample
        {
            public DateTime Timestamp { get; set; }
            public ulong Enqueues { get; set; }
            public ulong Dequeues { get; set; }
            public ulong DataWrite { get; set; }
            public ulong DataRead { get; set; }
        }
    }



    private readonly PeriodicWorker periodicWorker_TimeoutDetector;
    private readonly PeriodicWorker periodicWorker_Metrics;

    /// <summary>
    /// Entries are added by getOrCreateQueueId and removed only by DeleteQueue.
    /// </summary>
    private readonly ConcurrentDictionary<LocalQueueKey, QueueMetadataDesc> QueueMetadata = new();
    /// <summary>
    /// Serializes cache misses and DeleteQueue, so two concurrent first calls for one key cannot
    /// both create a queue row, and a delete cannot interleave with a load.
    /// </summary>
    private readonly AsyncLocker metadataLoaderLocker = new();


    /// <summary>
    /// Only builds the two workers; neither runs until Start.
    /// </summary>
    public DistributedJobManager () : base()
    {
        periodicWorker_TimeoutDetector = new PeriodicWorker( periodicWorker_TimeoutDetector_Handler, TimespanEx.FromSeconds( 5 ), false, TimespanEx.FromSeconds( 10 ) );
        periodicWorker_Metrics = new PeriodicWorker( periodicWorker_Metrics_Handler, TimespanEx.FromSeconds( 20 ) );
    }

    /// <summary>
    /// Any exception from starting the workers goes to DebugEx.Assert and is not rethrown.
    /// </summary>
    public async Task Start ()
    {
        try
        {
            periodicWorker_TimeoutDetector.Start();
            periodicWorker_Metrics.Start();
        }
        catch(Exception ex) { DebugEx.Assert( ex, false ); }
    }
    public async Task StopAsync ()
    {
        try
        {
            periodicWorker_TimeoutDetector.Stop();
            periodicWorker_Metrics.Stop();
        }
        catch(Exception ex) { DebugEx.Assert( ex, false ); }
    }



    /// <summary>
    /// Inserts a new job or updates an existing one and returns success, an error text and the job
    /// id. When job.Id names an existing row in this queue, only the payload, description, flags,
    /// retries, type and cron fields are overwritten; state and tags stay as they are. A non-empty
    /// id that is not found becomes the id of a new row. A save failure is not caught here and
    /// reaches the caller.
    /// </summary>
    public async ValueTask<(bool, string?, Guid)> Add ( long qSpaceId, string serviceName, string queueName,
        AppJobDesc job,
        DateTimeOffset? runAt,
        CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        if(job is null)
            return (false, "null job", Guid.Empty);
        // The queue is created on demand, so adding to an unknown name makes a new queue.
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue", Guid.Empty);
        if(!queue.IsEnabled)
            return (false, "Queue is disabled", Guid.Empty);
        queue.qSpace?.Metrics_RequestCounter.ApproximatedCount();
        AppJob? dbJob = null;
        if(job.Id != Guid.Empty)
        {
            // Looked up by id across the whole slot, then rejected if it belongs to another queue,
            // so an id cannot be reused to move a job.
            dbJob = await db.GetAppJobs( queue.SlotId ).Where( j => j.Id == job.Id ).FirstOrDefaultAsync();
            if(dbJob is not null && dbJob.QueueId != queue.Id)
                return (false, "Invalid queue id detected", Guid.Empty);
        }

        var isNew = false;
        if(dbJob is null)
        {
            isNew = true;
            dbJob = db.CreateAppJob( queue.SlotId );
            if(job.Id != Guid.Empty)
                dbJob.Id = job.Id;
            dbJob.QueueId = queue.Id;
            dbJob.DeploymentId = job.DeploymentId;
            dbJob.RayId = job.RayId;
            dbJob.ParentRayId = job.ParentRayId;
            // A cron job starts in Repeat, waiting for its first occurrence; any other job starts
            // as Created and can be claimed at once.
            dbJob.State = job.JobType == AppJobTypes.Cron ? AppJobStates.Repeat : AppJobStates.Created;
            dbJob.AddedAtTicks = now.Ticks;
            if(runAt.HasValue)
            {
                // A scheduled start puts the job in Repeat with that time as its deadline; the
                // timeout detector turns it into Created once the time passes. For a job with a
                // cron expression, setupNextOccurence later overwrites this time with the next
                // occurrence.
                dbJob.State = AppJobStates.Repeat;
                dbJob.AssignmentTimeoutAtTicks = runAt.Value.UtcTicks;
            }
            dbJob.Timestamp = now.Ticks;
        }
        if(dbJob is null)
            return (false, "Could not create new app job", Guid.Empty);
        dbJob.Description = job.Description?.Clamp( AppJob.MaxLength_Description, "..." );
        dbJob.Flags = job.Flags;
        // For example MaxRetries 0 or -1 becomes 20, while 3 is kept.
        dbJob.MaxRetries = job.MaxRetries > 0 ? job.MaxRetries : DefaultMaxRetries;
        dbJob.JobType = job.JobType;
        dbJob.Serializer = job.Serializer;
        dbJob.RequestData = job.RequestData;
        dbJob.RequestDataLength = job.ComputeEntrySize();


        // Tags are written only when the job is first created; blank keys are skipped, names are
        // trimmed, and each name is resolved to a per-queue tag id, creating the tag if needed.
        if(isNew && job.Tags?.Count > 0)
        {
            List<AppJobTag> tags = [];
            foreach(var tag in job.Tags)
            {
                if(!string.IsNullOrWhiteSpace( tag.Key ))
                {
                    var tagName = tag.Key.Trim();
                    var tagId = await getOrCreateTag( db, queue, tagName, cancellationToken );
                    AppJobTag t = db.CreateAppJobTag( queue.SlotId );
                    t.Job = dbJob;
                    t.TagId = tagId;
                    // The value goes through TrimOrNull and is clamped to the column limit.
                    t.Value = tag.Value?.TrimOrNull()?.Clamp( AppJobTag.MaxLenth_Value );
                    tags.Add( t );
                }
            }
            dbJob.SetTags( tags );
        }

        // For a cron job this sets AssignmentTimeoutAtTicks to the next occurrence; an invalid
        // expression returns its message before anything is saved.
        dbJob.CronExpression = job.CronExpression?.TrimOrNull();
        try { setupNextOccurence( dbJob ); }
        catch(Exception ex2) { return (false, ex2.Message, Guid.Empty); }
        dbJob.EditAtTicks = now.Ticks;
        if(isNew)
            db.Add( dbJob );
        await db.SaveChangesAsync();
        // Counters feed the next metrics sample; the byte count is the same ComputeEntrySize used
        // for RequestDataLength.
        queue.Metrics_Enqueues.ApproximatedCount();
        Interlocked.Add( ref queue.Metrics_DataWrite, job.ComputeEntrySize() );
        return (true, null, dbJob.Id);
    }


    /// <summary>
    /// Returns (false, null) when the queue cannot be resolved, is paused or disabled, and (true,
    /// null) when nothing is ready. Only jobs whose DeploymentId is at or below the worker's
    /// qualify: a worker at deployment 7 can take jobs from 5 or 7 but not 8.
    /// </summary>
    public async ValueTask<(bool, AppJobDesc?)> RequestJob ( long qSpaceId, string serviceName, string queueName, string entityId, long DeploymentId, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, null);
        if(queue.IsPaused || !queue.IsEnabled)
        {
            // The 3-second wait slows workers that poll a paused or disabled queue in a loop.
            await Task.Delay( 3000 );
            return (false, null);
        }
        // Held from the query through the save, so two callers in this instance cannot both assign
        // the same Created row.
        await queue.Locker.GetLockAsync( cancellationToken );
        try
        {
            var job = await db.GetAppJobs( queue.SlotId )
                .Where( j => j.QueueId == queue.Id && j.State == AppJobStates.Created && j.DeploymentId <= DeploymentId )
                .FirstOrDefaultAsync();
            if(job is null)
                return (true, null);
            // The descriptor copies the job before its state changes, so the worker sees its
            // RunCount and deployment as stored.
            var jobDesc = new AppJobDesc
            {
                Id = job.Id,
                Flags = job.Flags,
                JobType = job.JobType,
                Serializer = job.Serializer,
                RequestData = job.RequestData,
                RayId = job.RayId,
                ParentRayId = job.ParentRayId,
                RunCount = job.RunCount,
                MaxRetries = job.MaxRetries,
                DeploymentId = job.DeploymentId,
            };
            job.State = AppJobStates.Assigned;
            job.AssignedToEntity = entityId;
            job.AssignedAtTicks = now.Ticks;
            // The worker now has DefaultJobTimeout (80 s) to report status or a result before the
            // timeout detector makes the job Created again.
            job.AssignmentTimeoutAtTicks = (now + DefaultJobTimeout).Ticks;
            job.Timestamp = now.Ticks;
            // A failed save is reported as success with no job, so the worker simply polls again
            // and the row stays Created for the next request.
            try { await db.SaveChangesAsync(); }
            catch { return (true, null); }
            queue.Metrics_Dequeues.ApproximatedCount();
            Interlocked.Add( ref queue.Metrics_DataRead, jobDesc.ComputeEntrySize() );
            queue.qSpace?.Metrics_RequestCounter.ApproximatedCount();
            return (true, jobDesc);
        }
        finally { queue.Locker.ReleaseLock(); }
    }

    /// <summary>
    /// Applies a worker's result; the branches are checked in order: reschedule, cancel, success,
    /// fault or retries exhausted, and otherwise a retryable failure. An unknown job returns true,
    /// so the worker does not resend.
    /// </summary>
    public async ValueTask<bool> SubmitResult ( long qSpaceId, string serviceName, string queueName, string entityId, SubmitResultRequest req, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        var jobId = req.JobId;
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return false;
        queue.qSpace?.Metrics_RequestCounter.ApproximatedCount();
        var dbJob = await db.GetAppJobs( queue.SlotId )
            .Where( j => j.QueueId == queue.Id && j.Id == jobId )
            .FirstOrDefaultAsync();
        if(dbJob is null)
            return true;
        dbJob.ResultData = req.ResultData;
        dbJob.CompletedAtTicks = now.Ticks;

        if(req.RescheduleAt is not null)
        {
            // Rescheduling counts as a run and parks the job in Repeat until the given time, when
            // the timeout detector makes it Created again.
            dbJob.State = AppJobStates.Repeat;
            dbJob.RunCount++;
            dbJob.AssignmentTimeoutAtTicks = req.RescheduleAt.Value.UtcTicks;
        }
        else if(req.IsCancelled)
        {
            dbJob.State = AppJobStates.Cancelled;
            dbJob.AssignmentTimeoutAtTicks = null;
            dbJob.FailureMessage = req.ErrorMessage;
            dbJob.FailureException = req.Exception;
            dbJob.ExecutionTimeMS = req.ExecutionTimeMilliseconds;
        }
        else if(req.CompletedSuccessfully)
        {
            dbJob.State = AppJobStates.Completed;
            dbJob.AssignmentTimeoutAtTicks = null;
            dbJob.StatusMessage = null;
            dbJob.StatusPercentage = 100;
            dbJob.ExecutionTimeMS = req.ExecutionTimeMilliseconds;
            dbJob.RunCount++;
            // An AutoDelete job is removed right after success, so no cron occurrence is scheduled
            // for it.
            if(dbJob.Flags.HasFlag( AppJobDesc.eFlags.AutoDelete ))
            {
                db.Remove( dbJob );
                try { await db.SaveChangesAsync(); }
                catch { return false; }
                return true;
            }
        }
        else if(req.IsFaulted || dbJob.Failures >= dbJob.MaxRetries)
        {
            dbJob.State = AppJobStates.Faulted;
            dbJob.AssignmentTimeoutAtTicks = null;
            dbJob.FailureMessage = req.ErrorMessage;
            dbJob.FailureException = req.Exception;
            dbJob.ExecutionTimeMS = req.ExecutionTimeMilliseconds;
            // The incident report runs in the background and does not delay or change the result
            // of this call.
            if(!dbJob.Flags.HasFlag( AppJobDesc.eFlags.SuppressIncidents ))
                _ = TaskEx.RunSafe2( () => Helpers.ReportIncident( IncidentTypes.L200_Exception, queue.qSpace,
                        "AppJob failed", $"AppJob #{dbJob.Id} in queue '{queueName}' marked as Faulted! ({dbJob.Failures} retries failed)",
                        "Lighthouse.AppJobs.FaultedJob",
                        TargetPhotonId: PhotonId.Generate( RayId.TryParseOrDefault( dbJob.RayId ) ),
                        AppJobQueueId: queue.Id, AppJobId: dbJob.Id ), true );
        }
        else
        {
            dbJob.State = AppJobStates.Failed;
            dbJob.Failures++;
            dbJob.FailureMessage = req.ErrorMessage;
            dbJob.FailureException = req.Exception;
            dbJob.ExecutionTimeMS = req.ExecutionTimeMilliseconds;
            // Failures has just been incremented: the first failure gives index 0 and 2 s, the
            // fourth gives index 3 and 20 s, and the fifteenth clamps to index 10 and 15 minutes.
            var bt = Math.Clamp( dbJob.Failures - 1, 0, FailureRequeueBackOffTimes.Length - 1 );
            var backOffTime = FailureRequeueBackOffTimes[bt];
            dbJob.AssignmentTimeoutAtTicks = (now + backOffTime).Ticks;
        }
        // A completed or faulted cron job gets its next occurrence as its deadline, so the timeout
        // detector later makes it Created again; a parse failure leaves the job unsaved and
        // returns false.
        if(dbJob.State == AppJobStates.Completed || dbJob.State == AppJobStates.Faulted)
        {
            try { setupNextOccurence( dbJob ); }
            catch { return false; }
        }
        dbJob.Timestamp = now.Ticks;
        try { await db.SaveChangesAsync(); }
        catch { return false; }
        return true;
    }

    /// <summary>
    /// Heartbeat from the worker running a job; the result is true both when the report is stored
    /// and when it is ignored.
    /// </summary>
    public async ValueTask<bool> SubmitStatus ( long qSpaceId, string serviceName, string queueName, string entityId, SubmitStatusRequest req, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        var jobId = req.JobId;
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return false;
        var dbJob = await db.GetAppJobs( queue.SlotId )
            .Where( j => j.QueueId == queue.Id && j.Id == jobId )
            .FirstOrDefaultAsync();
        // Only a running job takes status reports; a late report for a finished job is ignored.
        if(dbJob is null || dbJob.State != AppJobStates.Assigned)
            return true;
        dbJob.LastStatusUpdateAtTicks = now.Ticks;
        // For example a reported 130 is stored as 100 and -5 as 0.
        dbJob.StatusPercentage = req.ProgressPercentage.Clamp( 0, 100 );
        if(req.Status is not null)
            dbJob.StatusMessage = req.Status.Clamp( AppJob.MaxLength_StatusMessage, "..." );
        // Each report restarts the 80-second window, so a job that reports at least that often is
        // never reclaimed by the timeout detector.
        dbJob.AssignmentTimeoutAtTicks = (now + DefaultJobTimeout).Ticks;
        try { await db.SaveChangesAsync(); }
        catch { return false; }
        return true;
    }

    /// <summary>
    /// Running and faulted jobs cannot be cancelled, and a completed one-off job returns success
    /// unchanged. Any other job, including a completed cron job, becomes Cancelled with no
    /// deadline, so the timeout detector never revives it.
    /// </summary>
    public async ValueTask<(bool success, string? message)> Cancel ( long qSpaceId, string serviceName, string queueName, Guid jobId, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        if(jobId == Guid.Empty)
            return (false, "null job");
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue");
        if(!queue.IsEnabled)
            return (false, "Queue is disabled");
        var dbJob = await db.GetAppJobs( queue.SlotId )
            .Where( j => j.QueueId == queue.Id && j.Id == jobId )
            .FirstOrDefaultAsync();
        if(dbJob is null)
            return (false, "Job not found");
        if(dbJob.State == AppJobStates.Assigned)
            return (false, "Cannot cancel a job that is already running");
        if(dbJob.State == AppJobStates.Faulted)
            return (false, "Cannot cancel a faulted job");
        if(dbJob.State == AppJobStates.Completed && dbJob.JobType != AppJobTypes.Cron)
            return (true, null);
        dbJob.State = AppJobStates.Cancelled;
        dbJob.AssignmentTimeoutAtTicks = null;
        dbJob.Timestamp = now.Ticks;
        try { await db.SaveChangesAsync(); }
        catch(DbUpdateConcurrencyException) { return (false, "Job was modified by another process"); }
        catch(Exception ex) { return (false, ex.Message); }
        return (true, null);
    }

    /// <summary>
    /// The cached flag changes first and database errors are swallowed, so the result is always
    /// success and the new state may then hold only in this instance's cache.
    /// </summary>
    public async ValueTask<(bool success, string? message)> DisableEnable ( long qSpaceId, string serviceName, string queueName, bool enable, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue");
        queue.IsEnabled = enable;
        try
        {
            var dbqueue = await db.GetAppJobQueueFast( queue.SlotId, queue.Id );
            dbqueue.IsEnabled = enable;
            await db.SaveChangesAsync();
        }
        catch { }
        return (true, null);
    }

    /// <summary>
    /// Deletes every job row of the queue in any state, running ones included, directly in the
    /// database without loading rows; returns the number deleted.
    /// </summary>
    public async ValueTask<(bool, string?, long)> Clear ( long qSpaceId, string serviceName, string queueName, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue", 0);
        try
        {
            var deleted = await db.GetAppJobs( queue.SlotId )
                .Where( e => e.Queue.QuantumSpaceId == qSpaceId && e.QueueId == queue.Id )
                .ExecuteDeleteAsync();
            return (true, null, deleted);
        }
        catch(Exception ex) { return (false, ex.Message, 0); }
    }

    /// <summary>
    /// Resolves without creating, so deleting an unknown queue does not create it first. The cache
    /// entry is removed under metadataLoaderLocker, so a concurrent getOrCreateQueueId cannot
    /// reload it before the row is gone.
    /// </summary>
    public async ValueTask<(bool, string?)> DeleteQueue ( long qSpaceId, string serviceName, string queueName, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: false );
        if(queue is null)
            return (false, "Could not find or create queue");
        await metadataLoaderLocker.GetLockAsync();
        try
        {
            QueueMetadata.Remove( queue.LocalKey );
            await db.GetAppJobQueues( queue.SlotId )
                .Where( e => e.QuantumSpaceId == qSpaceId && e.Id == queue.Id )
                .ExecuteDeleteAsync();
            return (true, null);
        }
        catch(Exception ex) { return (false, ex.Message); }
        finally { metadataLoaderLocker.ReleaseLock(); }
    }

    /// <summary>
    /// Deletes one job in any state without loading it; the returned count is 0 when no row
    /// matched.
    /// </summary>
    public async ValueTask<(bool success, string? message, long result)> DeleteJob ( long qSpaceId, string serviceName, string queueName, Guid jobId, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue", 0);
        try
        {
            var deleted = await db.GetAppJobs( queue.SlotId )
                .Where( e => e.Queue.QuantumSpaceId == qSpaceId && e.QueueId == queue.Id && e.Id == jobId )
                .ExecuteDeleteAsync();
            return (true, null, deleted);
        }
        catch(Exception ex) { return (false, ex.Message, 0); }
    }

    /// <summary>
    /// Pausing affects only RequestJob; Add, Cancel and RunJob still work on a paused queue. As in
    /// DisableEnable, database errors are swallowed and the result is always success.
    /// </summary>
    public async ValueTask<(bool success, string? message)> PauseContinue ( long qSpaceId, string serviceName, string queueName, bool doContinue, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue");
        queue.IsPaused = !doContinue;
        try
        {
            var dbqueue = await db.GetAppJobQueueFast( queue.SlotId, queue.Id );
            dbqueue.IsPaused = !doContinue;
            await db.SaveChangesAsync();
        }
        catch { }
        return (true, null);
    }

    /// <summary>
    /// Forces a job back to Created from any state, clearing assignment, status, result and
    /// deadline so it can be claimed at once; Failures and RunCount are kept. An unknown job
    /// returns (true, null).
    /// </summary>
    public async ValueTask<(bool success, string? message)> RunJob ( long qSpaceId, string serviceName, string queueName, Guid jobId, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        if(jobId == Guid.Empty)
            return (false, "null job");
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue");
        if(!queue.IsEnabled)
            return (false, "Queue is disabled");
        queue.qSpace?.Metrics_RequestCounter.ApproximatedCount();
        var dbJob = await db.GetAppJobs( queue.SlotId )
            .Where( j => j.Id == jobId ) // we do not test the queue id because job maybe moved between queues
            .FirstOrDefaultAsync();
        if(dbJob is null)
            return (true, null);
        if(dbJob.QueueId != queue.Id)
            return (false, "Invalid queue id");
        dbJob.State = AppJobStates.Created;
        dbJob.AssignedToEntity = null;
        dbJob.AssignedAtTicks = 0;
        dbJob.StatusMessage = null;
        dbJob.StatusPercentage = 0;
        dbJob.AssignmentTimeoutAtTicks = null;
        dbJob.ResultData = null;
        dbJob.CompletedAtTicks = 0;
        dbJob.EditAtTicks = now.Ticks;
        dbJob.Timestamp = now.Ticks;
        try { await db.SaveChangesAsync(); }
        catch(DbUpdateConcurrencyException) { return (false, "Job was modified by another process"); }
        catch(Exception ex) { return (false, ex.Message); }
        return (true, null);
    }

    /// <summary>
    /// Returns the job's definition, payload, result and tags, but not its state or status fields;
    /// an unknown job gives (true, null, null).
    /// </summary>
    public async ValueTask<(bool, string?, AppJobDesc?)> GetJob ( long qSpaceId, string serviceName, string queueName, Guid jobId, CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        var queue = await getOrCreateQueueId( qSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: true );
        if(queue is null)
            return (false, "Could not find or create queue", null);
        var dbJob = await db.GetAppJobs( queue.SlotId )
            .Include( j => j.Tags )
            .Where( j => j.QueueId == queue.Id && j.Id == jobId )
            .FirstOrDefaultAsync();
        if(dbJob is null)
            return (true, null, null);
        queue.qSpace?.Metrics_RequestCounter.ApproximatedCount();
        Dictionary<string, string?>? tags = null;
        if(dbJob.Tags?.Any() == true)
        {
            tags = new Dictionary<string, string?>( StringComparer.OrdinalIgnoreCase );
            // Each tag id is turned into its name by a separate cacheable query; a tag whose name
            // row no longer exists is dropped from the result.
            foreach(var entry in dbJob.Tags.OrderBy( t => t.TagId ))
            {
                var entryName = await db.GetAppJobQueueTags( queue.SlotId )
                    .Where( t => t.Id == entry.TagId )
                    .Select( t => t.Name )
                    .Cacheable()
                    .FirstOrDefaultAsync();
                if(entryName is not null)
                    tags[entryName] = entry.Value;
            }
        }
        var job = new AppJobDesc
        {
            Id = dbJob.Id,
            Flags = dbJob.Flags,
            JobType = dbJob.JobType,
            MaxRetries = dbJob.MaxRetries,
            RunCount = dbJob.RunCount,
            CronExpression = dbJob.CronExpression,
            DeploymentId = dbJob.DeploymentId,
            RayId = dbJob.RayId,
            ParentRayId = dbJob.ParentRayId,
            Description = dbJob.Description,
            Serializer = dbJob.Serializer,
            RequestData = dbJob.RequestData,
            ResultData = dbJob.ResultData,
            Tags = tags
        };
        Interlocked.Add( ref queue.Metrics_DataRead, job.ComputeEntrySize() );
        return (true, null, job);
    }




    /// <summary>
    /// Read-only lookup: a missing queue gives null instead of creating one, though an unknown
    /// quantum space still throws.
    /// </summary>
    public ValueTask<QueueMetadataDesc?> GetQueueMetadata ( long quantumSpaceId, string serviceName, string queueName, CancellationToken cancellationToken )
    {
        return getOrCreateQueueId( quantumSpaceId, serviceName, queueName, cancellationToken, createIfNotFound: false );
    }



    /// <summary>
    /// Resolves a queue to its cached metadata, loading or creating the database row on a cache
    /// miss. The cache is checked again under metadataLoaderLocker, so concurrent first callers
    /// wait and reuse one result. A null serviceName makes a Global-scope queue, any other a Custom
    /// one. Throws when the quantum space is unknown or has no slot.
    /// </summary>
    private async ValueTask<QueueMetadataDesc?> getOrCreateQueueId ( long quantumSpaceId, string serviceName, string queueName, CancellationToken cancellationToken, bool createIfNotFound = true )
    {
        var serviceNameNorm = serviceName?.ToLowerInvariant();
        var queueNameNorm = queueName?.ToLowerInvariant();
        var queueKey = new LocalQueueKey( quantumSpaceId, serviceNameNorm, queueNameNorm );
        if(QueueMetadata.TryGetValue( queueKey, out var queue ))
            return queue;

        await metadataLoaderLocker.GetLockAsync();
        try
        {
            if(QueueMetadata.TryGetValue( queueKey, out queue ))
                return queue;
            var scope = serviceName is not null ? GlowAppScope.Custom : GlowAppScope.Global;
            var quantumSpace = Registry.QuantumSpaces.TryGetOrDefault( queueKey.QuantumSpaceId );
            if(quantumSpace is null)
                throw new Exception( "Quantum Space not found" );
            var slotId = quantumSpace?.SlotId;
            if(!quantumSpace.SlotId.HasValue)
                throw new Exception( "No slotId assigned to Quantum Space" );
            var id = 0L;
            var isEnabled = true;
            var isPaused = false;
            Exception? lastError = null;
            // Up to 100 passes; a failed insert, for example when the same row now exists, is
            // retried and the next pass finds the row by its normalized names.
            for(var retry = 0 ; retry < 100 ; retry++)
            {
                try
                {
                    {
                        await using var db = Registry.DB_AppData.GetDB();
                        cancellationToken.ThrowIfCancellationRequested();
                        var job = await db.GetAppJobQueues( slotId.Value )
                            .Where( c => c.QuantumSpaceId == quantumSpaceId && c.ServiceNameNormalized == queueKey.ServiceName && c.NameNormalized == queueNameNorm )
                            .Select( c => new { c.Id, c.IsEnabled, c.IsPaused } )
                            .FirstOrDefaultAsync( cancellationToken: cancellationToken );
                        if(job is not null && job.Id != 0)
                        {
                            id = job.Id;
                            isEnabled = job.IsEnabled;
                            isPaused = job.IsPaused;
                            break;
                        }
                        // With createIfNotFound false, a missing queue gives a null result.
                        if(!createIfNotFound)
                            return null;
                        // The names are stored as given for display and lowercased for lookup; a
                        // new queue starts enabled and not paused.
                        var qq = db.CreateAppJobQueue( slotId.Value );
                        qq.QuantumSpaceId = quantumSpaceId;
                        qq.ServiceName = serviceName;
                        qq.ServiceNameNormalized = serviceNameNorm;
                        qq.Name = queueName;
                        qq.NameNormalized = queueNameNorm;
                        qq.Scope = scope;
                        qq.IsEnabled = true;
                        db.Add( qq );
                        await db.SaveChangesAsync();
                        id = qq.Id;
                        if(id != 0)
                            break;
                    }
                }
                catch(OperationCanceledException) when(cancellationToken.IsCancellationRequested) { throw; }
                catch(Exception ex) { lastError = ex; }
                // Reached only after a failed pass; the wait is 35 ms plus a random amount from
                // GetRandomNumber(0, 100), so retrying callers do not stay in step. Cancellation
                // ends the loop with an exception.
                await Task.Delay( 35 + MathTools.GetRandomNumber( 0, 100 ), cancellationToken );
            }
            // After all passes fail, the last error is rethrown with its original stack trace.
            if(id == 0)
            {
                if(lastError is not null)
                    ExceptionDispatchInfo.Capture( lastError ).Throw();
                throw new Exception( "Could not find queue" );
            }
            // Cached only once the database has confirmed a non-zero id, so a failed load leaves
            // no entry behind.
            var result = new QueueMetadataDesc( quantumSpace!, id, slotId.Value, queueKey ) { IsEnabled = isEnabled, IsPaused = isPaused };
            QueueMetadata[queueKey] = result;
            return result;
        }
        finally { metadataLoaderLocker.ReleaseLock(); }
    }

    /// <summary>
    /// Resolves a tag name to its per-queue id, checking the in-memory map, then the database under
    /// TagLocker, then inserting. The insert uses its own context, so saving the tag does not also
    /// save the caller's pending job changes in db. Up to 40 passes; a failed insert waits 15 ms,
    /// reads again in case the row now exists, then waits 1 s.
    /// </summary>
    private async ValueTask<long> getOrCreateTag ( dbAppDataSchemaContext db, QueueMetadataDesc queue, string tag, CancellationToken cancellationToken )
    {
        var tagNormalized = tag?.ToLowerInvariant();
        var queueId = queue.Id;
        var slotId = queue.SlotId;
        if(queue.Tags.TryGetValue( tagNormalized, out var tagId ))
            return tagId;
        await queue.TagLocker.GetLockAsync();
        try
        {
            if(queue.Tags.TryGetValue( tagNormalized, out tagId ))
                return tagId;
            {
                long? rr;
                {
                    rr = await db.GetAppJobQueueTags( slotId )
                        .Where( e => e.QueueId == queueId && e.NameNormalized == tagNormalized )
                        .Select( e => (long?)e.Id )
                        .FirstOrDefaultAsync();
                    if(rr.HasValue)
                    {
                        queue.Tags[tagNormalized] = rr.Value;
                        return rr.Value;
                    }
                }
                var retry = 0;
                while(retry < 40)
                {
                    // Once cancellation is requested the remaining passes do nothing, so the loop
                    // ends at once and the method throws the "Could not create tag" exception.
                    if(!cancellationToken.IsCancellationRequested)
                    {
                        try
                        {
                            await using var db2 = Registry.DB_AppData.GetDB();
                            {
                                var qq = db2.CreateAppJobQueueTag( slotId );
                                qq.QueueId = queueId;
                                qq.Name = tag;
                                qq.NameNormalized = tagNormalized;
                                db2.Add( qq );
                                await db2.SaveChangesAsync( cancellationToken );
                                // Read back through the caller's context, which gives the id the
                                // job's tag row will reference.
                                rr = await db.GetAppJobQueueTags( slotId )
                                    .Where( e => e.QueueId == queueId && e.NameNormalized == tagNormalized )
                                    .Select( e => (long?)e.Id )
                                    .FirstOrDefaultAsync();
                                if(rr.HasValue)
                                {
                                    queue.Tags[tagNormalized] = rr.Value;
                                    return rr.Value;
                                }
                            }
                        }
                        catch
                        {
                            await Task.Delay( 15 );
                            rr = await db.GetAppJobQueueTags( slotId )
                                .Where( e => e.QueueId == queueId && e.NameNormalized == tagNormalized )
                                .Select( e => (long?)e.Id )
                                .FirstOrDefaultAsync();
                            if(rr.HasValue)
                            {
                                queue.Tags[tagNormalized] = rr.Value;
                                return rr.Value;
                            }
                            await Task.Delay( 1000, cancellationToken );
                        }
                    }
                    retry++;
                }
            }
            throw new Exception( $"Could not create tag '{tag}'" );
        }
        finally { queue.TagLocker.ReleaseLock(); }
    }

    /// <summary>
    /// Scans every quantum space that has a slot for jobs whose deadline has passed, in any state:
    /// Assigned jobs without a recent report, Repeat jobs whose start time arrived, Failed jobs
    /// whose back-off ended and Completed or Faulted cron jobs due again. All become Created. Each
    /// job is saved on its own and errors are ignored per job and per space, so one bad row does
    /// not stop the rest.
    /// </summary>
    private async ValueTask periodicWorker_TimeoutDetector_Handler ( CancellationToken cancellationToken )
    {
        await using var db = Registry.DB_AppData.GetDB();
        var now = DateTime.UtcNow;
        var nowticks = now.Ticks;
        foreach(var qSpace in Registry.QuantumSpaces.Values)
        {
            try
            {
                var slotId = qSpace.SlotId;
                if(slotId is null)
                    continue;
                if(cancellationToken.IsCancellationRequested)
                    break;
                var timedOutJobs = await db.GetAppJobs( slotId.Value ).Where( j => j.AssignmentTimeoutAtTicks != null && j.AssignmentTimeoutAtTicks.Value < nowticks ).ToListAsync( cancellationToken: cancellationToken );
                foreach(var job in timedOutJobs)
                {
                    try
                    {
                        if(cancellationToken.IsCancellationRequested)
                            break;
                        // Clearing the deadline also takes the job out of the next scan until
                        // RequestJob assigns a new one.
                        job.State = AppJobStates.Created; // reset so it will be picked again
                        job.AssignedToEntity = null;
                        job.AssignedAtTicks = 0;
                        job.AssignmentTimeoutAtTicks = null;
                        job.CompletedAtTicks = 0;
                        job.Timestamp = nowticks;
                        await db.SaveChangesAsync();
                    }
                    catch { }
                }
            }
            catch { }
        }
        return;
    }

    /// <summary>
    /// Turns each cached queue's counters into one sample. Interlocked.Exchange reads and zeroes
    /// each counter in one step, so increments that arrive meanwhile land in the next sample; bytes
    /// become KiB by integer division, so 5000 bytes is stored as 4.
    /// </summary>
    private async ValueTask periodicWorker_Metrics_Handler ( CancellationToken cancellationToken )
    {
        var now = DateTime.UtcNow;
        foreach(var (queueKey, queue) in QueueMetadata)
        {
            var sample = new QueueMetadataDesc.MetricsSample()
            {
                Timestamp = now,
                Enqueues = Interlocked.Exchange( ref queue.Metrics_Enqueues, 0 ),
                Dequeues = Interlocked.Exchange( ref queue.Metrics_Dequeues, 0 ),
                DataRead = (ulong)Interlocked.Exchange( ref queue.Metrics_DataRead, 0 ) / 1024UL,
                DataWrite = (ulong)Interlocked.Exchange( ref queue.Metrics_DataWrite, 0 ) / 1024UL
            };
            queue.MetricsLog.PushFront( sample );
        }
    }

    /// <summary>
    /// Sets the job's deadline to the next cron occurrence; a job without an expression is left
    /// unchanged. The base is the last assignment time, or now if the job was never assigned, and
    /// the occurrence must be strictly after it: an hourly "0 * * * *" job assigned at 10:15 is due
    /// at 11:00. Any failure, including no next occurrence, is rethrown as "Invalid cron expression
    /// (...)".
    /// </summary>
    private void setupNextOccurence ( AppJob job )
    {
        if(job.CronExpression is null)
            return;
        try
        {
            // Both branches give a UTC DateTime, which the Cronos DateTime overload requires.
            var baseTime = job.AssignedAtTicks > 0 ? new DateTime( job.AssignedAtTicks, DateTimeKind.Utc ) : DateTime.UtcNow;
            var cron = CronExpression.Parse( job.CronExpression );
            var next = cron.GetNextOccurrence( baseTime, inclusive: false );
            if(!next.HasValue)
                throw new Exception( "Invalid cron expression. Cannot determine next occurrence" );
            job.AssignmentTimeoutAtTicks = next.Value.Ticks;
        }
        catch(Exception ex) { throw new Exception( $"Invalid cron expression ({ex.Message})" ); }
    }
}

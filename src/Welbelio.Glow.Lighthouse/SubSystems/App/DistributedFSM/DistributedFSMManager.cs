/*
 * Coordinates state machines stored in the app-data database. Clients create a machine with one
 * pending initial state and can append further states. Worker entities claim one step at a time,
 * report progress and submit results. Every operation first resolves a bucket through
 * getOrCreateBucketId, which caches per-bucket metadata in a concurrent dictionary keyed by
 * lower-cased names. On a machine row, PendingStateIds is the queue of state ids,
 * SwitchingToStateId the claimed step, and ExecutionState moves Requested → InProgress → Requested
 * or Completed. A timeout worker returns machines whose AssignmentTimeoutAtTicks has passed to
 * Requested, and a metrics worker drains per-bucket counters into sample logs.
 */
using System.Collections.Concurrent;
using System.Data;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SetFsmState;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.VFSharp.Common.Types.Collections._Bases;

namespace Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM
{
    /// <summary>
    /// Holds the bucket metadata cache and the two periodic workers that Start and StopAsync
    /// control. Most public operations open their own context from Registry.DB_AppData and dispose
    /// it in a finally block on every return path.
    /// </summary>
    internal sealed class DistributedFSMManager
    {
        /// <summary>
        /// Cache key for one bucket. getOrCreateBucketId builds it from lower-cased service and
        /// bucket names, so callers that differ only in case share one entry. Equality compares the
        /// strings ordinally and treats two nulls as equal, so a null service name is a different
        /// key from an empty one.
        /// </summary>
        public readonly struct LocalBucketKey(
            long quantumSpaceId,
            string? serviceName,
            string? bucketName) : IEquatable<LocalBucketKey>
        {
            public readonly long QuantumSpaceId = quantumSpaceId;
            public readonly string? ServiceName = serviceName;
            public readonly string? BucketName = bucketName;

            public override bool Equals(object? obj) => obj is LocalBucketKey other && Equals(ref other);
            public bool Equals(LocalBucketKey other) => Equals(ref other);
            /// <summary>
            /// Both other Equals overloads forward here, so all equality checks compare the same
            /// three fields.
            /// </summary>
            public bool Equals(ref LocalBucketKey other)
                => QuantumSpaceId == other.QuantumSpaceId &&
                   ServiceName == other.ServiceName &&
                   BucketName == other.BucketName;
            /// <summary>
            /// Hashes the same three fields Equals compares, which keeps the key consistent inside
            /// the ConcurrentDictionary.
            /// </summary>
            public override int GetHashCode() => HashCode.Combine(QuantumSpaceId, ServiceName, BucketName);
        }

        /// <summary>
        /// In-memory copy of one bucket row plus runtime state for this process. IsEnabled and
        /// IsPaused are read from the row when the entry is created. After that, PauseContinue and
        /// DisableEnable change them in memory, and CreateAsync, Cancel and RequestJob read these
        /// cached values, not the database.
        /// </summary>
        public sealed class BucketMetadataDesc(
            QuantumSpaceInfo qSpace,
            long id,
            int slotId,
            LocalBucketKey localKey)
        {
            /// <summary>
            /// Callers check this for null before counting requests against the quantum space.
            /// </summary>
            public readonly QuantumSpaceInfo? qSpace = qSpace;
            public readonly LocalBucketKey LocalKey = localKey;
            public readonly long Id = id;
            /// <summary>
            /// Passed to every GetAppFSM* and CreateAppFSM* call, so each query runs against the
            /// quantum space's slot.
            /// </summary>
            public readonly int SlotId = slotId;
            public bool IsPaused { get; set; } = false;
            public bool IsEnabled { get; set; } = false;
            /// <summary>
            /// Taken by RequestJob around choosing and claiming a machine, so two callers in this
            /// process cannot claim the same Requested machine of this bucket at once.
            /// </summary>
            public readonly AsyncLocker Locker = new AsyncLocker();
            /// <summary>
            /// Serializes the lookup and creation of tags in getOrCreateTag for this bucket.
            /// </summary>
            public readonly AsyncLocker TagLocker = new AsyncLocker();
            /// <summary>
            /// Maps a normalized tag name to its database id, so repeated tags in CreateAsync skip
            /// the database. Lookups ignore case.
            /// </summary>
            public readonly DictionaryTS<string, long> Tags = new DictionaryTS<string, long>(StringComparer.OrdinalIgnoreCase, true);

            /// <summary>
            /// Totals for one metrics interval. DataWrite and DataRead are in KiB because the
            /// metrics handler divides the byte counters by 1024.
            /// </summary>
            public struct MetricsSample
            {
                public DateTime Timestamp { get; set; }

                public ulong Enqueues { get; set; }
                public ulong Dequeues { get; set; }

                public ulong DataWrite { get; set; }
                public ulong DataRead { get; set; }
            }

            /// <summary>
            /// Each run of the metrics worker pushes one sample here, with the newest at the front.
            /// </summary>
            public readonly FileCircularBufferTS<MetricsSample> MetricsLog = new(200, Registry.GetSharedMetricsFile());
            /// <summary>
            /// Enqueues and Dequeues are bumped through MathTools.ApproximatedCount. The data
            /// counters receive byte lengths through Interlocked.Add. The metrics handler swaps all
            /// four back to zero on every tick.
            /// </summary>
            public ulong Metrics_Enqueues = 0;
            public ulong Metrics_Dequeues = 0;
            public long Metrics_DataWrite = 0;
            public long Metrics_DataRead = 0;
        }

        /// <summary>
        /// A claimed step has this long to send a status or a result. RequestJob and SubmitStatus
        /// set AssignmentTimeoutAtTicks to now plus 80 s. After that, the timeout detector makes
        /// the machine requestable again.
        /// </summary>
        private static readonly TimeSpan DefaultExecutionTimeout = TimeSpan.FromSeconds(80);
        /// <summary>
        /// Retry limit for states created without an explicit MaxRetries. SubmitResult faults a
        /// step once its Failures reaches this value. It is also passed as the metrics worker's
        /// period, in seconds.
        /// </summary>
        private const int DefaultMaxRetries = 20;
        /// <summary>
        /// Used when a create request gives a MaxTransitionCount of zero or less. SetStateAsync
        /// faults a machine once its state-row count reaches the limit.
        /// </summary>
        private const int DefaultMaxTransitionCount = 500;

        /// <summary>
        /// Delay before a failed step is retried, indexed by Failures minus one and clamped to the
        /// last entry. For example, the first failure waits 2 s and the third waits 10 s. The
        /// eleventh and every later failure wait 15 minutes.
        /// </summary>
        private static readonly TimeSpan[] FailureRequeueBackOffTimes =
        [
            TimeSpan.FromSeconds(2),
            TimeSpan.FromSeconds(5),
            TimeSpan.FromSeconds(10),
            TimeSpan.FromSeconds(20),
            TimeSpan.FromSeconds(30),
            TimeSpan.FromMinutes(1),
            TimeSpan.FromMinutes(2),
            TimeSpan.FromMinutes(3),
            TimeSpan.FromMinutes(5),
            TimeSpan.FromMinutes(10),
            TimeSpan.FromMinutes(15),
        ];

        private readonly PeriodicWorker periodicWorker_TimeoutDetector;
        private readonly PeriodicWorker periodicWorker_Metrics;

        /// <summary>
        /// Entries are added only inside metadataLoaderLocker in getOrCreateBucketId and are
        /// removed only by DeleteBucket.
        /// </summary>
        private readonly ConcurrentDictionary<LocalBucketKey, BucketMetadataDesc> BucketMetadata = [];
        /// <summary>
        /// Serializes cache misses so that only one caller queries or creates a bucket row at a
        /// time. DeleteBucket takes it too, so a removal cannot interleave with a reload.
        /// </summary>
        private readonly AsyncLocker metadataLoaderLocker = new();

        public DistributedFSMManager()
        {
            periodicWorker_TimeoutDetector = new PeriodicWorker(
                periodicWorker_TimeoutDetector_Handler,
                TimespanEx.FromSeconds(5),
                false,
                TimespanEx.FromSeconds(10));
            periodicWorker_Metrics = new PeriodicWorker(
                periodicWorker_Metrics_Handler,
                TimespanEx.FromSeconds(DefaultMaxRetries),
                false);
        }

        /// <summary>
        /// Starts both workers. Any exception goes to DebugEx.Assert instead of propagating to the
        /// caller.
        /// </summary>
        public async Task Start()
        {
            try
            {
                periodicWorker_TimeoutDetector.Start();
                periodicWorker_Metrics.Start();
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex);
            }
        }

        /// <summary>
        /// Creates the bucket if needed, then writes the machine with a single Pending initial
        /// state and its tags. Saving happens twice. The first SaveChangesAsync gives initState its
        /// Id, and only after that can the machine get ExecutionState Requested with
        /// PendingStateIds = [initState.Id], the form RequestJob searches for. Returns the
        /// machine's Guid. An exception from bucket resolution, such as an unknown quantum space,
        /// propagates.
        /// </summary>
        public async ValueTask<(bool success, string? error, Guid fsmId)> CreateAsync(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create.Request req,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                // A null request returns before any bucket is resolved or created.
                if (req == null)
                    return (false, "null req", Guid.Empty);

                BucketMetadataDesc? bucket =
                    await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, true, bucketDisplayName: req.DisplayName);
                if (bucket == null)
                    return (false, "Could not find or create bucket", Guid.Empty);

                if (bucket.qSpace != null)
                {
                    MathTools.ApproximatedCount(ref bucket.qSpace.Metrics_RequestCounter);
                }

                // The disabled check uses the cached flag. A bucket created by this same call
                // starts enabled.
                if (!bucket.IsEnabled)
                    return (false, "Bucket is disabled", Guid.Empty);

                var dbFSM = db.CreateAppFSMMachine(bucket.SlotId);

                dbFSM.BucketId = bucket.Id;
                dbFSM.Flags = req.Flags;

                // Zero when the quantum space has no deployment. RequestJob hands the machine only
                // to workers whose DeploymentId is at least this value.
                dbFSM.DeploymentId = bucket.qSpace.DeploymentId ?? 0;

                // For example, a request with 0 gets 500, and a request with 30 keeps 30.
                dbFSM.MaxTransitionCount = req.MaxTransitionCount > 0 ? req.MaxTransitionCount : DefaultMaxTransitionCount;

                dbFSM.ParentRayId = req.ParentRayId?.ToString();
                dbFSM.RayId = req.RayId.ToString();
                dbFSM.State = AppStateMachineStates.Running;
                dbFSM.Description = req.Description?.Clamp(AppFSMMachine.MaxLength_Description);
                dbFSM.AddedAtTicks = now.Ticks;
                dbFSM.EditAtTicks = now.Ticks;
                dbFSM.UserStatesJson = req.FSMStates?.ToJSON(false, false, true, false);

                var initState = db.CreateAppFSMMachineState(bucket.SlotId);
                initState.UserStateId = req.InitFSMState;
                initState.State = AppStateMachineStateStates.Pending;
                initState.ParentRayId = req.ParentRayId?.ToString();
                initState.AddedAtTicks = now.Ticks;
                initState.RequestData = req.InitRequestData;
                initState.Serializer = req.InitDataSerializer;
                // The initial state always gets the default retry limit. Only states added through
                // SetStateAsync can override it.
                initState.MaxRetries = DefaultMaxRetries;

                // The initial state is saved through this navigation together with the machine.
                dbFSM.States = [initState];

                var tags = new List<AppFSMMachineTag>();
                if (req.Tags != null && req.Tags.Count > 0)
                {
                    foreach (var tag in req.Tags)
                    {
                        // Blank keys are skipped and the rest are trimmed. A key repeated in the
                        // request adds one row per occurrence, all pointing at the same tag id.
                        if (string.IsNullOrWhiteSpace(tag.Key)) continue;

                        string normTag = tag.Key.Trim();
                        var tagId = await getOrCreateTag(db, bucket, normTag, cancellationToken);
                        var dbTag = db.CreateAppFSMMachineTag(bucket.SlotId);
                        dbTag.FSM = dbFSM;
                        dbTag.TagId = tagId;
                        // Values longer than MaxLenth_Value are clamped before storage.
                        dbTag.Value = tag.Value?.TrimOrNull()?.Clamp(AppFSMMachineTag.MaxLenth_Value, null);
                        tags.Add(dbTag);
                    }
                }
                dbFSM.SetTags(tags);

                dbFSM.Timestamp = now.Ticks;
                db.Add(dbFSM);
                await db.SaveChangesAsync();

                // Only from this save on does RequestJob's Requested filter match the machine.
                dbFSM.ExecutionState = AppStateMachineExecutionStates.Requested;
                dbFSM.PendingStateIds = [initState.Id];

                await db.SaveChangesAsync();

                // Data written is counted in bytes of the initial request payload. The metrics
                // worker converts it to KiB.
                MathTools.ApproximatedCount(ref bucket.Metrics_Enqueues);
                Interlocked.Add(ref bucket.Metrics_DataWrite, req.InitRequestData?.Length ?? 0);

                return (true, null, dbFSM.Id);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Looks the bucket up without creating it. The cache entry is removed first, while
        /// metadataLoaderLocker is held, so no concurrent getOrCreateBucketId can cache the row
        /// again during the delete. ExecuteDeleteAsync deletes in the database without loading the
        /// row. If the delete throws, the cache entry is already gone, and the next lookup reloads
        /// it from the database.
        /// </summary>
        public async ValueTask<(bool success, string? error)> DeleteBucket(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, false);
                if (bucket == null)
                    return (false, "Could not find or create bucket");

                await metadataLoaderLocker.GetLockAsync();
                try
                {
                    BucketMetadata.Remove(bucket.LocalKey);

                    await db.GetAppFSMBuckets(bucket.SlotId)
                        .Where(e => e.QuantumSpaceId == qSpaceId && e.Id == bucket.Id)
                        .ExecuteDeleteAsync();

                    return (true, null);
                }
                catch (Exception ex)
                {
                    return (false, ex.Message);
                }
                finally
                {
                    metadataLoaderLocker.ReleaseLock();
                }
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Creates the bucket if it is missing, then bulk-deletes the machine. count is the number
        /// of rows removed. An unknown fsmId still reports success, with a count of 0.
        /// </summary>
        public async ValueTask<(bool success, string? error, long count)> DeleteFSM(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            Guid fsmId,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, true);
                if (bucket == null)
                    return (false, "Could not find or create bucket", 0);

                try
                {
                    var count = await db.GetAppFSMMachines(bucket.SlotId)
                        .Where(e => e.Bucket.QuantumSpaceId == qSpaceId && e.BucketId == bucket.Id && e.Id == fsmId)
                        .ExecuteDeleteAsync();

                    return (true, null, count);
                }
                catch (Exception ex)
                {
                    return (false, ex.Message, 0);
                }
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Sets the cached flag first, then the database row. A failed database save is swallowed
        /// and the call still reports success. In that case only this process's cached entry is
        /// paused or resumed, until the entry is reloaded.
        /// </summary>
        public async ValueTask<(bool success, string? error)> PauseContinue(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            bool doContinue,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, true);
                if (bucket == null)
                    return (false, "Could not find or create bucket");

                // doContinue false pauses the bucket, and true resumes it.
                bucket.IsPaused = !doContinue;
                try
                {
                    (await db.GetAppFSMBucketFast(bucket.SlotId, bucket.Id)).IsPaused = !doContinue;
                    await db.SaveChangesAsync();
                }
                catch
                {

                }

                return (true, null);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Same pattern as PauseContinue: the cached IsEnabled flag is always changed, but a failed
        /// save of the row is ignored.
        /// </summary>
        public async ValueTask<(bool success, string? error)> DisableEnable(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            bool enable,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, true);
                if (bucket == null)
                    return (false, "Could not find or create bucket");

                bucket.IsEnabled = enable;
                try
                {
                    (await db.GetAppFSMBucketFast(bucket.SlotId, bucket.Id)).IsEnabled = enable;
                    await db.SaveChangesAsync();
                }
                catch
                {

                }

                return (true, null);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Claims the next step of one Requested machine for entityId. (true, null) means there is
        /// nothing to hand out or a save failed. false means the bucket is unknown or inactive. The
        /// choice and claim happen under the bucket's Locker. The state row is marked InProgress
        /// after the lock is released. By then the machine is already InProgress, so other callers
        /// skip it.
        /// </summary>
        public async ValueTask<(bool Success, API.Internal.Fiber.AppBus.Messages.DistributedFSM.RequestJob.Response? response)> RequestJob(
            long qSpaceId,
            string? serviceName,
            string bucketName,
            string entityId,
            long DeploymentId,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, false);
                if (bucket == null)
                    return (false, null);

                if (bucket.IsPaused || !bucket.IsEnabled)
                {
                    // Holds the caller for 3 seconds before the false result, which slows workers
                    // that poll a paused or disabled bucket.
                    await Task.Delay(3000);
                    return (false, null);
                }

                AppFSMMachine? dbFsm;
                long newstateId;
                await bucket.Locker.GetLockAsync(cancellationToken);
                try
                {
                    // There is no ordering, so the database decides which of several eligible
                    // machines comes first. A machine pinned to a newer deployment is invisible to
                    // older workers.
                    dbFsm =
                        await db
                        .GetAppFSMMachines(bucket.SlotId)
                        .Include(s => s.CurrentState)
                        .Where(j =>
                            j.BucketId == bucket.Id &&
                            j.ExecutionState == AppStateMachineExecutionStates.Requested &&
                            j.State != AppStateMachineStates.Cancelled &&
                            j.DeploymentId <= DeploymentId)
                        .FirstOrDefaultAsync();
                    if (dbFsm == null)
                        return (true, null);

                    // A SwitchingToStateId that is still set means an earlier claim of this step
                    // did not end in success. Timeouts, retries and reschedules all leave it set.
                    // The same step is handed out again, and the queue is left unchanged.
                    if (dbFsm.SwitchingToStateId.HasValue)
                    {
                        newstateId = dbFsm.SwitchingToStateId.Value;
                    }
                    else
                    {
                        // Dequeues the head of PendingStateIds. For example, [7, 9] gives
                        // newstateId 7, leaves PendingStateIds [9] and sets SwitchingToStateId to
                        // 7. A queue of [7] becomes null.
                        var stateReqs = new List<long>();
                        stateReqs.AddFromSource(dbFsm.PendingStateIds);
                        // With nothing queued, the machine is marked Completed and no job is
                        // returned. It stays that way until SetStateAsync queues another state.
                        if (stateReqs.Count == 0)
                        {
                            dbFsm.ExecutionState = AppStateMachineExecutionStates.Completed;
                            dbFsm.Timestamp = now.Ticks;
                            try
                            {
                                await db.SaveChangesAsync();
                            }
                            catch
                            {
                                return (true, null);
                            }
                            return (true, null);
                        }

                        newstateId = stateReqs[0];
                        stateReqs.RemoveAt(0);

                        dbFsm.PendingStateIds = stateReqs.Count > 0 ? [.. stateReqs] : null;
                        dbFsm.SwitchingToStateId = newstateId;
                    }

                    dbFsm.ExecutionState = AppStateMachineExecutionStates.InProgress;
                    dbFsm.AssignedToEntity = entityId;
                    dbFsm.AssignedAtTicks = now.Ticks;
                    // Without a status or result within 80 s, the timeout detector releases this
                    // claim.
                    dbFsm.AssignmentTimeoutAtTicks = (now + DefaultExecutionTimeout).Ticks;
                    dbFsm.Timestamp = now.Ticks;

                    try
                    {
                        await db.SaveChangesAsync();
                    }
                    catch
                    {
                        // A failed claim save is reported as "nothing to do", not as an error.
                        return (true, null);
                    }
                }
                finally
                {
                    bucket.Locker.ReleaseLock();
                }

                var dbFsmState =
                    await db
                        .GetAppFSMMachineState(bucket.SlotId)
                        .Where(j => j.Id == newstateId && j.FSMId == dbFsm.Id)
                        .FirstOrDefaultAsync();
                // If the state row is missing, the machine stays InProgress until its deadline
                // passes and the timeout detector releases it.
                if (dbFsmState == null)
                    return (true, null);

                dbFsmState.State = AppStateMachineStateStates.InProgress;
                try
                {
                    await db.SaveChangesAsync();
                }
                catch
                {
                    return (true, null);
                }

                MathTools.ApproximatedCount(ref bucket.Metrics_Dequeues);
                Interlocked.Add(ref bucket.Metrics_DataRead, dbFsmState.RequestData?.Length ?? 0);
                if (bucket.qSpace != null)
                {
                    MathTools.ApproximatedCount(ref bucket.qSpace.Metrics_RequestCounter);
                }

                var response = new API.Internal.Fiber.AppBus.Messages.DistributedFSM.RequestJob.Response()
                {
                    IsSuccess = true,
                    FSMId = dbFsm.Id,
                    StateId = newstateId,
                    FromUserStateId = dbFsm.CurrentState?.UserStateId ?? -1,
                    UserStateId = dbFsmState.UserStateId,
                    RayId = dbFsm.RayId,
                    DeploymentId = dbFsm.DeploymentId,
                    Failures = dbFsmState.Failures,
                    Serializer = dbFsmState.Serializer,
                    RequestData = dbFsmState.RequestData,
                };

                return (true, response);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Applies a worker's result for its claimed step. Returns true when the result is applied
        /// or ignored for an unknown step, and false when the bucket is missing or a save fails.
        /// Branches are tested in order: reschedule, cancel, success, fault (explicit, or retries
        /// used up), then a retryable failure. Reschedule and retry both keep SwitchingToStateId
        /// and set a deadline, so the timeout detector later makes RequestJob hand out the same
        /// step again.
        /// </summary>
        public async ValueTask<bool> SubmitResult(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            string entityId,
            API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitResult.Request req,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                var fsmId = req.FsmId;
                var stateId = req.StateId;

                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, true);
                if (bucket == null)
                    return false;

                var dbFsm =
                    await db
                        .GetAppFSMMachineState(bucket.SlotId)
                        .Include(x => x.FSM)
                        .Where(j => j.Id == stateId && j.FSMId == fsmId)
                        .FirstOrDefaultAsync();
                if (dbFsm == null)
                    return true;

                // A result for a step that is no longer claimed by this entity is acknowledged
                // without being applied.
                if (dbFsm.FSM.SwitchingToStateId != stateId || dbFsm.FSM.AssignedToEntity != entityId)
                    return true;

                dbFsm.ResultData = req.ResultData;
                dbFsm.CompletedAtTicks = now.Ticks;

                if (req.RescheduleAt != null)
                {
                    // Rescheduled: ExecutionState Completed hides the machine from RequestJob
                    // until the detector sees RescheduleAt pass. RescheduleAt is compared in UTC
                    // ticks against DateTime.UtcNow.
                    dbFsm.State = AppStateMachineStateStates.Rescheduled;

                    dbFsm.FSM.ExecutionState = AppStateMachineExecutionStates.Completed;
                    dbFsm.FSM.AssignmentTimeoutAtTicks = req.RescheduleAt.Value.UtcTicks;
                }
                else if (req.IsCancelled)
                {
                    // The machine becomes Cancelled and loses its deadline, so the detector will
                    // not requeue it. Its ExecutionState is left as it was.
                    dbFsm.State = AppStateMachineStateStates.Cancelled;
                    dbFsm.FSM.State = AppStateMachineStates.Cancelled;
                    dbFsm.FSM.AssignmentTimeoutAtTicks = null;

                    dbFsm.FailureMessage = req.ErrorMessage;
                    dbFsm.FailureException = req.Exception;
                    dbFsm.ExecutionTimeMS = req.ExecutionTimeMilliseconds;
                }
                else if (req.CompletedSuccessfully)
                {
                    // Makes this state the current one and clears the claim. Faulted or cancelled
                    // machines go to Completed. Machines with queued states go back to Requested.
                    // Otherwise they sit Completed until SetStateAsync queues more work and flips
                    // them back.
                    dbFsm.State = AppStateMachineStateStates.Completed;
                    dbFsm.FSM.AssignmentTimeoutAtTicks = null;
                    dbFsm.FSM.HasFailedState = false;

                    dbFsm.StatusMessage = null;
                    dbFsm.StatusPercentage = 100;
                    dbFsm.ExecutionTimeMS = req.ExecutionTimeMilliseconds;

                    dbFsm.FSM.CurrentStateId = dbFsm.Id;
                    dbFsm.FSM.SetCurrentState(dbFsm);

                    dbFsm.FSM.SwitchingToStateId = null;
                    dbFsm.FSM.SetSwitchingToState(null);

                    if (dbFsm.FSM.State == AppStateMachineStates.Faulted)
                    {
                        dbFsm.FSM.ExecutionState = AppStateMachineExecutionStates.Completed;
                    }
                    else if (dbFsm.FSM.State == AppStateMachineStates.Cancelled)
                    {
                        dbFsm.FSM.ExecutionState = AppStateMachineExecutionStates.Completed;
                    }
                    else if ((dbFsm.FSM.PendingStateIds?.Length ?? 0) > 0)
                    {
                        dbFsm.FSM.ExecutionState = AppStateMachineExecutionStates.Requested;
                    }
                    else
                    {
                        dbFsm.FSM.ExecutionState = AppStateMachineExecutionStates.Completed;
                    }

                    // Set on the state by SetStateAsync from req.CompleteFSM. With
                    // DeleteOnComplete, the changes are saved first and then the machine row is
                    // bulk-deleted.
                    if (dbFsm.CompleteFSM)
                    {
                        dbFsm.FSM.State = AppStateMachineStates.Completed;
                        dbFsm.FSM.CompletedAtTicks = now.Ticks;

                        if (dbFsm.FSM.Flags.HasFlag(AppStateMachineFlags.DeleteOnComplete))
                        {
                            try
                            {
                                await db.SaveChangesAsync();
                            }
                            catch
                            {
                                return false;
                            }

                            try
                            {
                                await db.GetAppFSMMachines(bucket.SlotId)
                                    .Where(e =>
                                        e.Bucket.QuantumSpaceId == qSpaceId &&
                                        e.BucketId == bucket.Id &&
                                        e.Id == fsmId)
                                    .ExecuteDeleteAsync();
                                return true;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (req.IsFaulted || dbFsm.Failures >= dbFsm.MaxRetries)
                {
                    dbFsm.State = AppStateMachineStateStates.Faulted;

                    dbFsm.FSM.State = AppStateMachineStates.Faulted;
                    dbFsm.FSM.HasFailedState = true;
                    dbFsm.FSM.AssignmentTimeoutAtTicks = null;

                    // Existing failure details are kept when the request gives none.
                    if (req.ErrorMessage != null)
                        dbFsm.FailureMessage = req.ErrorMessage;
                    if (req.Exception != null)
                        dbFsm.FailureException = req.Exception;
                    dbFsm.ExecutionTimeMS = req.ExecutionTimeMilliseconds;

                    if (!dbFsm.FSM.Flags.HasFlag(AppStateMachineFlags.DisableFaultReporting))
                    {
                        // The incident report runs in the background, so this method does not wait
                        // for it. The description includes how many failures were recorded.
                        TaskEx.RunSafe2(() =>
                        {
                            return Helpers.ReportIncident(
                            IncidentType: SDK.IncidentTypes.AppStateMachineFailure,
                            TargetQuantumSpace: bucket.qSpace,
                            Title: $"AppStateMachine failed",
                            Description: $"AppStateMachine #{dbFsm.Id} in bucket '{bucketName}' marked as Faulted! ({dbFsm.Failures} retries failed)",
                            Category: $"Lighthouse.AppStateMachine.FaultedJob",
                            TargetPhotonId: PhotonId.Generate(RayId.TryParseOrDefault(dbFsm.FSM.RayId)),

                            AppFSMBucketId: bucket.Id,
                            AppFSMMachineId: dbFsm.FSM.Id);
                        }, true).IgnoreWarning();
                    }
                }
                else
                {
                    // The state goes back to Requested and the machine to Completed. After the
                    // back-off deadline, the detector makes the machine Requested again.
                    dbFsm.State = AppStateMachineStateStates.Requested;
                    dbFsm.FSM.ExecutionState = AppStateMachineExecutionStates.Completed;

                    dbFsm.FSM.HasFailedState = true;
                    dbFsm.Failures++;
                    dbFsm.FailureMessage = req.ErrorMessage;
                    dbFsm.FailureException = req.Exception;
                    dbFsm.ExecutionTimeMS = req.ExecutionTimeMilliseconds;
                    dbFsm.FSM.AssignmentTimeoutAtTicks = null;
                    // Cancelled or faulted machines keep a null deadline, so they are never
                    // retried.
                    if (dbFsm.FSM.State != AppStateMachineStates.Cancelled &&
                        dbFsm.FSM.State != AppStateMachineStates.Faulted)
                    {
                        // For example, a step's second failure makes Failures 2, giving index 1
                        // and a 5 s back-off. A fourth failure gives index 3 and a 20 s back-off.
                        int clampedFailures = (dbFsm.Failures - 1).Clamp(0, FailureRequeueBackOffTimes.Length - 1);
                        TimeSpan backOff = FailureRequeueBackOffTimes[clampedFailures];
                        dbFsm.FSM.AssignmentTimeoutAtTicks = (now + backOff).Ticks;
                    }
                }

                dbFsm.FSM.Timestamp = now.Ticks;

                try
                {
                    await db.SaveChangesAsync();
                }
                catch
                {
                    return false;
                }

                return true;
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Progress heartbeat for a claimed step. Percentages are clamped, so 150 becomes 100 and
        /// -5 becomes 0. Every status for an existing step pushes the deadline to now plus 80 s,
        /// which keeps a long step from being released by the detector. Unknown steps are
        /// acknowledged with true.
        /// </summary>
        public async ValueTask<bool> SubmitStatus(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            string entityId,
            API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitStatus.Request req,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                var fsmId = req.FsmId;
                var stateId = req.StateId;

                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, true);
                if (bucket == null)
                    return false;

                var dbFsm =
                    await db.GetAppFSMMachineState(bucket.SlotId)
                        .Include(x => x.FSM)
                        .Where(j => j.Id == stateId && j.FSMId == fsmId)
                        .FirstOrDefaultAsync();

                if (dbFsm == null)
                    return true;

                dbFsm.StatusPercentage = req.ProgressPercentage.Clamp(0, 100);
                if (req.Status != null)
                    dbFsm.StatusMessage = req.Status.Clamp(AppFSMMachineState.MaxLength_StatusMessage);

                dbFsm.FSM.AssignmentTimeoutAtTicks = (now + DefaultExecutionTimeout).Ticks;

                try
                {
                    await db.SaveChangesAsync();

                }
                catch
                {
                    return false;
                }
                return true;
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Marks a machine Cancelled and clears its deadline. Faulted machines are refused, and
        /// already completed machines succeed without any change. ExecutionState is not touched.
        /// RequestJob's filter skips cancelled machines, and a worker's later result still goes
        /// through SubmitResult. There, success turns a cancelled machine's ExecutionState to
        /// Completed.
        /// </summary>
        public async ValueTask<(bool success, string? error)> Cancel(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            Guid fsmId,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                if (fsmId == Guid.Empty)
                    return (false, "null req");

                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, true);
                if (bucket == null)
                    return (false, "Could not find or create bucket");

                // Cancel, like CreateAsync, is refused on a disabled bucket, based on the cached
                // flag.
                if (!bucket.IsEnabled)
                    return (false, "Bucket is disabled");

                if (bucket.qSpace != null)
                {
                    MathTools.ApproximatedCount(ref bucket.qSpace.Metrics_RequestCounter);
                }

                var dbFSM =
                    await db.GetAppFSMMachines(bucket.SlotId)
                        .Where(j => j.BucketId == bucket.Id && j.Id == fsmId)
                        .FirstOrDefaultAsync();
                if (dbFSM == null)
                    return (false, "FSM not found");

                if (dbFSM.State == AppStateMachineStates.Faulted)
                    return (false, "Cannot cancel a faulted FSM");

                if (dbFSM.State == AppStateMachineStates.Completed)
                    return (true, null);

                dbFSM.State = AppStateMachineStates.Cancelled;
                dbFSM.AssignmentTimeoutAtTicks = null;

                dbFSM.Timestamp = now.Ticks;
                try
                {
                    await db.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    return (false, "State Machine was modified by another process");
                }
                catch (Exception ex)
                {
                    return (false, ex.Message);
                }

                return (true, null);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Queues a transition to req.NewState and returns the machine's prior effective state and
        /// the new state row's id. Checks run first: the machine exists, is not marked for
        /// completion, has room under MaxTransitionCount, optionally matches OldStates, and is not
        /// already in the requested state. The new row is saved on its own context so its Id exists
        /// before PendingStateIds is updated. If updating the machine fails, the finally block
        /// deletes that row.
        /// </summary>
        public async ValueTask<(bool success, string? error, int oldStateValue, long fsmStateId)> SetStateAsync(
            long qSpaceId,
            string? serviceName,
            string? bucketName,
            API.Internal.Fiber.AppBus.Messages.DistributedFSM.SetFsmState.Request req,
            CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;

                var fsmId = req.FSMId;

                // The bucket is looked up, never created. An unknown bucket is reported as not
                // found.
                var bucket = await getOrCreateBucketId(qSpaceId, serviceName, bucketName, cancellationToken, false);
                if (bucket == null)
                    return (false, "Bucket not found", -1, 0);

                if (bucket.qSpace != null)
                {
                    MathTools.ApproximatedCount(ref bucket.qSpace.Metrics_RequestCounter);
                }

                var fsmState =
                    await db
                    .GetAppFSMMachines(bucket.SlotId)
                    .Where(j => j.Id == fsmId)
                    .Include(j => j.CurrentState)
                    .Include(j => j.SwitchingToState)
                    .FirstOrDefaultAsync();

                if (fsmState == null)
                    return (false, "FSM not found", -1, 0);

                // Set by an earlier call with CompleteFSM. Once set, no more states can be queued.
                if (fsmState.FSMCompletionRequested)
                    return (false, "FSM marked as to-be completed. Cannot add new state transitions", -1, 0);

                var fsmStatesCount =
                    await db
                    .GetAppFSMMachineState(bucket.SlotId)
                    .Where(x => x.FSMId == fsmId)
                    .CountAsync();
                // The count includes every state row, the initial one among them. For example, a
                // limit of 500 refuses the call that finds 500 rows. That call also marks the
                // machine Faulted, ignoring save errors.
                if (fsmStatesCount >= fsmState.MaxTransitionCount)
                {
                    if (fsmState.State != AppStateMachineStates.Faulted)
                    {
                        fsmState.State = AppStateMachineStates.Faulted;
                        try
                        {
                            await db.SaveChangesAsync();
                        }
                        catch
                        {

                        }
                    }

                    return (false, "Too many state requests for FSM (violated max state transitions)", -1, 0);
                }

                int oldState;
                {
                    // oldState is what the machine will be in after all queued work has run. That
                    // is the last pending state's UserStateId if any, else the switching state,
                    // else the current state, else -1. For example, current 1, switching 2 and a
                    // last pending row with user state 3 give 3.
                    var previousState = fsmState.SwitchingToState ?? fsmState.CurrentState;
                    oldState = previousState?.UserStateId ?? -1;

                    if (fsmState.PendingStateIds != null && fsmState.PendingStateIds.Length > 0)
                    {
                        var lastStateId = fsmState.PendingStateIds.Last();
                        oldState = await
                            db.GetAppFSMMachineState(bucket.SlotId)
                                .Where(s => s.Id == lastStateId)
                                .Select(s => s.UserStateId)
                                .FirstAsync();
                    }
                }

                // A null OldStates skips the check. Otherwise the call works as a compare-and-set
                // over the listed values.
                if (req.OldStates != null && !req.OldStates.Contains(oldState))
                {
                    bool success = false;
                    return (success, $"FSM State validation failed. (old state value was {oldState}, but user requested value {string.Join(",", req.OldStates)})", -1, 0);
                }

                // No row is added. The call reports the state row just before the newest one by
                // AddedAtTicks, or 0 and 0 when there are fewer than two rows.
                if (!req.AllowSameStateTransition && req.NewState == oldState)
                {
                    var last = await db.GetAppFSMMachineState(bucket.SlotId)
                        .Where(s => s.FSMId == fsmId)
                        .OrderByDescending(s => s.AddedAtTicks)
                        .Skip(1)
                        .Select(s => new { s.Id, s.UserStateId })
                        .FirstOrDefaultAsync();

                    bool success = true;
                    return (success, null, last?.UserStateId ?? 0, last?.Id ?? 0);
                }

                long newStateId;
                {
                    await using var db2 = Registry.DB_AppData.GetDB();

                    AppFSMMachineState dbFsmState;
                    dbFsmState = db2.CreateAppFSMMachineState(bucket.SlotId);

                    dbFsmState.FSMId = fsmId;
                    dbFsmState.UserStateId = req.NewState;
                    dbFsmState.State = AppStateMachineStateStates.Pending;
                    dbFsmState.ParentRayId = req.ParentRayId;
                    dbFsmState.AddedAtTicks = now.Ticks;
                    // A request without MaxRetries gets the default of 20.
                    dbFsmState.MaxRetries = req.MaxRetries ?? DefaultMaxRetries;
                    dbFsmState.RequestData = req.Data;
                    dbFsmState.Serializer = req.DataSerializer;
                    dbFsmState.CompleteFSM = req.CompleteFSM;

                    db2.Add(dbFsmState);

                    try
                    {
                        await db2.SaveChangesAsync();
                    }
                    catch (Exception ex)
                    {
                        bool success = false;
                        return (success, $"Failed to write new state in db. {ex.Message}", -1, 0);
                    }
                    newStateId = dbFsmState.Id;
                }

                bool updateFailed = false;
                try
                {
                    try
                    {
                        // Appends to the queue. For example, [7] plus new id 12 gives [7, 12]. An
                        // empty or null queue becomes [12].
                        if (fsmState.PendingStateIds == null || fsmState.PendingStateIds.Length == 0)
                        {
                            fsmState.PendingStateIds = [newStateId];
                        }
                        else
                        {
                            var pendingIds = fsmState.PendingStateIds;
                            Array.Resize(ref pendingIds, pendingIds.Length + 1);
                            pendingIds[^1] = newStateId;
                            fsmState.PendingStateIds = pendingIds;
                        }
                        // Makes idle machines requestable again. A machine waiting out a retry
                        // back-off or reschedule is also Completed, so this makes it Requested at
                        // once, and RequestJob then hands out its pending SwitchingToStateId
                        // without waiting.
                        if (fsmState.ExecutionState == AppStateMachineExecutionStates.Completed)
                            fsmState.ExecutionState = AppStateMachineExecutionStates.Requested;

                        // Once true, every later SetStateAsync call for this machine is refused.
                        fsmState.FSMCompletionRequested = req.CompleteFSM;

                        fsmState.Timestamp = now.Ticks;
                        try
                        {
                            await db.SaveChangesAsync();
                        }
                        catch (DBConcurrencyException)
                        {
                            updateFailed = true;
                            return (false, "Could not update fsm. FSM was edited by another process", -1, 0);
                        }
                        catch (Exception ex)
                        {
                            updateFailed = true;
                            return (false, $"Could not update fsm.{ex.Message}", -1, 0);
                        }
                    }
                    catch (Exception ex)
                    {
                        updateFailed = true;
                        return (false, $"Unhandled exception.{ex.Message}", -1, 0);
                    }
                }
                finally
                {
                    // Any failure path sets updateFailed, so the row saved through db2 is removed
                    // again. Errors during that removal are ignored.
                    if (updateFailed)
                    {
                        try
                        {
                            await db.GetAppFSMMachineState(bucket.SlotId)
                                .Where(s => s.Id == newStateId)
                                .ExecuteDeleteAsync();
                        }
                        catch
                        {

                        }
                    }
                }

                return (true, null, oldState, newStateId);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Lookup only: returns null when no bucket row exists and never creates one. An unknown
        /// quantum space makes getOrCreateBucketId throw.
        /// </summary>
        public async ValueTask<BucketMetadataDesc?> GetBucketMetadata(
            long quantumSpaceId,
            string? serviceName,
            string? bucketName,
            CancellationToken cancellationToken)
        {
            return await getOrCreateBucketId(quantumSpaceId, serviceName, bucketName, cancellationToken, false);
        }

        /// <summary>
        /// Double-checked cache: a lock-free TryGetValue first, then a second check under
        /// metadataLoaderLocker. Throws if the quantum space is unknown or has no slot. Makes up to
        /// 100 attempts, each on a fresh context. Only exceptions trigger a delay, of 35 ms plus
        /// MathTools.GetRandomNumber(0, 100). A not-found result with createIfNotFound false
        /// returns null and caches nothing, so the next call queries again.
        /// </summary>
        private async ValueTask<BucketMetadataDesc?> getOrCreateBucketId(
            long quantumSpaceId,
            string? serviceName,
            string? bucketName,
            CancellationToken cancellationToken,
            bool createIfNotFound = true,
            string? bucketDisplayName = null)
        {
            var serviceNameNorm = serviceName?.ToLowerInvariant();
            var bucketNameNorm = bucketName?.ToLowerInvariant();
            LocalBucketKey localKey = new(quantumSpaceId, serviceNameNorm, bucketNameNorm);

            if (BucketMetadata.TryGetValue(localKey, out var cached))
                return cached;

            await metadataLoaderLocker.GetLockAsync();
            try
            {
                if (BucketMetadata.TryGetValue(localKey, out cached))
                    return cached;

                // Buckets with a service name are service-scoped, and all others are global.
                var scope = serviceNameNorm != null ? GlowAppScope.Service : GlowAppScope.Global;
                var qSpace = Registry.QuantumSpaces.TryGetOrDefault(localKey.QuantumSpaceId);
                if (qSpace == null)
                    throw new Exception("Quantum Space not found");

                var slotId = qSpace?.SlotId ?? 0;
                if (qSpace.SlotId == null)
                    throw new Exception("No slotId assigned to Quantum Space");

                long id = 0;
                bool isEnabled = true, isPaused = false;
                for (int tries = 0; tries < 100; tries++)
                {
                    bool hasError = false;
                    try
                    {
                        await using var db = Registry.DB_AppData.GetDB();

                        // Cancellation throws inside the try, so it counts as a failed attempt and
                        // is retried like any other error.
                        cancellationToken.ThrowIfCancellationRequested();

                        var found = await db.GetAppFSMBuckets(slotId)
                            .Where(c =>
                                c.QuantumSpaceId == quantumSpaceId
                                && c.ServiceNameNormalized == localKey.ServiceName
                                && c.NameNormalized == localKey.BucketName)
                            .Select(c => new { c.Id, c.IsEnabled, c.IsPaused })
                            .FirstOrDefaultAsync();

                        // A row with Id 0 is treated as missing.
                        if (found is { Id: not 0 })
                        {
                            id = found.Id;
                            isEnabled = found.IsEnabled;
                            isPaused = found.IsPaused;
                            break;
                        }

                        if (createIfNotFound)
                        {
                            var bucket = db.CreateAppFSMBucket(slotId);
                            bucket.QuantumSpaceId = quantumSpaceId;
                            // The row keeps the caller's original spelling as well as the
                            // lower-cased forms, which are what the lookup above matches on.
                            bucket.ServiceName = serviceName;
                            bucket.ServiceNameNormalized = serviceNameNorm;
                            bucket.Name = bucketName;
                            bucket.NameNormalized = bucketNameNorm;
                            bucket.DisplayName = bucketDisplayName;
                            bucket.Scope = scope;
                            bucket.IsEnabled = true;
                            db.Add(bucket);
                            await db.SaveChangesAsync();

                            id = bucket.Id;
                            // A zero id after saving ends the attempt without a delay, and the
                            // next pass queries again.
                            if (id == 0)
                                bucket = null;
                            else
                                break;
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch
                    {
                        hasError = true;
                    }

                    if (hasError)
                    {
                        await Task.Delay(35 + MathTools.GetRandomNumber(0, 100));
                        continue;
                    }
                }

                // Reached when every attempt failed or the bucket was not found. Nothing is
                // cached.
                if (id == 0)
                    return null;

                var metadata = new BucketMetadataDesc(qSpace, id, slotId, localKey)
                {
                    IsEnabled = isEnabled,
                    IsPaused = isPaused,
                };
                // Cached only after a row id is known. Later calls with the same names in any
                // casing return this same instance.
                BucketMetadata[localKey] = metadata;
                return metadata;
            }
            finally
            {
                metadataLoaderLocker.ReleaseLock();
            }

        }

        /// <summary>
        /// Returns the id of a tag for this bucket, lower-cased for lookup and stored with the
        /// caller's spelling. It checks the cache, then the database under TagLocker, then inserts.
        /// A failed insert is followed by a 15 ms pause and a re-read, in case the tag now exists,
        /// then a 1 s pause before the next try. After 40 tries, or on cancellation, it throws.
        /// </summary>
        private async ValueTask<long> getOrCreateTag(
            dbAppDataSchemaContext db,
            BucketMetadataDesc bucket,
            string? tag,
            CancellationToken cancellationToken)
        {
            var tagNormalized = tag?.ToLowerInvariant();
            var bucketId = bucket.Id;
            var slotId = bucket.SlotId;
            if (bucket.Tags.TryGetValue(tagNormalized, out var cachedTagId))
                return cachedTagId;

            await bucket.TagLocker.GetLockAsync();
            try
            {
                if (bucket.Tags.TryGetValue(tagNormalized, out cachedTagId))
                    return cachedTagId;

                // Reads go through the caller's context, while inserts below use a separate one.
                long? tagId = await db.GetAppFSMBucketTags(slotId)
                    .Where(e => e.BucketId == bucketId && e.NameNormalized == tagNormalized)
                    .Select(e => (long?)e.Id)
                    .FirstOrDefaultAsync();
                if (tagId != null)
                {
                    bucket.Tags[tagNormalized] = tagId.Value;
                    return tagId.Value;
                }

                int retry = 0;
                while (retry < 40)
                {
                    if (cancellationToken.IsCancellationRequested)
                        break;
                    try
                    {
                        // Inserting through db2 keeps the tag row out of db's change tracker,
                        // which CreateAsync saves later together with the machine.
                        await using var db2 = Registry.DB_AppData.GetDB();

                        var dbTag = db2.CreateAppFSMBucketTag(slotId);
                        dbTag.BucketId = bucketId;
                        dbTag.Name = tag;
                        dbTag.NameNormalized = tagNormalized;
                        db2.Add(dbTag);
                        await db2.SaveChangesAsync(cancellationToken);

                        tagId = await db.GetAppFSMBucketTags(slotId)
                            .Where(e => e.BucketId == bucketId && e.NameNormalized == tagNormalized)
                            .Select(e => (long?)e.Id)
                            .FirstOrDefaultAsync();
                        if (tagId != null)
                        {
                            bucket.Tags[tagNormalized] = tagId.Value;

                            return tagId.Value;
                        }
                        else
                        {
                            // retry
                        }
                    }
                    catch
                    {
                        await Task.Delay(15);

                        tagId = await db.GetAppFSMBucketTags(slotId)
                            .Where(e => e.BucketId == bucketId && e.NameNormalized == tagNormalized)
                            .Select(e => (long?)e.Id)
                            .FirstOrDefaultAsync();
                        if (tagId != null)
                        {
                            bucket.Tags[tagNormalized] = tagId.Value;
                            return tagId.Value;
                        }

                        // If the token is cancelled during this delay, the exception leaves the
                        // method. TagLocker is still released by the finally block.
                        await Task.Delay(1000, cancellationToken);
                    }

                    retry++;

                }
                throw new Exception($"Could not create tag '{tag}'");
            }
            finally
            {
                bucket.TagLocker.ReleaseLock();
            }
        }

        /// <summary>
        /// For every quantum space with a slot, loads machines whose deadline has passed. That
        /// covers expired claims, finished retry back-offs and reached reschedule times. The
        /// claimed state goes back to Pending, the assignment is cleared, and the machine becomes
        /// Requested unless it is Cancelled. SwitchingToStateId is kept, so RequestJob hands out
        /// the same step again. Each machine is saved on its own, and errors are swallowed per
        /// machine and per space, so one failure does not stop the scan.
        /// </summary>
        private async ValueTask periodicWorker_TimeoutDetector_Handler(CancellationToken cancellationToken)
        {
            var db = Registry.DB_AppData.GetDB();
            try
            {
                var now = DateTime.UtcNow;
                long nowticks = now.Ticks;

                foreach (var space in Registry.QuantumSpaces.Values)
                {
                    try
                    {
                        if (space.SlotId == null)
                            continue;

                        if (cancellationToken.IsCancellationRequested)
                            break;

                        var lstFSM =
                            await db
                                .GetAppFSMMachines(space.SlotId.Value)
                                .Where(j =>
                                    j.AssignmentTimeoutAtTicks != null &&
                                    j.AssignmentTimeoutAtTicks.Value < nowticks)
                                .Include(x => x.SwitchingToState)
                                .ToListAsync(cancellationToken: cancellationToken);

                        foreach (var dbFSM in lstFSM)
                        {
                            try
                            {
                                if (cancellationToken.IsCancellationRequested)
                                    break;

                                if (dbFSM.SwitchingToState != null)
                                    dbFSM.SwitchingToState.State = AppStateMachineStateStates.Pending;

                                if (dbFSM.State == AppStateMachineStates.Cancelled)
                                {
                                    dbFSM.ExecutionState = AppStateMachineExecutionStates.Completed;
                                }
                                else
                                {
                                    dbFSM.ExecutionState = AppStateMachineExecutionStates.Requested;
                                }
                                dbFSM.AssignedToEntity = null;

                                dbFSM.AssignmentTimeoutAtTicks = null;
                                dbFSM.AssignedAtTicks = 0;
                                dbFSM.Timestamp = nowticks;

                                await db.SaveChangesAsync();
                            }
                            catch
                            {

                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// For each cached bucket, atomically swaps the four counters to zero and pushes one
        /// sample. Byte counters are converted to whole KiB by integer division. For example, 3000
        /// bytes becomes 2, and the remaining 952 bytes are dropped for this interval.
        /// </summary>
        private async ValueTask periodicWorker_Metrics_Handler(CancellationToken cancellationToken)
        {
            var now = DateTime.UtcNow;
            foreach (var (_, bucket) in BucketMetadata)
            {
                var metrics = new BucketMetadataDesc.MetricsSample
                {
                    Timestamp = now,
                    Enqueues = Interlocked.Exchange(ref bucket.Metrics_Enqueues, 0),
                    Dequeues = Interlocked.Exchange(ref bucket.Metrics_Dequeues, 0),
                    DataRead = ((ulong)Interlocked.Exchange(ref bucket.Metrics_DataRead, 0)) / 1024,
                    DataWrite = ((ulong)Interlocked.Exchange(ref bucket.Metrics_DataWrite, 0)) / 1024,
                };
                bucket.MetricsLog.PushFront(metrics);
            }
        }

        /// <summary>
        /// Stops both workers. Any exception goes to DebugEx.Assert instead of propagating to the
        /// caller.
        /// </summary>
        public async Task StopAsync()
        {
            try
            {
                periodicWorker_TimeoutDetector.Stop();
                periodicWorker_Metrics.Stop();
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex);
            }
        }
    }
}

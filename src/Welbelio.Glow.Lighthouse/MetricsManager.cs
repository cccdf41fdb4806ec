/*
 * Collects metrics samples in memory, rolls them up on a ten-minute period into database rows, and
 * reads them back as time series or as per-endpoint statistics. Each Add method fans one sample
 * out into several copies, each keyed by a different subset of quantum space, entity, service,
 * module and endpoint. The periodic worker drains that shared list, resolves each key to a
 * metadata id through a cached lookup that inserts missing rows, groups by id, and writes one
 * entry per group into the table that matches the key's pattern. GetEntitySamples and
 * ComputeStatistics pick their table from the same pattern, and GetEntitySamples merges adjacent
 * slots when the range holds more slots than points requested. Nothing drains the list until Start
 * has been called.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Welbelio.Glow.SDK;
using System.Buffers;
using System.Linq;
using System.Linq.Expressions;
using SPChannelMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Holds the pending sample list, the worker handle and two metadata caches; the caches live as
/// long as the instance and entries are only ever added to them.
/// </summary>
internal sealed class MetricsManager
{
    /// <summary>
    /// The worker calls workerEntry once per SlotMinutes period, so every row written in one run
    /// covers about ten minutes of samples.
    /// </summary>
    public void Start()
    {
        this.worker = new(this.workerEntry, TimespanEx.FromMinutes(MetricsManager.SlotMinutes), true);
    }
    /// <summary>
    /// Interlocked.Exchange takes the worker and leaves null in one step, so when Stop runs twice
    /// only the first call sees the worker and disposes it. Any exception from Dispose is
    /// swallowed, so Stop itself does not throw.
    /// </summary>
    public void Stop()
    {
        try
        {
            Interlocked.Exchange(ref this.worker, null)?.Dispose();
        }
        catch { }
    }

    /// <summary>
    /// Pending samples for the current period, with room for 8192 before the list grows.
    /// workerEntry locks on this list while it copies and clears it, and a copy holds only the key
    /// fields that are set, so one call to an Add method can put up to five rows in here.
    /// </summary>
    private ListTS<MetricsSampleReq> AccumulatedPeriodSamples = new(1024 * 8);

    /// <summary>
    /// Adds a single row keyed by entity alone, with no quantum space, which the worker stores as
    /// an E entry.
    /// </summary>
    public void AddEntitySample(EntityTypes type, string EntityId, MetricsSample sample)
    {
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            EntityId = EntityId,
            EntityType = type
        });
    }

    /// <summary>
    /// Adds two rows from the same sample: one keyed by quantum space and entity, which becomes a
    /// QE entry, and one keyed by quantum space alone, which becomes a Q entry summed over all
    /// entities in that space.
    /// </summary>
    public void AddQuantumSpaceSample(long QuantumSpaceId, EntityTypes type, string EntityId, MetricsSample sample)
    {
        this.AccumulatedPeriodSamples.Add(
            new MetricsSampleReq(sample)
            {
                EntityId = EntityId,
                EntityType = type,

                QuantumSpace = QuantumSpaceId,

            });

        // EntityType is left at its default here, so this Q copy carries only the quantum space
        // key.
        this.AccumulatedPeriodSamples.Add(
         new MetricsSampleReq(sample)
         {
             QuantumSpace = QuantumSpaceId,
         });
    }

    /// <summary>
    /// Adds five rows for one service sample: QES, QS, QE, Q and E. Rows for the same key from
    /// other calls in the same period share a metadata id, so the worker folds them into the same
    /// entry.
    /// </summary>
    public void AddServiceSample(long QuantumSpaceId, EntityTypes type, string EntityId, string ServiceName, MetricsSample sample)
    {
        // Lowercasing lets "Auth" and "auth" resolve to one metadata row. GetEntitySamples
        // lowercases names the same way before its lookup, so the two sides match. A null name
        // stays null through the ?. operator.
        string _ServiceName = Helpers.WeakInternSafe(ServiceName?.ToLowerInvariant());
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            QuantumSpace = QuantumSpaceId,

            EntityId = EntityId,
            EntityType = type,
            ServiceName = _ServiceName
        });

        // The QS copy keeps EntityType even though EntityId is unset, so the worker can still tell
        // endpoint samples apart when it counts incoming requests and status codes.
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            QuantumSpace = QuantumSpaceId,

            ServiceName = _ServiceName,
            EntityType = type
        });

        // Same key shape as the QE row from AddQuantumSpaceSample, so both calls land in one QE
        // group for the period.
        this.AccumulatedPeriodSamples.Add(
         new MetricsSampleReq(sample)
         {
             QuantumSpace = QuantumSpaceId,

             EntityId = EntityId,
             EntityType = type
         });

        // Quantum-space-only copy, summed into the Q entry together with every other sample for
        // that space.
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            QuantumSpace = QuantumSpaceId,

            EntityType = type
        });

        // Entity-only copy without a quantum space, which the worker maps to the E table.
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            EntityId = EntityId,
            EntityType = type
        });
    }

    /// <summary>
    /// Adds four rows for one endpoint sample: QESMEp, QESM, QSMEp and QSM. Module and endpoint
    /// names are normalized the same way as the service name, so lookups by lowercase names find
    /// these rows.
    /// </summary>
    public void AddEndpointSample(long QuantumSpaceId, Welbelio.Glow.SDK.EntityTypes type, string EntityId, string ServiceName, string ModuleName, string EndpointName, MetricsManager.MetricsSample sample)
    {
        string _ServiceName = Helpers.WeakInternSafe(ServiceName?.ToLowerInvariant());
        string _ModuleName = Helpers.WeakInternSafe(ModuleName?.ToLowerInvariant());
        string _EndpointName = Helpers.WeakInternSafe(EndpointName?.ToLowerInvariant());

        // Only this copy is flagged as fully qualified, so the worker looks up the quantum space's
        // Q metadata id for it alone and stores that id as MetadataGroupId_Q. ComputeStatistics
        // then finds the QESMEp entries of a space through that id.
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            IsFullyQualifiedEndpointSample = true,

            QuantumSpace = QuantumSpaceId,

            EntityId = EntityId,
            EntityType = type,
            ServiceName = _ServiceName,
            ModuleName = _ModuleName,
            EndpointName = _EndpointName
        });

        // Per-module copy for this entity; samples from several endpoints of one module share this
        // key, so their counts add up in one QESM entry.
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            QuantumSpace = QuantumSpaceId,

            EntityId = EntityId,
            EntityType = type,
            ServiceName = _ServiceName,
            ModuleName = _ModuleName
        });

        // The same endpoint across all entities of the quantum space, which becomes a QSMEp entry.
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            QuantumSpace = QuantumSpaceId,

            ServiceName = _ServiceName,
            ModuleName = _ModuleName,
            EndpointName = _EndpointName
        });

        // Module-level copy across all entities, the widest endpoint-family key.
        this.AccumulatedPeriodSamples.Add(
        new MetricsSampleReq(sample)
        {
            QuantumSpace = QuantumSpaceId,

            ServiceName = _ServiceName,
            ModuleName = _ModuleName
        });
    }

    /// <summary>
    /// Width in minutes of one stored slot. Besides setting the worker period, it divides minute
    /// ranges into slot counts in GetEntitySamples and caps the insert attempts in getMetadataId at
    /// ten.
    /// </summary>
    private const int SlotMinutes = 10;
    /// <summary>
    /// Largest number of stored slots that GetEntitySamples will merge into one returned point.
    /// </summary>
    private const int MaxResolution = 800;

    /// <summary>
    /// Set by Start and swapped to null by Stop; it is null whenever the manager is not running.
    /// </summary>
    private PeriodicWorker worker;

    /// <summary>
    /// One rollup run. It snapshots and clears the pending list, resolves every row's metadata id,
    /// groups the rows by that id, fills one entry per group and saves all the entries with a
    /// single SaveChangesAsync. Any exception is logged and dropped, and because the list was
    /// already cleared, the samples of a failed run are not retried.
    /// </summary>
    private async ValueTask workerEntry(CancellationToken ct)
    {
        try
        {
            // The calculators are created once per run and reused from group to group, so every
            // group must leave them empty for the next one. The metric branch reads percentiles
            // from them, and the else branch further down clears the six resource calculators that
            // endpoint groups never read.
            MetricsPercentileCalculator<float> calculator_Health = new();
            MetricsPercentileCalculator<float> calculator_CPU_Usage = new();
            MetricsPercentileCalculator<float> calculator_Memory_Usage = new();
            MetricsPercentileCalculator<uint> calculator_Memory_Used_MB = new();
            MetricsPercentileCalculator<float> calculator_Disk_Free = new();
            MetricsPercentileCalculator<float> calculator_Disk_Usage = new();

            MetricsPercentileCalculator<uint> calculator_RequestDuration = new();

            MetricsPercentileCalculator<uint> calculator_DBQueryDuration = new();

            // Whole minutes since the serialization epoch, truncated; for example 1,000,000.7
            // minutes becomes 1,000,000. Every entry written in this run gets this same value, and
            // the read paths turn it back into a DateTime with TimeSpan.FromMinutes.
            long timestamp = (long)(DateTime.UtcNow - TimespanEx.TimestampSerializationEpoch).TotalMinutes;

            MetricsSampleReq[] dataBuf;
            ArraySegment<MetricsSampleReq> data;
            // Holding the lock while counting and copying keeps the count and the copied contents
            // consistent with each other.
            lock (this.AccumulatedPeriodSamples)
            {
                // Returning here, before anything is rented or any database context is opened,
                // leaves nothing to clean up.
                if (this.AccumulatedPeriodSamples.Count == 0) return;
                int count = this.AccumulatedPeriodSamples.Count;
                // ArrayPool may hand back an array longer than count, so the segment limits every
                // later read to the rows that were actually copied.
                dataBuf = ArrayPool<MetricsSampleReq>.Shared.Rent(count);
                data = new ArraySegment<MetricsSampleReq>(dataBuf, 0, count);
                try
                {
                    // CopyAndClear empties the list, so samples added after this point wait for
                    // the next run.
                    this.AccumulatedPeriodSamples.CopyAndClear(dataBuf, 0);
                }
                catch
                {
                    // Once the buffer has gone back to the pool, dataBuf is set to null so the
                    // outer finally does not return it a second time.
                    ArrayPool<MetricsSampleReq>.Shared.Return(dataBuf);
                    dataBuf = null;
                }
            }

            try
            {
                // A single context serves every metadata lookup and insert and the final save, and
                // the inner finally disposes it.
                var db = Registry.DB_Metrics.GetDB();
                try
                {
                    // The lookups are awaited one at a time because they all share one DbContext,
                    // and EF Core does not allow concurrent operations on a single context.
                    for (int j = 0; j < data.Count; j++)
                    {
                        MetricsSampleReq sample = data[j];
                        // getMetadataId may insert a new metadata row and save it at once, so new
                        // keys get real ids before the entries that reference them are built.
                        long metadataId = await this.getMetadataId(db, sample.QuantumSpace, sample.EntityId, sample.ServiceName, sample.ModuleName, sample.EndpointName);
                        sample.MetadataId = metadataId;
                        if (sample.IsFullyQualifiedEndpointSample)
                        {
                            // The group id is the metadata id of the key that has only the quantum
                            // space set, which is the same key the Q copies resolve to.
                            long metadataId_Q = await this.getMetadataId(db, sample.QuantumSpace, null, null, null, null);
                            sample.MetadataGroupId_Q = metadataId_Q;
                        }
                        data[j] = sample;
                    }

                    // Rows with identical key values share one metadata id, so each group is one
                    // key and becomes one stored entry. For example, two endpoints of one module
                    // give two QSMEp groups but a single QSM group.
                    foreach (var g in data.GroupBy(x => x.MetadataId))
                    {
                        // An id of 0 means getMetadataId could not resolve or insert the key, so
                        // those samples are dropped.
                        if (g.Key == 0) continue;
                        if (g.Count() == 0) continue;

                        // Every row in a group has the same key values, so the first row's pattern
                        // of null and non-null keys stands for the whole group.
                        var firstRow = g.First();
                        BaseMetricEntry entryBase;
                        // Picks the entry type from which keys are present, nine patterns in all;
                        // an AddServiceSample QS copy, for example, has quantum space and service
                        // only and becomes MetricEntry_QS. GetEntitySamples selects its DbSet from
                        // the same patterns, so the two lists have to stay in step.
                        if (firstRow.QuantumSpace.HasValue && firstRow.EntityId != null && firstRow.ServiceName != null && firstRow.ModuleName != null && firstRow.EndpointName != null) entryBase = new MetricEntry_QESMEp();
                        else if (firstRow.QuantumSpace.HasValue && firstRow.EntityId == null && firstRow.ServiceName != null && firstRow.ModuleName != null && firstRow.EndpointName != null) entryBase = new MetricEntry_QSMEp();
                        else if (firstRow.QuantumSpace.HasValue && firstRow.EntityId != null && firstRow.ServiceName != null && firstRow.ModuleName != null && firstRow.EndpointName == null) entryBase = new MetricEntry_QESM();
                        else if (firstRow.QuantumSpace.HasValue && firstRow.EntityId == null && firstRow.ServiceName != null && firstRow.ModuleName != null && firstRow.EndpointName == null) entryBase = new MetricEntry_QSM();
                        else if (firstRow.QuantumSpace.HasValue && firstRow.EntityId != null && firstRow.ServiceName != null && firstRow.ModuleName == null && firstRow.EndpointName == null) entryBase = new MetricEntry_QES();
                        else if (firstRow.QuantumSpace.HasValue && firstRow.EntityId == null && firstRow.ServiceName == null && firstRow.ModuleName == null && firstRow.EndpointName == null) entryBase = new MetricEntry_Q();
                        else if (firstRow.QuantumSpace.HasValue && firstRow.EntityId == null && firstRow.ServiceName != null && firstRow.ModuleName == null && firstRow.EndpointName == null) entryBase = new MetricEntry_QS();
                        else if (firstRow.QuantumSpace.HasValue && firstRow.EntityId != null && firstRow.ServiceName == null && firstRow.ModuleName == null && firstRow.EndpointName == null) entryBase = new MetricEntry_QE();
                        else if (firstRow.QuantumSpace == null && firstRow.EntityId != null && firstRow.ServiceName == null && firstRow.ModuleName == null && firstRow.EndpointName == null) entryBase = new MetricEntry_E();
                        else
                        {
                            // A key pattern outside the nine, such as a service without a quantum
                            // space, trips the debug assertion and its group is skipped without
                            // writing anything.
                            DebugEx.Assert("No q/e/s/m/ep permutation found");
                            continue;
                        }

                        // At most one of these two casts succeeds. metricEntry gets the resource,
                        // network and client fields, and endpoint gets the quantum space group id.
                        var metricEntry = entryBase as MetricEntry;
                        var endpoint = entryBase as EndpointMetricEntry;
                        // Every entry type chosen above must implement IMetricEntry_Common,
                        // because commonEntry is used without a null check. metricEntry is set only for
                        // MetricEntry types, and endpoint only for EndpointMetricEntry types.
                        var commonEntry = entryBase as IMetricEntry_Common;

                        // All entries from this run share the run's minute timestamp.
                        entryBase.Timestamp = timestamp;

                        // Links the entry to its metadata row, which is how the read paths filter
                        // entries by key.
                        entryBase.MetadataId = g.Key;

                        if (endpoint != null)
                        {
                            // Only copies flagged as fully qualified carry a nonzero
                            // MetadataGroupId_Q, and only that copy sets all five keys, so in a
                            // QESMEp group the first row holds the right id. Groups of the other
                            // endpoint types store 0 here.
                            var i0 = g.FirstOrDefault();
                            endpoint.MetadataGroupId_Q = i0.MetadataGroupId_Q;
                        }

                        foreach (var i in g)
                        {
                            // MetricsSample is a struct, so req is a copy, and only the entry is
                            // written to in this loop.
                            MetricsSample req = i.Sample;

                            // Reads the EntityType carried on the sample itself; it decides
                            // whether request counts also go into IncomingRequestCount and whether
                            // status codes are added.
                            bool isEndpointMetrics = req.EntityType == Glow.SDK.EntityTypes.Microservice_Endpoints;

                            // Any group that reaches this loop has at least one row, so every
                            // stored entry is flagged valid.
                            entryBase.Flags = BaseMetricEntry.MetricEntryFlags.IsValid;

                            calculator_Health.AddSample(req.Health);
                            // CPU, memory and DB-query values are collected only from Microservice
                            // rows or from rows that report memory, so samples without host data
                            // do not pull those percentiles toward zero. This test reads the row's
                            // EntityType, not the sample's.
                            if(i.EntityType == Glow.SDK.EntityTypes.Microservice || req.Memory_Used_MB != 0)
                            {
                                calculator_CPU_Usage.AddSample(req.CPU_Usage);
                                calculator_Memory_Usage.AddSample(req.Memory_Usage);
                                calculator_Memory_Used_MB.AddSample(req.Memory_Used_MB);
                                calculator_DBQueryDuration.AddSample(req.DBQueryDuration);
                            }
                            calculator_Disk_Free.AddSample(req.Disk_Free);
                            calculator_Disk_Usage.AddSample(req.Disk_Usage);

                            // RequestCount grows for every row, but IncomingRequestCount grows
                            // only for endpoint-type samples. A sample with 5 requests of type
                            // Microservice_Endpoints adds 5 to both; any other type adds 5 to
                            // RequestCount only.
                            commonEntry.RequestCount += req.RequestCount;

                            commonEntry.IncomingRequestCount += isEndpointMetrics ? req.RequestCount : 0;
                            if (metricEntry != null)
                            {
                                // Blocked requests are counted only from endpoint-type samples,
                                // and only on metric entries; endpoint entries have no such field.
                                metricEntry.BlockedRequestCount += isEndpointMetrics ? req.BlockedRequestCount : 0;
                            }

                            // Request duration is collected for every row, whatever the entity
                            // type.
                            calculator_RequestDuration.AddSample(req.RequestDuration);

                            // Status code counts are taken only from endpoint-type samples, so a
                            // sample that copies its totals onto other entity types is not counted
                            // twice.
                            if (isEndpointMetrics)
                            {
                                commonEntry.ResponseStatusCodes_000 += req.ResponseStatusCodes_000;
                                commonEntry.ResponseStatusCodes_2xx += req.ResponseStatusCodes_2xx;
                                commonEntry.ResponseStatusCodes_4xx += req.ResponseStatusCodes_4xx;
                                commonEntry.ResponseStatusCodes_5xx += req.ResponseStatusCodes_5xx;
                            }

                            if (metricEntry != null)
                            {
                                // Network bytes are summed only into metric entries; endpoint
                                // entry types do not store them.
                                metricEntry.NetworkTx += req.NetworkTx;
                                metricEntry.NetworkRx += req.NetworkRx;
                            }
                        }
                        if (metricEntry != null)
                        {
                            // Client counts are grouped by each sample's EntityId, the peak is
                            // taken per entity and the peaks are added up. If entity A reports 3
                            // and then 5 and entity B reports 2, the total is 5 + 2 = 7, not 10.
                            metricEntry.ConnectedClients = g.Select(x => x.Sample).GroupBy(x => x.EntityId).SumEx(e => e.Max(x => x.ConnectedClients), 0u, true);
                            metricEntry.ConnectedPushHubClients = g.Select(x => x.Sample).GroupBy(x => x.EntityId).SumEx(e => e.Max(x => x.ConnectedPushHubClients), 0u, true);
                        }

                        if (metricEntry != null)
                        {
                            // When GetPercentiles1 gives null, GetValueOrDefault yields the
                            // default struct, so every stored percentile of that metric is 0.
                            var health = calculator_Health.GetPercentiles1().GetValueOrDefault();
                            metricEntry.Health_P0 = health.P0;
                            metricEntry.Health_P50 = health.P50;
                            metricEntry.Health_P75 = health.P75;
                            metricEntry.Health_P95 = health.P95;
                            metricEntry.Health_P100 = health.P100;

                            var cpuUsage = calculator_CPU_Usage.GetPercentiles1().GetValueOrDefault();
                            metricEntry.CPU_Usage_P0 = cpuUsage.P0;
                            metricEntry.CPU_Usage_P50 = cpuUsage.P50;
                            metricEntry.CPU_Usage_P75 = cpuUsage.P75;
                            metricEntry.CPU_Usage_P95 = cpuUsage.P95;
                            metricEntry.CPU_Usage_P100 = cpuUsage.P100;

                            var memoryUsage = calculator_Memory_Usage.GetPercentiles1().GetValueOrDefault();
                            metricEntry.Memory_Usage_P0 = memoryUsage.P0;
                            metricEntry.Memory_Usage_P50 = memoryUsage.P50;
                            metricEntry.Memory_Usage_P75 = memoryUsage.P75;
                            metricEntry.Memory_Usage_P95 = memoryUsage.P95;
                            metricEntry.Memory_Usage_P100 = memoryUsage.P100;

                            var memoryUsedMB = calculator_Memory_Used_MB.GetPercentiles1().GetValueOrDefault();
                            metricEntry.Memory_Used_MB_P0 = memoryUsedMB.P0;
                            metricEntry.Memory_Used_MB_P50 = memoryUsedMB.P50;
                            metricEntry.Memory_Used_MB_P75 = memoryUsedMB.P75;
                            metricEntry.Memory_Used_MB_P95 = memoryUsedMB.P95;
                            metricEntry.Memory_Used_MB_P100 = memoryUsedMB.P100;

                            // Zero disk-free readings are left out, so rows without disk data do
                            // not drag P0 down to 0.
                            var diskFree = calculator_Disk_Free.GetPercentiles1(x => x > 0).GetValueOrDefault();
                            metricEntry.Disk_Free_P0 = diskFree.P0;
                            metricEntry.Disk_Free_P50 = diskFree.P50;
                            metricEntry.Disk_Free_P75 = diskFree.P75;
                            metricEntry.Disk_Free_P95 = diskFree.P95;
                            metricEntry.Disk_Free_P100 = diskFree.P100;

                            var diskUsage = calculator_Disk_Usage.GetPercentiles1().GetValueOrDefault();
                            metricEntry.Disk_Usage_P0 = diskUsage.P0;
                            metricEntry.Disk_Usage_P50 = diskUsage.P50;
                            metricEntry.Disk_Usage_P75 = diskUsage.P75;
                            metricEntry.Disk_Usage_P95 = diskUsage.P95;
                            metricEntry.Disk_Usage_P100 = diskUsage.P100;
                        }
                        else
                        {
                            // Endpoint entries never read these six calculators, so their values
                            // are cleared here to keep them out of the next group.
                            calculator_Health.Clear();
                            calculator_CPU_Usage.Clear();
                            calculator_Memory_Usage.Clear();
                            calculator_Memory_Used_MB.Clear();
                            calculator_Disk_Free.Clear();
                            calculator_Disk_Usage.Clear();
                        }

                        // Zero durations are filtered out for the same reason as zero disk-free
                        // readings. Both duration calculators are read for every entry type
                        // through the common interface.
                        var requestDuration = calculator_RequestDuration.GetPercentiles1(x => x != 0).GetValueOrDefault();
                        commonEntry.RequestDuration_P0 = requestDuration.P0;
                        commonEntry.RequestDuration_P50 = requestDuration.P50;
                        commonEntry.RequestDuration_P75 = requestDuration.P75;
                        commonEntry.RequestDuration_P95 = requestDuration.P95;
                        commonEntry.RequestDuration_P100 = requestDuration.P100;

                        var dbQueryDuration = calculator_DBQueryDuration.GetPercentiles1(x => x != 0).GetValueOrDefault();
                        commonEntry.DBQueryDuration_P0 = dbQueryDuration.P0;
                        commonEntry.DBQueryDuration_P50 = dbQueryDuration.P50;
                        commonEntry.DBQueryDuration_P75 = dbQueryDuration.P75;
                        commonEntry.DBQueryDuration_P95 = dbQueryDuration.P95;
                        commonEntry.DBQueryDuration_P100 = dbQueryDuration.P100;

                        // Entries are only tracked at this point; the single SaveChangesAsync
                        // below writes all of them together.
                        db.Add(entryBase);
                    }
                    // This save runs after every metadata insert has been saved, so each entry's
                    // MetadataId already exists. If it throws, the whole period is lost and the
                    // outer catch logs the error.
                    await db.SaveChangesAsync();
                }
                finally
                {
                    await db.DisposeAsync();
                }
            }
            finally
            {
                if (dataBuf != null)
                {
                    // Passing true clears the array as it goes back to the pool, so the pool does
                    // not keep the sample objects reachable.
                    ArrayPool<MetricsSampleReq>.Shared.Return(dataBuf, true);
                }
            }
        }
        catch (Exception ex)
        {
            // Catches every failure of the run so the periodic worker keeps being called for later
            // periods.
            DebugEx.TraceErrorException(ex);
        }
    }

    /// <summary>
    /// Compiled once and reused, so EF Core does not translate the LINQ again on each call. All
    /// five keys have to match, with a null parameter matching only a null column under EF Core's
    /// null comparison, so a Q key never matches a QE row.
    /// </summary>
    private static readonly Func<MetricsDatabase.dbMetricsSchemaContext, long?, string, string, string, string, Task<MetricsDatabase.MetricMetadata>> _efcompiled_GetMetadata =
            EF.CompileAsyncQuery(
                (MetricsDatabase.dbMetricsSchemaContext db, long? QuantumSpace, string EntityId, string ServiceName, string ModuleName, string EndpointName) =>
                    db.MetricMetadata.Where(x => x.QuantumSpaceId == QuantumSpace && x.EntityId == EntityId && x.ServiceName == ServiceName && x.ModuleName == ModuleName && x.EndpointName == EndpointName).FirstOrDefault());

    /// <summary>
    /// Maps a full key tuple to its metadata id; it is filled by getMetadataId and by GetMetadata.
    /// An id of 0 is cached too, so a key that once failed to resolve keeps being skipped for as
    /// long as this instance lives.
    /// </summary>
    private readonly DictionaryTS<(long? QuantumSpace, string EntityId, string ServiceName, string ModuleName, string EndpointName), long> cache_MetadataId = new();
    /// <summary>
    /// Reverse of cache_MetadataId, from id to key tuple. GetMetadata answers from it without a
    /// database call.
    /// </summary>
    private readonly DictionaryTS<long, (long? QuantumSpace, string EntityId, string ServiceName, string ModuleName, string EndpointName)> cache_MetadataId_reverseLookup = new();

    /// <summary>
    /// Returns the metadata row for an id, from the reverse cache when it can, otherwise through
    /// FindAsync. A caller that passes a context keeps ownership of it; when db is null, a context
    /// is opened here and disposed here.
    /// </summary>
    public async ValueTask<MetricsDatabase.MetricMetadata> GetMetadata(long metadataId, MetricsDatabase.dbMetricsSchemaContext db = null)
    {
        if (this.cache_MetadataId_reverseLookup.TryGetValue(metadataId, out var cacheRes))
        {
            // On a cache hit a new MetricMetadata is built from the cached key; it is not tracked
            // by any context, so changes to it are not saved.
            return new MetricsDatabase.MetricMetadata()
            {
                Id = metadataId,
                EntityId = cacheRes.EntityId,
                QuantumSpaceId = cacheRes.QuantumSpace,
                ServiceName = cacheRes.ServiceName,
                ModuleName = cacheRes.ModuleName,
                EndpointName = cacheRes.EndpointName
            };
        }
        bool disposeDB = false;
        if (db == null)
        {
            db = Registry.DB_Metrics.GetDB();
            disposeDB = true;
        }
        try
        {
            // FindAsync looks up the primary key and gives null when no such row exists. Null
            // results are not cached, so a later call queries again.
            var res = await db.MetricMetadata.FindAsync(metadataId);
            if (res != null)
            {
                var cacheKey = (res.QuantumSpaceId, res.EntityId, res.ServiceName, res.ModuleName, res.EndpointName);
                this.cache_MetadataId[cacheKey] = metadataId;
                this.cache_MetadataId_reverseLookup[metadataId] = cacheKey;
            }
            return res;
        }
        finally
        {
            if (db != null && disposeDB) await db.DisposeAsyncSafe();
        }
    }

    /// <summary>
    /// Resolves a key tuple to its metadata id, inserting the metadata row when none exists. The
    /// result, which is 0 when every attempt fails, is written to both caches. It takes the
    /// worker's shared context, so a failed insert must be detached before the context is used
    /// again.
    /// </summary>
    private async ValueTask<long> getMetadataId(MetricsDatabase.dbMetricsSchemaContext db, long? QuantumSpace, string EntityId, string ServiceName, string ModuleName, string EndpointName)
    {
        var key = (QuantumSpace, EntityId, ServiceName, ModuleName, EndpointName);
        // A cache hit, including a cached 0, skips the database entirely.
        if (this.cache_MetadataId.TryGetValue(key, out long cached)) return cached;

        var metadata = await _efcompiled_GetMetadata(db, QuantumSpace, EntityId, ServiceName, ModuleName, EndpointName);

        if (metadata == null)
        {
            // Up to ten insert attempts. After a failed insert, for example when the same key was
            // saved by another writer in the meantime, the key is queried again after 250 ms and
            // the loop stops as soon as the row is found.
            int retry = 0;
            while (retry < MetricsManager.SlotMinutes)
            {
                MetricsDatabase.MetricMetadata newMeta = null;
                try
                {
                    newMeta = new MetricsDatabase.MetricMetadata()
                    {
                        QuantumSpaceId = QuantumSpace,
                        EntityId = EntityId,

                        ServiceName = ServiceName,
                        ModuleName = ModuleName,
                        EndpointName = EndpointName
                    };
                    // SaveChangesAsync here writes only this new metadata row, because the worker
                    // adds its entries to the context after all the lookups.
                    db.MetricMetadata.Add(newMeta);
                    await db.SaveChangesAsync();
                    metadata = newMeta;
                    break;
                }
                catch
                {
                    // Detaching stops the failed row from being sent again by the next
                    // SaveChangesAsync on this shared context, including the worker's final save
                    // of its entries.
                    if (newMeta != null) db.Entry(newMeta).State = EntityState.Detached;
                    await Task.Delay(250);
                    metadata = await _efcompiled_GetMetadata(db, QuantumSpace, EntityId, ServiceName, ModuleName, EndpointName);
                    if (metadata != null) break;
                }
                retry += 1;
            }
        }
        // The Id is set by the save that inserted the row, or comes from the row that was queried.
        long res = metadata?.Id ?? 0;
        this.cache_MetadataId[key] = res;
        this.cache_MetadataId_reverseLookup[res] = key;
        return res;
    }

    /// <summary>
    /// Returns the stored points for one key between start and end. When the range holds more slots
    /// than sampleCount asks for, up to sampleCount × resolution rows are fetched and merged into
    /// buckets of resolution slots each. A key with no metadata row, or an empty range, gives an
    /// empty list.
    /// </summary>
    public async Task<List<ComputedMetricsSample>> GetEntitySamples(long? QuantumSpaceId, string EntityId, string ServiceName, string ModuleName, string EndpointName, DateTime start, DateTime end, int sampleCount, CancellationToken cancellationToken)
    {
        // Any key that includes a module reads from an endpoint table, so resource, network and
        // client fields are not merged for it further down.
        bool isEndpointMetrics = ModuleName != null;

        var db = Registry.DB_Metrics.GetDB();
        try
        {
            // The names are lowercased to match what the Add methods store; EntityId is passed
            // through unchanged.
            var metadataId = await _efcompiled_GetMetadata(db, QuantumSpaceId, EntityId, ServiceName?.ToLowerInvariant(), ModuleName?.ToLowerInvariant(), EndpointName?.ToLowerInvariant());
            if (metadataId == null) return new();

            long start_timestamp = (long)(start - TimespanEx.TimestampSerializationEpoch).TotalMinutes;
            long end_timestamp = (long)(end - TimespanEx.TimestampSerializationEpoch).TotalMinutes;
            // A reversed range is swapped so it still works, and a range of zero minutes returns
            // empty.
            if (start_timestamp > end_timestamp) MathTools.Swap(ref start_timestamp, ref end_timestamp);
            else if (start_timestamp == end_timestamp) return new();

            // Slots in range divided by the points asked for, kept between 1 and 800. For seven
            // days, 10,080 minutes / 10 + 1 = 1009 slots, and 1009 / 100 points = 10 by integer
            // division. For one hour, 7 / 100 = 0, which is raised to 1, so nothing gets merged.
            var resolution = Extensions.Clamp(Extensions.ClampFloor(((end_timestamp - start_timestamp) / MetricsManager.SlotMinutes) + 1, 1) / sampleCount, 1, MetricsManager.MaxResolution);

            // With the seven-day example, 100 points × 10 slots gives a fetch limit of 1000 rows.
            var limit = (int)(sampleCount * resolution);

            // Reads metric-table entries of type T as ComputedMetricsSample. The projection is
            // built as an expression tree against the shared MetricEntry properties, so one
            // generic method serves all five metric tables and EF Core can turn it into a SQL
            // column list. The query is marked Cacheable for the second-level cache interceptor.
            static Task<List<ComputedMetricsSample>> QueryMetricSamples<T>(DbSet<T> dbSet, long start_timestamp, long end_timestamp, long metadataId, int sampleCount, CancellationToken cancellationToken) where T : MetricEntry
            {
                // Sorting by Timestamp before the Take keeps the earliest rows when the limit cuts
                // the range short, and it keeps the later bucket grouping in time order.
                var entries = dbSet
                    .AsNoTracking()
                    .Where(x => x.Timestamp >= start_timestamp && x.Timestamp <= end_timestamp && x.MetadataId == metadataId)
                    .OrderBy(x => x.Timestamp);
                var EntityParameter = Expression.Parameter(typeof(T), "x");
                // Each entry is mapped field by field. IsValid comes from Flags.HasFlag(IsValid),
                // and Timestamp is the epoch plus the stored minutes, so 1,000,000 turns back into
                // the DateTime it was taken from. Each group of five percentile columns becomes
                // one MetricsPercentiles1 value.
                var selector = Expression.Lambda<Func<T, ComputedMetricsSample>>(
                     Expression.MemberInit(
                      Expression.New(typeof(ComputedMetricsSample)),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.IsValid)).GetSetMethod(), Expression.Call(Expression.Property(EntityParameter, typeof(BaseMetricEntry).GetMethod($"get_{nameof(BaseMetricEntry.Flags)}")), typeof(Enum).GetMethod(nameof(Enum.HasFlag)), Expression.Convert(Expression.Constant(BaseMetricEntry.MetricEntryFlags.IsValid), typeof(Enum)))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.Timestamp)).GetSetMethod(), Expression.Add(Expression.Field(null, typeof(TimespanEx).GetField("TimestampSerializationEpoch", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)), Expression.Call(null, typeof(TimeSpan).GetMethod("FromMinutes", new[] { typeof(long) }), Expression.Property(EntityParameter, typeof(BaseMetricEntry).GetMethod($"get_{nameof(BaseMetricEntry.Timestamp)}"))))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.Health)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<float>).GetConstructor([typeof(float), typeof(float), typeof(float), typeof(float), typeof(float)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Health_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Health_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Health_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Health_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Health_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.CPU_Usage)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<float>).GetConstructor([typeof(float), typeof(float), typeof(float), typeof(float), typeof(float)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.CPU_Usage_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.CPU_Usage_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.CPU_Usage_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.CPU_Usage_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.CPU_Usage_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.Memory_Usage)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<float>).GetConstructor([typeof(float), typeof(float), typeof(float), typeof(float), typeof(float)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Usage_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Usage_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Usage_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Usage_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Usage_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.Memory_Used_MB)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<uint>).GetConstructor([typeof(uint), typeof(uint), typeof(uint), typeof(uint), typeof(uint)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Used_MB_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Used_MB_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Used_MB_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Used_MB_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Memory_Used_MB_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.Disk_Free)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<float>).GetConstructor([typeof(float), typeof(float), typeof(float), typeof(float), typeof(float)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Free_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Free_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Free_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Free_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Free_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.Disk_Usage)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<float>).GetConstructor([typeof(float), typeof(float), typeof(float), typeof(float), typeof(float)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Usage_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Usage_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Usage_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Usage_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.Disk_Usage_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.RequestCount)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry_QESM.RequestCount)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.IncomingRequestCount)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry_QESMEp.IncomingRequestCount)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.BlockedRequestCount)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.BlockedRequestCount)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.RequestDuration)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<uint>).GetConstructor([typeof(uint), typeof(uint), typeof(uint), typeof(uint), typeof(uint)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.RequestDuration_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.RequestDuration_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.RequestDuration_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.RequestDuration_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.RequestDuration_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_000)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.ResponseStatusCodes_000)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_2xx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.ResponseStatusCodes_2xx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_4xx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.ResponseStatusCodes_4xx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_5xx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.ResponseStatusCodes_5xx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.DBQueryDuration)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<uint>).GetConstructor([typeof(uint), typeof(uint), typeof(uint), typeof(uint), typeof(uint)]), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.DBQueryDuration_P0)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.DBQueryDuration_P50)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.DBQueryDuration_P75)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.DBQueryDuration_P95)}")), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.DBQueryDuration_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.NetworkTx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.NetworkTx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.NetworkRx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.NetworkRx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ConnectedClients)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.ConnectedClients)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ConnectedPushHubClients)).GetSetMethod(), Expression.Property(EntityParameter, typeof(MetricEntry).GetMethod($"get_{nameof(MetricEntry.ConnectedPushHubClients)}")))
                     ),
                     EntityParameter
                    );
                // The sampleCount given here is the caller's fetch limit, clamped to 1 through
                // 10,000; a limit of 50,000, for example, returns at most 10,000 rows.
                return entries.Select(selector).Take(sampleCount.Clamp(1, 10000)).Cacheable().ToListAsync(cancellationToken);
            }

            // Reads endpoint-table entries. Only the request, duration, status code and DB-query
            // fields exist on them, so the resource, network and client fields of each result stay
            // at their defaults.
            static Task<List<ComputedMetricsSample>> QueryEndpointMetricSamples<T>(DbSet<T> dbSet, long start_timestamp, long end_timestamp, long metadataId, int sampleCount, CancellationToken cancellationToken) where T : EndpointMetricEntry
            {
                var entries = dbSet
                    .AsNoTracking()
                    .Where(x => x.Timestamp >= start_timestamp && x.Timestamp <= end_timestamp && x.MetadataId == metadataId)
                    .OrderBy(x => x.Timestamp);
                var EntityParameter = Expression.Parameter(typeof(T), "x");
                var selector = Expression.Lambda<Func<T, ComputedMetricsSample>>(
                    Expression.MemberInit(
                      Expression.New(typeof(ComputedMetricsSample)),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.IsValid)).GetSetMethod(), Expression.Call(Expression.Property(EntityParameter, typeof(BaseMetricEntry).GetMethod($"get_{nameof(BaseMetricEntry.Flags)}")), typeof(Enum).GetMethod(nameof(Enum.HasFlag)), Expression.Convert(Expression.Constant(BaseMetricEntry.MetricEntryFlags.IsValid), typeof(Enum)))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.Timestamp)).GetSetMethod(), Expression.Add(Expression.Field(null, typeof(TimespanEx).GetField("TimestampSerializationEpoch", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)), Expression.Call(null, typeof(TimeSpan).GetMethod("FromMinutes", new[] { typeof(long) }), Expression.Property(EntityParameter, typeof(BaseMetricEntry).GetMethod($"get_{nameof(BaseMetricEntry.Timestamp)}"))))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.RequestCount)).GetSetMethod(), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.RequestCount)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.IncomingRequestCount)).GetSetMethod(), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.IncomingRequestCount)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.RequestDuration)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<uint>).GetConstructor([typeof(uint), typeof(uint), typeof(uint), typeof(uint), typeof(uint)]), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.RequestDuration_P0)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.RequestDuration_P50)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.RequestDuration_P75)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.RequestDuration_P95)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.RequestDuration_P100)}")))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_000)).GetSetMethod(), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.ResponseStatusCodes_000)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_2xx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.ResponseStatusCodes_2xx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_4xx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.ResponseStatusCodes_4xx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.ResponseStatusCodes_5xx)).GetSetMethod(), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.ResponseStatusCodes_5xx)}"))),
                      Expression.Bind(typeof(ComputedMetricsSample).GetProperty(nameof(ComputedMetricsSample.DBQueryDuration)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<uint>).GetConstructor([typeof(uint), typeof(uint), typeof(uint), typeof(uint), typeof(uint)]), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.DBQueryDuration_P0)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.DBQueryDuration_P50)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.DBQueryDuration_P75)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.DBQueryDuration_P95)}")), Expression.Property(EntityParameter, typeof(EndpointMetricEntry).GetMethod($"get_{nameof(EndpointMetricEntry.DBQueryDuration_P100)}"))))
                     ),
                     EntityParameter
                    );
                // Uses the same limit clamp and cache marking as QueryMetricSamples.
                return entries.Select(selector).Take(sampleCount.Clamp(1, 10000)).Cacheable().ToListAsync(cancellationToken);
            }

            // The order of these branches matters: the four endpoint patterns are checked first,
            // and the later branches test only the quantum space, entity and service keys. The
            // same patterns decide which table the worker writes to.
            List<ComputedMetricsSample> samples;
            if (QuantumSpaceId != null && EntityId != null && ServiceName != null && ModuleName != null && EndpointName != null)
            {
                samples = await QueryEndpointMetricSamples(db.Entries_QESMEp, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId != null && EntityId == null && ServiceName != null && ModuleName != null && EndpointName != null)
            {
                samples = await QueryEndpointMetricSamples(db.Entries_QSMEp, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId != null && EntityId != null && ServiceName != null && ModuleName != null && EndpointName == null)
            {
                samples = await QueryEndpointMetricSamples(db.Entries_QESM, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId != null && EntityId == null && ServiceName != null && ModuleName != null && EndpointName == null)
            {
                samples = await QueryEndpointMetricSamples(db.Entries_QSM, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId != null && EntityId != null && ServiceName != null)
            {
                samples = await QueryMetricSamples(db.Entries_QES, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId != null && EntityId == null && ServiceName == null)
            {
                samples = await QueryMetricSamples(db.Entries_Q, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId != null && EntityId == null && ServiceName != null)
            {
                samples = await QueryMetricSamples(db.Entries_QS, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId != null && EntityId != null && ServiceName == null)
            {
                samples = await QueryMetricSamples(db.Entries_QE, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else if (QuantumSpaceId == null && EntityId != null && ServiceName == null)
            {
                samples = await QueryMetricSamples(db.Entries_E, start_timestamp, end_timestamp, metadataId.Id, limit, cancellationToken);
            }
            else throw new Exception("No q/e/s/m/ep permutation found");

            // Merges stored slots into wider buckets only when each returned point has to cover
            // more than one slot.
            if (resolution > 1)
            {
                // Bucket index is minutes since the epoch divided by 10 × resolution. With
                // resolution 10, the minutes 1,000,000 and 1,000,090 give 10,000 and 10,000.9, and
                // both truncate to bucket 10,000. GroupBy keeps the order in which keys first
                // appear, so the buckets stay in time order.
                var grouped = samples.GroupBy(e => (long)((e.Timestamp - TimespanEx.TimestampSerializationEpoch).TotalMinutes / (MetricsManager.SlotMinutes * resolution)));
                var merged = new List<ComputedMetricsSample>(sampleCount + 32);
                foreach (var p in grouped)
                {
                    // The merged timestamp is the average of its members; 1,000,000 and 1,000,090
                    // give 1,000,045. Percentile sets are merged only from positive entries.
                    // Counters are summed, while client counts take the bucket's peak instead of a
                    // sum.
                    merged.Add(new ComputedMetricsSample()
                    {
                        IsValid = p.Any(i => i.IsValid),
                        Timestamp = TimespanEx.TimestampSerializationEpoch + TimeSpan.FromMinutes(p.Average(s => (s.Timestamp - TimespanEx.TimestampSerializationEpoch).TotalMinutes)),

                        Health = !isEndpointMetrics ? MetricsPercentilesExtensions.Merge(p.Select(g => g.Health).Where(s => MetricsPercentilesExtensions.IsPositive(s)), true) : default,
                        CPU_Usage = !isEndpointMetrics ? MetricsPercentilesExtensions.Merge(p.Select(g => g.CPU_Usage).Where(s => MetricsPercentilesExtensions.IsPositive(s)), true) : default,
                        Memory_Usage = !isEndpointMetrics ? MetricsPercentilesExtensions.Merge(p.Select(g => g.Memory_Usage).Where(s => MetricsPercentilesExtensions.IsPositive(s)), true) : default,
                        Memory_Used_MB = !isEndpointMetrics ? MetricsPercentilesExtensions.Merge(p.Select(g => g.Memory_Used_MB).Where(s => MetricsPercentilesExtensions.IsPositive(s)), true) : default,
                        Disk_Free = !isEndpointMetrics ? MetricsPercentilesExtensions.Merge(p.Select(g => g.Disk_Free).Where(s => MetricsPercentilesExtensions.IsPositive(s)), true) : default,
                        Disk_Usage = !isEndpointMetrics ? MetricsPercentilesExtensions.Merge(p.Select(g => g.Disk_Usage).Where(s => MetricsPercentilesExtensions.IsPositive(s)), true) : default,

                        RequestCount = p.SumEx(g => g.RequestCount, true),
                        IncomingRequestCount = p.SumEx(g => g.IncomingRequestCount, true),
                        BlockedRequestCount = p.SumEx(g => g.BlockedRequestCount, true),
                        RequestDuration = MetricsPercentilesExtensions.Merge(p.Select(g => g.RequestDuration).Where(s => MetricsPercentilesExtensions.IsPositive(s)), false),
                        ResponseStatusCodes_000 = p.SumEx(g => g.ResponseStatusCodes_000, true),
                        ResponseStatusCodes_2xx = p.SumEx(g => g.ResponseStatusCodes_2xx, true),
                        ResponseStatusCodes_4xx = p.SumEx(g => g.ResponseStatusCodes_4xx, true),
                        ResponseStatusCodes_5xx = p.SumEx(g => g.ResponseStatusCodes_5xx, true),
                        DBQueryDuration = MetricsPercentilesExtensions.Merge(p.Select(g => g.DBQueryDuration).Where(s => MetricsPercentilesExtensions.IsPositive(s)), false),

                        NetworkTx = isEndpointMetrics ? 0ul : p.SumEx(g => g.NetworkTx, true),
                        NetworkRx = isEndpointMetrics ? 0ul : p.SumEx(g => g.NetworkRx, true),

                        ConnectedClients = isEndpointMetrics ? 0ul : p.Max(g => g.ConnectedClients),
                        ConnectedPushHubClients = isEndpointMetrics ? 0ul : p.Max(g => g.ConnectedPushHubClients),
                    });
                }
                samples = merged;
            }
            // The result holds either the raw rows or the merged buckets, at most a little over
            // sampleCount of them.
            return samples;
        }
        finally
        {
            await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Aggregates a quantum space's QESMEp entries per metadata id over the time range, giving one
    /// row for each entity and endpoint combination. It finds the space through its Q metadata id,
    /// the same id the worker stored as MetadataGroupId_Q.
    /// </summary>
    public async Task<List<ComputedStatisticsSample>> ComputeStatistics(long? QuantumSpaceId, DateTime start, DateTime end, SPChannelMessages.qSpace.Analytics.GetStatistics.Request.StatisticsMetrics metric, bool isDescending)
    {
        var db = Registry.DB_Metrics.GetDB();
        try
        {
            // Uses the query that returns only the id, which does not go through or fill the
            // metadata caches.
            var metadataId = await _efcompiled_GetMetadataId(db, QuantumSpaceId, null, null, null, null);
            if (!metadataId.HasValue) return new();
            var metadataGroupId = metadataId.Value;

            // Same minute conversion and swap rules as GetEntitySamples, including an empty result
            // for a zero-length range.
            long start_timestamp = (long)(start - TimespanEx.TimestampSerializationEpoch).TotalMinutes;
            long end_timestamp = (long)(end - TimespanEx.TimestampSerializationEpoch).TotalMinutes;
            if (start_timestamp > end_timestamp) MathTools.Swap(ref start_timestamp, ref end_timestamp);
            else if (start_timestamp == end_timestamp) return new();

            // Filters T by time, lets the caller add a metadata filter through metadataIdSelector,
            // then groups by MetadataId and projects every group into a ComputedStatisticsSample.
            static async Task<List<ComputedStatisticsSample>> QueryAggregatedStatistics<T>(DbSet<T> dbSet, long start_timestamp, long end_timestamp, Func<IQueryable<T>, IQueryable<T>> metadataIdSelector, SPChannelMessages.qSpace.Analytics.GetStatistics.Request.StatisticsMetrics metric, bool isDescending) where T : EndpointMetricEntry
            {
                IQueryable<T> entries = dbSet
                    .AsNoTracking()
                    .Where(x => x.Timestamp >= start_timestamp && x.Timestamp <= end_timestamp);

                // The selector is applied to the query before it is grouped, so its filter becomes
                // part of the WHERE clause rather than a filter on the groups.
                entries = metadataIdSelector(entries);

                IQueryable<IGrouping<long, T>> entriesGrouped = entries.GroupBy(x => x.MetadataId).Cacheable();

                // The Enumerable overloads are found by reflection so the grouped projection can
                // be built for any T. Count fields are summed as float and converted to ulong.
                var EntityParameter = Expression.Parameter(typeof(IGrouping<long, T>), "g");
                // For both duration sets, P0 is the group's minimum, P50, P75 and P95 are averages
                // converted to uint, and P100 is the maximum. For two rows with P0 values 3 and 5
                // and P50 values 100 and 200, the result has P0 3 and P50 150.
                var selector = Expression.Lambda<Func<IGrouping<long, T>, ComputedStatisticsSample>>(
                     Expression.MemberInit(
                      Expression.New(typeof(ComputedStatisticsSample)),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.MetadataId)).GetSetMethod(), Expression.Property(EntityParameter, typeof(IGrouping<long, T>).GetMethod($"get_{nameof(IGrouping<long, T>.Key)}"))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.RequestCount)).GetSetMethod(), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Sum) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(float) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(float))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, float>>)(x => x.RequestCount)), typeof(ulong))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.IncomingRequestCount)).GetSetMethod(), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Sum) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(float) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(float))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, float>>)(x => x.IncomingRequestCount)), typeof(ulong))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.RequestDuration)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<uint>).GetConstructor([typeof(uint), typeof(uint), typeof(uint), typeof(uint), typeof(uint)]), Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Min) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2 && m.ReturnType == m.GetGenericArguments()[1] && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], m.GetGenericArguments()[1])])).MakeGenericMethod(typeof(T), typeof(uint)), EntityParameter, (Expression<Func<T, uint>>)(x => x.RequestDuration_P0)), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Average) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(double) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(long))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, long>>)(x => x.RequestDuration_P50)), typeof(uint)), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Average) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(double) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(long))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, long>>)(x => x.RequestDuration_P75)), typeof(uint)), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Average) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(double) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(long))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, long>>)(x => x.RequestDuration_P95)), typeof(uint)), Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Max) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2 && m.ReturnType == m.GetGenericArguments()[1] && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], m.GetGenericArguments()[1])])).MakeGenericMethod(typeof(T), typeof(uint)), EntityParameter, (Expression<Func<T, uint>>)(x => x.RequestDuration_P100)))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.ResponseStatusCodes_000)).GetSetMethod(), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Sum) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(float) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(float))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, float>>)(x => x.ResponseStatusCodes_000)), typeof(ulong))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.ResponseStatusCodes_2xx)).GetSetMethod(), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Sum) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(float) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(float))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, float>>)(x => x.ResponseStatusCodes_2xx)), typeof(ulong))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.ResponseStatusCodes_4xx)).GetSetMethod(), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Sum) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(float) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(float))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, float>>)(x => x.ResponseStatusCodes_4xx)), typeof(ulong))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.ResponseStatusCodes_5xx)).GetSetMethod(), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Sum) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(float) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(float))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, float>>)(x => x.ResponseStatusCodes_5xx)), typeof(ulong))),
                      Expression.Bind(typeof(ComputedStatisticsSample).GetProperty(nameof(ComputedStatisticsSample.DBQueryDuration)).GetSetMethod(), Expression.New(typeof(MetricsPercentiles1<uint>).GetConstructor([typeof(uint), typeof(uint), typeof(uint), typeof(uint), typeof(uint)]), Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Min) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2 && m.ReturnType == m.GetGenericArguments()[1] && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], m.GetGenericArguments()[1])])).MakeGenericMethod(typeof(T), typeof(uint)), EntityParameter, (Expression<Func<T, uint>>)(x => x.DBQueryDuration_P0)), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Average) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(double) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(long))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, long>>)(x => x.DBQueryDuration_P50)), typeof(uint)), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Average) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(double) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(long))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, long>>)(x => x.DBQueryDuration_P75)), typeof(uint)), Expression.Convert(Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Average) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.ReturnType == typeof(double) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], typeof(long))])).MakeGenericMethod(typeof(T)), EntityParameter, (Expression<Func<T, long>>)(x => x.DBQueryDuration_P95)), typeof(uint)), Expression.Call(null, typeof(Enumerable).GetMethods().Single(m => m.Name == nameof(Enumerable.Max) && m.IsGenericMethodDefinition && m.IsStatic == true && m.GetGenericArguments().Length == 2 && m.GetParameters().Length == 2 && m.ReturnType == m.GetGenericArguments()[1] && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(IEnumerable<>).MakeGenericType(m.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m.GetGenericArguments()[0], m.GetGenericArguments()[1])])).MakeGenericMethod(typeof(T), typeof(uint)), EntityParameter, (Expression<Func<T, uint>>)(x => x.DBQueryDuration_P100))))
                     ),
                     EntityParameter
                    );

                var results = entriesGrouped.Select(selector);

                // Runs the grouped and projected query and returns a list with one entry per
                // metadata id found in the range.
                return await results.ToListAsync();
            }

            // Only fully qualified endpoint entries carry MetadataGroupId_Q, so filtering on it
            // keeps the rows of this quantum space and leaves out every other table.
            return await QueryAggregatedStatistics(db.Entries_QESMEp, start_timestamp, end_timestamp, q => q.Where(x => x.MetadataGroupId_Q == metadataGroupId), metric, isDescending);
        }
        finally
        {
            await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Same five-key match as _efcompiled_GetMetadata, but it selects only the id and gives null
    /// when no row exists.
    /// </summary>
    private static readonly Func<MetricsDatabase.dbMetricsSchemaContext, long?, string, string, string, string, Task<long?>> _efcompiled_GetMetadataId =
            EF.CompileAsyncQuery(
                (MetricsDatabase.dbMetricsSchemaContext db, long? QuantumSpace, string EntityId, string ServiceName, string ModuleName, string EndpointName) =>
                    db.MetricMetadata.Where(x => x.QuantumSpaceId == QuantumSpace && x.EntityId == EntityId && x.ServiceName == ServiceName && x.ModuleName == ModuleName && x.EndpointName == EndpointName).Select(x => (long?)x.Id).FirstOrDefault());

    /// <summary>
    /// All state is set up by field initializers, so nothing runs at construction.
    /// </summary>
    public MetricsManager()
    {

    }

    /// <summary>
    /// One pending row: a sample together with the key it is stored under. It is a class, so the
    /// worker's writes to MetadataId through the buffer change the same object that the grouping
    /// later reads.
    /// </summary>
    private sealed class MetricsSampleReq
    {
        public MetricsSample Sample { get; set; }

        /// <summary>
        /// Every key left null means that dimension is summed over, and the set of non-null keys
        /// decides the entry table.
        /// </summary>
        internal long? QuantumSpace { get; set; }
        internal string EntityId { get; set; }
        /// <summary>
        /// Set by the Add methods. The worker reads it only to decide whether resource values such
        /// as CPU and memory are collected.
        /// </summary>
        internal EntityTypes EntityType { get; set; }
        internal string ServiceName { get; set; }
        internal string ModuleName { get; set; }
        internal string EndpointName { get; set; }

        /// <summary>
        /// Stays 0 until the worker resolves it, and a group whose id is still 0 is dropped.
        /// </summary>
        internal long MetadataId { get; set; }
        /// <summary>
        /// Set only on rows flagged as fully qualified; it holds the quantum space's Q metadata id.
        /// </summary>
        internal long MetadataGroupId_Q { get; set; }
        /// <summary>
        /// Set only by the first copy in AddEndpointSample, and it makes the worker fetch
        /// MetadataGroupId_Q for that row.
        /// </summary>
        internal bool IsFullyQualifiedEndpointSample { get; set; }

        /// <summary>
        /// Every key starts as null or default, so an Add method sets only the dimensions it wants
        /// in the key.
        /// </summary>
        public MetricsSampleReq(MetricsSample Sample)
        {
            this.Sample = Sample;
            this.QuantumSpace = default;
            EndpointName = ModuleName = ServiceName = EntityId = default;
            EntityType = default;

            this.MetadataId = 0;
        }
    }

    /// <summary>
    /// Raw values from one report. Counters are uint here and widened to ulong once they are summed
    /// or merged.
    /// </summary>
    public struct MetricsSample
    {
        public float Health { get; set; }
        public float CPU_Usage { get; set; }
        public float Memory_Usage { get; set; }
        public uint Memory_Used_MB { get; set; }
        public float Disk_Free { get; set; }
        public float Disk_Usage { get; set; }

        public uint RequestCount { get; set; }
        public uint BlockedRequestCount { get; set; }
        /// <summary>
        /// Already a percentile set, which the worker feeds into calculator_RequestDuration for
        /// each row.
        /// </summary>
        public MetricsPercentiles1<uint> RequestDuration { get; set; }
        public uint ResponseStatusCodes_000 { get; set; }
        public uint ResponseStatusCodes_2xx { get; set; }
        public uint ResponseStatusCodes_4xx { get; set; }
        public uint ResponseStatusCodes_5xx { get; set; }
        public MetricsPercentiles1<uint> DBQueryDuration { get; set; }

        public uint NetworkTx { get; set; }
        public uint NetworkRx { get; set; }

        /// <summary>
        /// A point-in-time count; the worker takes the peak per EntityId instead of summing over
        /// the period.
        /// </summary>
        public uint ConnectedClients { get; set; }
        public uint ConnectedPushHubClients { get; set; }

        /// <summary>
        /// Used by the worker to find the per-entity peak of client counts; it is separate from the
        /// key's EntityId.
        /// </summary>
        internal string EntityId { get; set; }
        /// <summary>
        /// Decides whether request counts also go into IncomingRequestCount and whether status
        /// codes are added.
        /// </summary>
        internal EntityTypes EntityType { get; set; }
    }

    /// <summary>
    /// One stored slot, or a merged bucket of slots, as returned by GetEntitySamples. For endpoint
    /// tables the resource, network and client fields stay at their defaults.
    /// </summary>
    public struct ComputedMetricsSample
    {
        /// <summary>
        /// Comes from the stored flag; a merged bucket is valid when any of its members is.
        /// </summary>
        public bool IsValid { get; set; }
        public long MetadataId { get; set; }
        /// <summary>
        /// UTC time rebuilt from the stored minute count, or the average time of a merged bucket.
        /// </summary>
        public DateTime Timestamp { get; set; }
        public MetricsPercentiles1<float> Health { get; set; }
        public MetricsPercentiles1<float> CPU_Usage { get; set; }
        public MetricsPercentiles1<float> Memory_Usage { get; set; }
        public MetricsPercentiles1<uint> Memory_Used_MB { get; set; }
        public MetricsPercentiles1<float> Disk_Free { get; set; }
        public MetricsPercentiles1<float> Disk_Usage { get; set; }

        public ulong RequestCount { get; set; }
        public ulong BlockedRequestCount { get; set; }
        public ulong IncomingRequestCount { get; set; }
        public MetricsPercentiles1<uint> RequestDuration { get; set; }
        public ulong ResponseStatusCodes_000 { get; set; }
        public ulong ResponseStatusCodes_2xx { get; set; }
        public ulong ResponseStatusCodes_4xx { get; set; }
        public ulong ResponseStatusCodes_5xx { get; set; }
        public MetricsPercentiles1<uint> DBQueryDuration { get; set; }

        public ulong NetworkTx { get; set; }
        public ulong NetworkRx { get; set; }

        public ulong ConnectedClients { get; set; }
        public ulong ConnectedPushHubClients { get; set; }
    }

    /// <summary>
    /// One row of ComputeStatistics output, summed over the time range for one metadata id, which
    /// is one entity and endpoint of the quantum space.
    /// </summary>
    public struct ComputedStatisticsSample
    {
        public long MetadataId { get; set; }

        public ulong RequestCount { get; set; }
        public ulong BlockedRequestCount { get; set; }
        public ulong IncomingRequestCount { get; set; }
        public MetricsPercentiles1<uint> RequestDuration { get; set; }
        public ulong ResponseStatusCodes_000 { get; set; }
        public ulong ResponseStatusCodes_2xx { get; set; }
        public ulong ResponseStatusCodes_4xx { get; set; }
        public ulong ResponseStatusCodes_5xx { get; set; }
        public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
    }
}

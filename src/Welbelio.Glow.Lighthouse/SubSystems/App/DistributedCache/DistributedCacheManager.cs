/*
 * Stores per-cache key/value entries for quantum spaces in slot-scoped database tables, keeps a
 * MemoryCache in front of them for each (quantum space, lowercased service name, cache name), and
 * tells other app-service nodes about changes by broadcasting invalidation events on the system
 * message bus. Public calls resolve the quantum space and its slot id and find or create the cache
 * row. They then take one of 4096 async locks picked from the key's hash, so local-cache and
 * database work on the same key does not interleave. Touches, increments and queued invalidations
 * go into batching request queues, whose workers group the items by slot or by cache and issue
 * bulk updates or one broadcast per group. Two periodic workers, started by Start, delete expired
 * rows every five minutes and roll the per-cache read/write counters into a metrics log every
 * twenty seconds.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using InvalidationEvent = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.InvalidationEvent;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System.Collections.Concurrent;

namespace Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache;

/// <summary>
/// Distributed cache manager
/// </summary>
/// <remarks>
/// Implements a distributed cache for Glow app services.
/// </remarks>
internal sealed partial class DistributedCacheManager
{
    /// <summary>
    /// A power of two, so that hash &amp; LockerIndexMask always lands in 0..4095, even for
    /// negative hash codes; for example 0x12345 &amp; 0xFFF gives 0x345.
    /// </summary>
    private const int LockerCount = 4096;
    private const int LockerIndexMask = LockerCount - 1;

    /// <summary>
    /// Fallback lifetime for the in-memory copies made by AddOrUpdate and Read when the entry
    /// carries no absolute expiration of its own.
    /// </summary>
    private static readonly TimeSpan DefaultAbsoluteExpiration = TimeSpan.FromMinutes(30);
    /// <summary>
    /// Sliding window used only for copies that Read loads from the database. The entry's own
    /// deadlines are still checked on each hit through IsTimeoutValid.
    /// </summary>
    private static readonly TimeSpan DefaultSlidingExpiration = TimeSpan.FromMinutes(1);

    /// <summary>
    /// Striped locks. The index comes from the key alone, so equal keys in different caches share a
    /// lock, and so do unrelated keys whose hashes collide under the mask.
    /// </summary>
    private readonly AsyncLocker[] Lockers = new AsyncLocker[LockerCount];
    /// <summary>
    /// One MemoryCache per local cache key. Creation, Clear and Delete synchronise on this
    /// dictionary instance with lock.
    /// </summary>
    private readonly ConcurrentDictionary<LocalCacheKey, MemoryCache> LocalCaches = [];
    /// <summary>
    /// Per-cache counters. They are created together with the local cache, so a cache that has
    /// never been opened on this node has no metrics here.
    /// </summary>
    private readonly ConcurrentDictionary<LocalCacheKey, CacheMetadata> Metadata = [];

    /// <summary>
    /// Value key for the in-process dictionaries. Callers pass the service name already lowercased,
    /// and a null service name stands for quantum-space scope. Cache names compare by ordinal
    /// string equality, so they stay case-sensitive.
    /// </summary>
    private readonly struct LocalCacheKey(long quantumSpaceId, string serviceName, string cacheName) : IEquatable<LocalCacheKey>
    {
        public readonly long QuantumSpaceId = quantumSpaceId;
        public readonly string ServiceName = serviceName;
        public readonly string CacheName = cacheName;

        public override bool Equals(object? obj) => obj is LocalCacheKey other && Equals(in other);
        public bool Equals(LocalCacheKey other) => Equals(in other);
        public bool Equals(in LocalCacheKey other)
            => QuantumSpaceId == other.QuantumSpaceId
            && ServiceName == other.ServiceName
            && CacheName == other.CacheName;

        /// <summary>
        /// Combines the same three fields that Equals compares. HashCode.Combine is seeded per
        /// process, so this hash is only good for in-memory lookups on one node.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(QuantumSpaceId, ServiceName, CacheName);
    }

    /// <summary>
    /// One pending invalidation for the batching queue. ServiceName holds the caller's value as
    /// passed, and null later selects QuantumSpace scope.
    /// </summary>
    private readonly struct InvalidateReq
    {
        public long QSpaceId { get; init; }
        public string ServiceName { get; init; }
        public string CacheName { get; init; }
        public string Key { get; init; }
        /// <summary>
        /// Ticks timestamp of the entry after the write; Remove queues 0.
        /// </summary>
        public long NewTimestamp { get; init; }
    }

    /// <summary>
    /// Counters that readers and writers update with atomic operations and that
    /// periodicWorker_Metrics_Handler drains into MetricsLog.
    /// </summary>
    public sealed class CacheMetadata
    {
        /// <summary>
        /// One twenty-second bucket. DataWrite and DataRead hold KiB, because the metrics worker
        /// divides the byte totals by 1024.
        /// </summary>
        public struct MetricsSample
        {
            public DateTime Timestamp { get; set; }
            public ulong Writes { get; set; }
            public ulong Reads { get; set; }
            public ulong DataWrite { get; set; }
            public ulong DataRead { get; set; }
        }

        /// <summary>
        /// Reset to zero by Interlocked.Exchange on every metrics cycle, so each sample counts only
        /// the interval since the last one.
        /// </summary>
        public ulong Metrics_Writes;
        public ulong Metrics_Reads;
        /// <summary>
        /// Byte totals, raised with Interlocked.Add by ComputeEntrySize of each entry written or
        /// read.
        /// </summary>
        public long Metrics_DataWrite;
        public long Metrics_DataRead;
        /// <summary>
        /// The metrics worker pushes each new sample to the front of this log.
        /// </summary>
        public readonly FileCircularBufferTS<MetricsSample> MetricsLog = new(200, Registry.GetSharedMetricsFile());

        public CacheMetadata()
        {
        }
    }

    /// <summary>
    /// Receives one request per write that is not urgent; rqcworker_Invalidate turns each batch
    /// into one broadcast per cache.
    /// </summary>
    private readonly RequestQueueConsumer<InvalidateReq> rqc_Invalidate;
    /// <summary>
    /// Items are (slotId, entry id); rqcworker_Touch keeps only ids whose row has a sliding
    /// expiration.
    /// </summary>
    private readonly RequestQueueConsumer<(int slotId, long id)> rqc_Touch;
    /// <summary>
    /// Items are (slotId, entry id, delta). Deltas for the same id are summed before one database
    /// update.
    /// </summary>
    private readonly RequestQueueConsumer<(int slotId, long id, long inc)> rqc_Increment;

    private readonly PeriodicWorker periodicWorker_DBCleanup;
    private readonly PeriodicWorker periodicWorker_Metrics;


    /// <summary>
    /// Fills every locker slot before any use. The lock lookups index the array without a null
    /// check.
    /// </summary>
    public DistributedCacheManager()
    {
        for (var i = 0; i < Lockers.Length; i++)
        {
            Lockers[i] = new AsyncLocker();
        }


        // All three queues get the same settings. Each worker receives its items in batches as an
        // ArraySegment.
        rqc_Increment = new(rqcworker_Increment, 500000, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 512, false);
        rqc_Touch = new(rqcworker_Touch, 500000, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 512, false);
        rqc_Invalidate = new(rqcworker_Invalidate, 500000, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 512, false);
        // Cleanup runs every five minutes and metric sampling every twenty seconds, once Start has
        // started them.
        periodicWorker_DBCleanup = new (periodicWorker_CleanupDB_Handler, TimespanEx.FromMinutes(5), false);
        periodicWorker_Metrics = new(periodicWorker_Metrics_Handler, TimespanEx.FromSeconds(20), false);
    }

    public async Task Start()
    {
        periodicWorker_DBCleanup.Start();
        periodicWorker_Metrics.Start();
    }

    /// <summary>
    /// Returns (success, needs invalidate-and-refresh, error message). The second flag is true only
    /// when the save hits a DbUpdateConcurrencyException. Tags are resolved before the key lock is
    /// taken. Under the lock the method stamps the entry, places it in memory, builds the row and
    /// its tag links, and saves. The invalidation broadcast is started only after the lock is
    /// released.
    /// </summary>
    public async ValueTask<(bool, bool, string?)> AddOrUpdate(long qSpaceId, string serviceName, string cacheName, Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.CacheEntry entry, CancellationToken cancellationToken)
    {
        long? cacheId;
        var db = Registry.DB_AppData.GetDB();
        try
        {
            // Used for the local key. getCacheId is given the raw name and lowercases it itself.
            var serviceNameNorm = serviceName?.ToLowerInvariant();

            var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace == null)
                return (false, false, "Quantum Space not found");

            // The request is counted even when the call fails further down.
            _ = MathTools.ApproximatedCount(ref qSpace.Metrics_RequestCounter);

            // The null check below returns before a zero fallback slot id could be used.
            var slotId = qSpace?.SlotId ?? 0;
            if (qSpace.SlotId == null)
                return (false, false, "No slotId assigned to Quantum Space");

            // Creates the cache row through ensureDbCache when it is missing. Null means creation
            // gave up after its retries or on cancellation.
            cacheId = await getCacheId(db, slotId, qSpaceId, serviceName, cacheName, cancellationToken);
            if (cacheId is null)
                return (false, false, "Could not create cache!");

            var localCacheKey = new LocalCacheKey(qSpaceId, serviceNameNorm, cacheName);
            var localCache = getOrCreateLocalCache(localCacheKey);

            // Tags that differ only in case resolve to the same normalized tag id, and the HashSet
            // drops the duplicates. getOrCreateTag throws once it runs out of retries, and that
            // exception leaves AddOrUpdate after the context is disposed.
            HashSet<long>? dbTagsIds = null;
            if (entry.Tags != null && entry.Tags.Count > 0)
            {
                dbTagsIds ??= new(entry.Tags.Count);
                foreach (var tag in entry.Tags)
                {
                    var tId = await getOrCreateTag(db, slotId, cacheId.Value, tag, cancellationToken);

                    dbTagsIds.Add(tId);
                }
            }

            // Same lock choice as Read, Remove and Touch, so a reader cannot load this key from
            // the database halfway through the update.
            var locker = Lockers[entry.Key.GetHashCode() & LockerIndexMask];
            await locker.GetLockAsync();
            try
            {
                // Loads the tag links so they can be compared with the new set. Cacheable with a
                // 25 ms absolute expiry lets the second-level cache interceptor return a result up
                // to 25 ms old.
                var dbEntry_QRY = db.GetAppCacheEntries(slotId)
                    .Include(e => e.Tags)
                    .Where(e => 
                        e.CacheId == cacheId
                        && e.Key == entry.Key)
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25));

                var dbEntry = await dbEntry_QRY.FirstOrDefaultAsync();

                // The same instance is stored in the local cache, and Increment changes it under
                // lock(cacheEntry). Locking it here keeps the timestamp and deadline updates whole
                // with respect to Increment.
                lock (entry)
                {
                    entry.Timestamp = TimespanEx.Get_UTC_Timestamp().Ticks;

                    // A deadline is set only when the caller gave none. For example,
                    // AbsoluteExpiration of 10 minutes written at 12:00 UTC stores 12:10 UTC, and
                    // a deadline the caller already supplied is kept.
                    if (entry.AbsoluteExpiration != null
                        && entry.AbsoluteExpirationAt is null)
                        entry.AbsoluteExpirationAt = DateTime.UtcNow.Add(entry.AbsoluteExpiration!.Value);

                    if (entry.SlidingExpiration != null
                        && entry.SlidingExpirationAt is null)
                        entry.SlidingExpirationAt = DateTime.UtcNow.Add(entry.SlidingExpiration!.Value);

                    // The memory copy is written before the DB save. If the save fails, the copy
                    // is removed again below.
                    localCache.Set(entry.Key, entry, new MemoryCacheEntryOptions
                    {
                        Size = 1,
                        SlidingExpiration = entry.SlidingExpiration ?? DefaultAbsoluteExpiration,
                        AbsoluteExpirationRelativeToNow = entry.AbsoluteExpiration ?? DefaultAbsoluteExpiration,
                    });

                    // Store or update DB cache entry
                    if (dbEntry == null)
                    {
                        // New row for a key not yet stored in this cache.
                        dbEntry = db.CreateAppCacheEntry(slotId);
                        dbEntry.CacheId = cacheId.Value;
                        dbEntry.Key = entry.Key;
                        dbEntry.AddedAt = DateTime.UtcNow;
                        db.Add(dbEntry);
                    }
                    dbEntry.Flags = entry.Flags;
                    dbEntry.Serializer = entry.Serializer;

                    dbEntry.Timestamp = entry.Timestamp;

                    dbEntry.Value_String = entry.Value_String;
                    dbEntry.Value_Buffer = entry.Value_Buffer;
                    dbEntry.Value_Number = entry.Value_Number;

                    // The durations are stored as whole seconds, cut down by the cast; 90.7 s
                    // becomes 90.
                    dbEntry.AbsoluteExpirationSeconds = !entry.AbsoluteExpiration.HasValue
                        ? null
                        : (int)entry.AbsoluteExpiration.Value.TotalSeconds;
                    dbEntry.SlidingExpirationSeconds = !entry.SlidingExpiration.HasValue
                        ? null
                        : (int)entry.SlidingExpiration.Value.TotalSeconds;

                    // Deadlines are stored as milliseconds since TimestampSerializationEpoch. Read
                    // decodes them with AddMilliseconds, and ListKeys and the cleanup worker
                    // compare against the same unit.
                    dbEntry.AbsoluteExpirationAt = !entry.AbsoluteExpirationAt.HasValue
                        ? null
                        : (long)(entry.AbsoluteExpirationAt.Value - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;
                    dbEntry.SlidingExpirationAt = !entry.SlidingExpirationAt.HasValue
                        ? null
                        : (long)(entry.SlidingExpirationAt.Value - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;

                    dbEntry.EditAt = DateTime.UtcNow;
                    // A quantum space without a deployment id stores 0.
                    dbEntry.DeploymentId = qSpace.DeploymentId.GetValueOrDefault();

                    // Existing links change only when the request carries tags. Null or empty Tags
                    // leave the stored links as they are.
                    if (dbTagsIds != null)
                    {
                        // Compares the stored links with the new set. With stored {1,2} and new
                        // {2,3}, link 1 is removed, link 2 is kept and link 3 is added.
                        if (dbEntry.Tags != null)
                        {
                            var existingTagIds = new HashSet<long>();
                            foreach (var t in dbEntry.Tags.ToList())
                            {
                                if (!dbTagsIds.Contains(t.CacheTagId))
                                    db.Remove(t);
                                else
                                    existingTagIds.Add(t.CacheTagId);
                            }
                            foreach (var tId in dbTagsIds)
                            {
                                if (!existingTagIds.Contains(tId))
                                {
                                    var tag_INS = db.CreateAppCacheEntryTag(slotId);
                                    // For a row that already exists, the link can take its id
                                    // directly.
                                    tag_INS.CacheEntryId = dbEntry.Id;
                                    tag_INS.CacheTagId = tId;
                                    dbEntry.AddTag(tag_INS);
                                }
                            }
                        }
                        else
                        {
                            // A new row has no id yet, so its links are attached through AddTag
                            // without setting CacheEntryId.
                            dbEntry.CreateTagList();
                            foreach (var tId in dbTagsIds)
                            {
                                var kv = db.CreateAppCacheEntryTag(slotId);
                                kv.CacheTagId = tId;
                                dbEntry.AddTag(kv);
                            }
                        }
                    }
                }
                // The save happens after lock(entry) is released but still under the key lock, so
                // no other operation on this key can run between the memory write and its rollback
                // below.
                try
                {
                    await db.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // Drops the memory copy so that the next Read reloads the stored row. The true
                    // second flag asks the caller to invalidate and refresh.
                    localCache.Remove(entry.Key);
                    return (false, true, "Concurrency exception, Cache entry needs to be invalidated and refreshed");
                }
                catch (Exception ex)
                {
                    localCache.Remove(entry.Key);
                    return (false, false, ex.Message);
                }
                // Copies the database id back onto the instance held in memory, which Increment
                // and Touch then use as their row id.
                entry.Id = dbEntry.Id;
            }
            finally
            {
                locker.ReleaseLock();
            }

            // Writes without WaitForFullPropagation send the invalidation through the batching
            // queue; WaitForFullPropagation writes broadcast directly. Either way the task is not
            // awaited, so the result returns before other nodes hear of the change.
            bool immediate = !entry.Flags.HasFlag(CacheEntry.eFlags.WaitForFullPropagation);
            // The discarded task means an exception raised while counting listeners, enqueuing or
            // broadcasting is never observed here.
            _ = broadcastEntryInvalidationEvent(!immediate, qSpaceId, serviceName, cacheName, entry.Key, entry.Timestamp, qSpace, cancellationToken);

            // Counted only after a successful save. The metadata normally exists because
            // getOrCreateLocalCache created it above.
            var metadata = Metadata.TryGetOrDefault(localCacheKey);
            if (metadata != null)
            {
                _ = MathTools.ApproximatedCount(ref metadata.Metrics_Writes);
                _ = Interlocked.Add(ref metadata.Metrics_DataWrite, entry.ComputeEntrySize());
            }

            return (true, false, null);
        }
        finally
        {
            if (db != null)
                await db.DisposeAsync();
        }

    }

    /// <summary>
    /// Returns (success, error, whether a row was deleted). When the cache row does not exist, it
    /// returns success with false and skips the lock and the broadcast.
    /// </summary>
    public async ValueTask<(bool, string?, bool)> Remove(long qSpaceId, string serviceName, string cacheName, string key, CancellationToken cancellationToken)
    {
        long? cacheId;
        var db = Registry.DB_AppData.GetDB();
        try
        {
            var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace == null)
                return (false, "Quantum Space not found", false);

            var slotId = qSpace?.SlotId ?? 0;
            if (qSpace.SlotId == null)
                return (false, "No slotId assigned to Quantum Space", false);

            // Looks the cache up without creating it, so removing from an unknown cache leaves no
            // new row behind.
            cacheId = await getCacheId(db, slotId, qSpaceId, serviceName, cacheName, cancellationToken, false);
            if (cacheId is null)
                return (true, null, false);

            var localCache = getOrCreateLocalCache(qSpaceId, serviceName, cacheName, false);

            bool deleted = false;
            var locker = Lockers[key.GetHashCode() & LockerIndexMask];
            await locker.GetLockAsync();
            try
            {

                // ExecuteDeleteAsync runs as one SQL delete and bypasses the change tracker.
                var removed = await db.GetAppCacheEntries(slotId).Where(e => e.CacheId == cacheId && e.Key == key).ExecuteDeleteAsync();
                deleted = removed > 0;
                // The memory copy is dropped under the same lock, so a concurrent Read either ran
                // before both steps or sees neither the row nor the copy.
                localCache.Remove(key);
            }
            finally
            {
                locker.ReleaseLock();
            }
            
            try
            {
                // Passes false, so the invalidation goes through the batching queue. The 40-second
                // timeout covers counting listeners and enqueuing, not delivery. A timeout or
                // failure is only asserted, and the removal still reports success.
                await broadcastEntryInvalidationEvent(false, qSpaceId, serviceName, cacheName, key, 0, qSpace, cancellationToken).TimeoutAfter(TimespanEx.FromSeconds(40));
            }
            catch(Exception ex)
            {
                DebugEx.Assert(ex, "failed to broadcast distributed cache invalidation");
            }

            return (true, null, deleted);
        }
        finally
        {
            if (db != null)
                await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Returns the cache row id, or null when it is absent and createIfNotFound is false, or when
    /// creation did not produce a row.
    /// </summary>
    private async ValueTask<long?> getCacheId(dbAppDataSchemaContext db, int slotId, long qSpaceId, string serviceName, string cacheName, CancellationToken cancellationToken, bool createIfNotFound = true)
    {
        var serviceNameNorm = serviceName?.ToLowerInvariant();
        var cacheId = await db.GetAppCaches(slotId)
            .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
            .Select(c => (long?)c.Id)
            .Cacheable()
            .FirstOrDefaultAsync();

        if (cacheId is null && createIfNotFound)
        {
            // ensureDbCache opens its own context, so its insert is separate from any pending
            // changes on db.
            await ensureDbCache(slotId, qSpaceId, serviceName, cacheName, cancellationToken);

            // This re-query skips Cacheable, so a cached empty result from the first lookup cannot
            // hide the row that was just created.
            cacheId = await db.GetAppCaches(slotId)
            .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
            .Select(c => (long?)c.Id)
            .FirstOrDefaultAsync();
        }

        return cacheId;
    }

    /// <summary>
    /// The immediate argument decides the path: false enqueues for batching and true broadcasts
    /// this single key at once. Both paths are skipped when at most one listener is online.
    /// </summary>
    private async Task broadcastEntryInvalidationEvent(bool immediate, long qSpaceId, string serviceName, string cacheName, string key, long newTimestamp, QuantumSpaceInfo qSpace, CancellationToken cancellationToken)
    {
        var listeners = getListeners(qSpaceId, serviceName, qSpace);
        // The count includes this node, so 1 means no other node needs the event.
        if (listeners <= 1) return; // only this appservice node is online, so we don't need to broadcast anything

        if (!immediate)
        {
            await rqc_Invalidate.EnqueueAsync(new InvalidateReq()
            {
                QSpaceId = qSpaceId,
                ServiceName = serviceName,
                CacheName = cacheName,
                Key = key,
                NewTimestamp = newTimestamp,
            });
        }
        else
        {
            // Sends one key with its new timestamp. A null service name sends QuantumSpace scope,
            // any other value sends Service scope.
            await Registry.SystemFiberMQ.BroadcastCallAsync(
                API.Internal.Fiber.AppBus.Constants.ExchangeName_DistributedCache_Announcements,
                Registry.SystemFiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                new InvalidationEvent.Request()
                {
                    CacheName = cacheName,
                    Scope = serviceName == null ? SDK.GlowAppScope.QuantumSpace : SDK.GlowAppScope.Service,
                    Key = key,
                    NewTimestamp = newTimestamp,
                }, cancellationToken);
        }
    }

    /// <summary>
    /// With a service name, it counts online AppService entities that host that service in the
    /// quantum space. With only a quantum space, it counts AppService entities joined to that
    /// space. With neither, it counts every online entity of any type. The service name is matched
    /// as given against the Services dictionary.
    /// </summary>
    private static int getListeners(long? qSpaceId, string? serviceName, QuantumSpaceInfo? qSpace)
    {
        int listeners;
        if (serviceName != null)
        {
            listeners = 0;
            {
                foreach (var entity in Registry.EntityManager.OnlineEntities)
                {
                    if (entity.Type == SDK.EntityTypes.AppService
                        && entity.QuantumSpaces.TryGetValue(qSpaceId!.Value, out var qss)
                        && qss.Services.TryGetValue(serviceName, out var fibercom))
                    {
                        listeners++;
                    }
                }
            }
        }
        else if (qSpace != null)
        {
            listeners = 0;
            {
                foreach (var entity in Registry.EntityManager.OnlineEntities)
                {
                    if (entity.Type == SDK.EntityTypes.AppService
                        && entity.QuantumSpaces.TryGetValue(qSpaceId!.Value, out var qss))
                    {
                        listeners++;
                    }
                }
            }
        }
        else
        {
            listeners = Registry.EntityManager.OnlineEntities.Count();
        }

        return listeners;
    }

    /// <summary>
    /// Tries up to 40 inserts of the cache row. When an insert fails, for example because another
    /// node created the same row at the same moment, it checks whether the row now exists and stops
    /// if so. Otherwise it waits one second before the next try. Cancellation ends the loop quietly
    /// at the top, but a cancel during the delay throws out of the method.
    /// </summary>
    private async Task ensureDbCache(int slotId, long qSpaceId, string serviceName, string cacheName, CancellationToken cancellationToken)
    {
        var serviceNameNorm = serviceName?.ToLowerInvariant();

        int retry = 0;
        while (retry < 40)
        {
            if (cancellationToken.IsCancellationRequested)
                break;

            try
            {
                {
                    // A fresh context for each attempt, so a failed Add does not stay tracked in
                    // the next try.
                    await using var db = Registry.DB_AppData.GetDB();
                    var newCache = db.CreateAppCache(slotId);
                    newCache.QuantumSpaceId = qSpaceId;
                    newCache.ServiceName = serviceName;
                    newCache.ServiceNameNormalized = serviceNameNorm;
                    newCache.Name = cacheName;
                    newCache.Scope = serviceName == null ? SDK.GlowAppScope.QuantumSpace : SDK.GlowAppScope.Service;
                    db.Add(newCache);
                    await db.SaveChangesAsync(cancellationToken);
                }
                break;
            }
            catch
            {
                await using var db = Registry.DB_AppData.GetDB();
                var exists = await db.GetAppCaches(slotId)
                    .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
                    .FirstOrDefaultAsync(cancellationToken);

                if (exists != null)
                    break;

                await Task.Delay(1000, cancellationToken);
            }

            retry++;
        }
    }

    /// <summary>
    /// Returns the tag id, matched case-insensitively through the lowercased name. The first lookup
    /// may be served from a five-second cache. A new tag is inserted through a separate context and
    /// then read back through the caller's context. After a failure it waits 15 ms and re-reads to
    /// pick up a tag created at the same time by someone else, then waits one second. It throws
    /// after 40 tries or when cancellation breaks the loop.
    /// </summary>
    private async ValueTask<long> getOrCreateTag(dbAppDataSchemaContext db, int slotId, long cacheId, string tag, CancellationToken cancellationToken)
    {
        var tagNormalized = tag?.ToLowerInvariant();
        var existingTagId = await db.GetAppCacheTags(slotId)
            .Where(e => e.CacheId == cacheId && e.NameNormalized == tagNormalized)
            .Select(e => (long?)e.Id)
            .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(5))
            .FirstOrDefaultAsync();

        if (existingTagId.HasValue)
            return existingTagId.Value;

        int retry = 0;
        while (retry < 40)
        {
            if (cancellationToken.IsCancellationRequested)
                break;

            try
            {
                {
                    await using var _db = Registry.DB_AppData.GetDB();
                    var newTag = _db.CreateAppCacheTag(slotId);
                    newTag.CacheId = cacheId;
                    // The display name keeps the caller's casing; only NameNormalized is
                    // lowercased.
                    newTag.Name = tag!;
                    newTag.NameNormalized = tagNormalized;
                    _db.Add(newTag);
                    await _db.SaveChangesAsync(cancellationToken);

                    existingTagId = await db.GetAppCacheTags(slotId)
                    .Where(e => e.CacheId == cacheId && e.NameNormalized == tagNormalized)
                    .Select(e => (long?)e.Id)
                    .FirstOrDefaultAsync();

                    if (existingTagId.HasValue)
                        return existingTagId.Value;
                }
            }
            catch
            {
                await Task.Delay(15);
                existingTagId = await db.GetAppCacheTags(slotId)
                .Where(e => e.CacheId == cacheId && e.NameNormalized == tagNormalized)
                .Select(e => (long?)e.Id)
                .FirstOrDefaultAsync();

                if (existingTagId.HasValue)
                    return existingTagId.Value;

                await Task.Delay(1000, cancellationToken);
            }

            retry++;
        }
        throw new Exception($"Could not create tag '{tag}'");
    }

    /// <summary>
    /// Returns (success, error, rows deleted). It empties this node's memory copy, deletes every
    /// entry row of the cache with one SQL delete, and keeps the cache row and its tags. When
    /// requested, it broadcasts an event without any key for the whole cache, even if the cache row
    /// was not found.
    /// </summary>
    public async ValueTask<(bool, string?, long)> Clear(long qSpaceId, string serviceName, string cacheName, CancellationToken cancellationToken, bool broadcastInvalidation = true)
    {
        long? cacheId;
        var db = Registry.DB_AppData.GetDB();
        try
        {
            var serviceNameNorm = serviceName?.ToLowerInvariant();

            var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace == null)
                return (false, "Quantum Space not found", 0);

            var slotId = qSpace?.SlotId ?? 0;
            if (qSpace.SlotId == null)
                return (false, "No slotId assigned to Quantum Space", 0);

            var cacheKey = new LocalCacheKey(qSpaceId, serviceNameNorm, cacheName);

            // Locking LocalCaches keeps the clear from running while getOrCreateLocalCache creates
            // or Delete removes the same cache.
            lock (LocalCaches)
            {
                if (LocalCaches.TryGetValue(cacheKey, out var localCache) && localCache != null)
                {
                    localCache?.Clear();
                }
            }

            // No cache row yields null. Nothing is deleted, and the broadcast below still runs.
            cacheId = await db.GetAppCaches(slotId)
                .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
                .Select(c => (long?)c.Id)
                .Cacheable()
                .FirstOrDefaultAsync();

            long deleted = 0;
            if (cacheId is not null)
            {
                var removed = await db.GetAppCacheEntries(slotId).Where(c => c.CacheId == cacheId).ExecuteDeleteAsync();
                deleted = removed;
            }

            if (broadcastInvalidation)
            {
                try
                {
                    await Registry.SystemFiberMQ.BroadcastCallAsync(
                    API.Internal.Fiber.AppBus.Constants.ExchangeName_DistributedCache_Announcements,
                    Registry.SystemFiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                    new InvalidationEvent.Request()
                    {
                        CacheName = cacheName,
                        Scope = serviceName == null ? SDK.GlowAppScope.QuantumSpace : SDK.GlowAppScope.Service,
                    }, cancellationToken);
                }
                catch(Exception ex)
                {
                    DebugEx.Assert(ex, "failed to broadcast distributed cache invalidation");
                }
            }

            return (true, null, deleted);
        }
        finally
        {
            if (db != null)
                await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Works synchronously. The database delete and the broadcast run inside Task.Run and are
    /// waited on while the LocalCaches lock is held, so cache creation on other threads waits until
    /// both finish. Exceptions from the task reach the caller wrapped by Wait. When it returns
    /// normally, the result is always (true, null).
    /// </summary>
    public ValueTask<(bool, string?)> Delete(long qSpaceId, string serviceName, string cacheName, CancellationToken cancellationToken, bool broadcastInvalidation = true)
    {
        var serviceNameNorm = serviceName?.ToLowerInvariant();

        var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (qSpace == null)
            return new ValueTask<(bool, string?)>((false, "Quantum Space not found"));

        var slotId = qSpace?.SlotId ?? 0;
        if (qSpace.SlotId == null)
            return new ValueTask<(bool, string?)>((false, "No slotId assigned to Quantum Space"));

        var cacheKey = new LocalCacheKey(qSpaceId, serviceNameNorm, cacheName);

        lock (LocalCaches)
        {
            Task.Run(async () =>
            {
                var db = Registry.DB_AppData.GetDB();
                try
                {
                    // Drops only the local MemoryCache. The Metadata entry for the key remains.
                    LocalCaches.Remove(cacheKey);

                    await db.GetAppCaches(slotId)
                        .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
                        .ExecuteDeleteAsync();

                    if (broadcastInvalidation)
                    {
                        try
                        {
                            await Registry.SystemFiberMQ.BroadcastCallAsync(
                                    API.Internal.Fiber.AppBus.Constants.ExchangeName_DistributedCache_Announcements,
                                    Registry.SystemFiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                                    new InvalidationEvent.Request()
                                    {
                                        CacheName = cacheName,
                                        Scope = serviceName == null ? SDK.GlowAppScope.QuantumSpace : SDK.GlowAppScope.Service,
                                    }, cancellationToken);
                        }
                        catch(Exception ex)
                        {
                            DebugEx.Assert(ex, "failed to broadcast distributed cache invalidation");
                        }
                    }

                }
                finally
                {
                    if (db != null)
                        await db.DisposeAsync();
                }
            }).Wait();
        }
        return new ValueTask<(bool, string?)>((true, null));
    }

    /// <summary>
    /// Returns (success, message, entry). A missing key gives (true, "Key not found", null). A
    /// memory hit must still pass IsTimeoutValid. A miss loads the row and its tag names, builds a
    /// new CacheEntry, deletes the row when its stored deadlines have passed, and otherwise caches
    /// the entry in memory.
    /// </summary>
    public async ValueTask<(bool, string?, CacheEntry?)> Read(long qSpaceId, string serviceName, string cacheName, string key, bool touch, CancellationToken cancellationToken)
    {
        var db = Registry.DB_AppData.GetDB();
        try
        {
            var serviceNameNorm = serviceName?.ToLowerInvariant();

            var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace == null)
                return (false, "Quantum Space not found", null);

            _ = MathTools.ApproximatedCount(ref qSpace.Metrics_RequestCounter);

            var slotId = qSpace?.SlotId ?? 0;
            if (qSpace.SlotId == null)
                return (false, "No slotId assigned to Quantum Space", null);

            var cacheKey = new LocalCacheKey(qSpaceId, serviceNameNorm, cacheName);
            var localCache = getOrCreateLocalCache(cacheKey);

            // The non-nullable projection yields 0 when no cache row exists. Read never creates
            // the cache row.
            long cacheId = await db.GetAppCaches(slotId)
                    .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
                    .Select(c => c.Id)
                    .Cacheable()
                    .FirstOrDefaultAsync();

            var scope = serviceName != null ? SDK.GlowAppScope.Service : SDK.GlowAppScope.QuantumSpace;

            CacheEntry? cacheEntry;
            var locker = Lockers[key.GetHashCode() & LockerIndexMask];
            await locker.GetLockAsync();
            try
            {
                // A hit returns the shared instance, the same object that AddOrUpdate stored and
                // that Increment changes.
                if (localCache.TryGetValue(key, out var _obj)
                    && _obj is CacheEntry _ce
                    && _ce.IsTimeoutValid())
                {
                    cacheEntry = _ce;
                }
                else
                {
                    var dbEntry_QRY = db.GetAppCacheEntries(slotId)
                    .Where(e => e.CacheId == cacheId && e.Key == key);

                    // Tag names are projected in the same query, and an empty list becomes null on
                    // the entry.
                    var dbEntryResult = await dbEntry_QRY
                    .Select(e => new
                    {
                        Entry = e,
                        Tags = e.Tags.Select(t => t.CacheTag.Name).ToList()
                    })
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .FirstOrDefaultAsync();

                    if (dbEntryResult == null)
                        return (true, "Key not found", null);

                    var dbEntry = dbEntryResult.Entry;

                    cacheEntry = new CacheEntry()
                    {
                        Id = dbEntry.Id,
                        Key = key,
                        Flags = dbEntry.Flags,
                        Scope = scope,
                        Serializer = dbEntry.Serializer,
                        Timestamp = dbEntry.Timestamp,
                        Value_String = dbEntry.Value_String,
                        Value_Buffer = dbEntry.Value_Buffer,
                        Value_Number = dbEntry.Value_Number,
                        AbsoluteExpiration = !dbEntry.AbsoluteExpirationSeconds.HasValue ? null : TimeSpan.FromSeconds(dbEntry.AbsoluteExpirationSeconds.Value),
                        SlidingExpiration = !dbEntry.SlidingExpirationSeconds.HasValue ? null : TimeSpan.FromSeconds(dbEntry.SlidingExpirationSeconds.Value),
                        AbsoluteExpirationAt = !dbEntry.AbsoluteExpirationAt.HasValue ? null : TimespanEx.TimestampSerializationEpoch.AddMilliseconds(dbEntry.AbsoluteExpirationAt.Value),
                        SlidingExpirationAt = !dbEntry.SlidingExpirationAt.HasValue ? null : TimespanEx.TimestampSerializationEpoch.AddMilliseconds(dbEntry.SlidingExpirationAt.Value),
                        Tags = dbEntryResult.Tags != null && dbEntryResult.Tags.Count > 0 ? dbEntryResult.Tags : null,
                    };

                    // Check for timeout in the database values
                    if (!cacheEntry.IsTimeoutValid())
                    {
                        // Remove the entry from the DB
                        localCache.Remove(key);
                        // An expired row found here is deleted at once, before the cleanup
                        // worker's next run.
                        db.Remove(dbEntry);
                        await db.SaveChangesAsync();
                        return (true, "Key not found", null);
                    }

                    // The memory copy slides on a one-minute window whatever the entry's own
                    // sliding expiration is. The absolute limit is the entry's absolute
                    // expiration, or 30 minutes.
                    localCache.Set(key, cacheEntry, new MemoryCacheEntryOptions
                    {
                        Size = 1,
                        SlidingExpiration = DefaultSlidingExpiration,
                        AbsoluteExpirationRelativeToNow = cacheEntry.AbsoluteExpiration ?? DefaultAbsoluteExpiration,
                    });
                }
            }
            finally
            {
                locker.ReleaseLock();
            }

            // A touch is queued only when the caller asked for one and the entry has a sliding
            // expiration. The queue worker then moves the stored deadline.
            if (cacheEntry.SlidingExpiration != null && touch)
                await rqc_Touch.EnqueueAsync((slotId, cacheEntry.Id));

            var metadata = Metadata.TryGetOrDefault(cacheKey);
            if (metadata != null)
            {
                _ = MathTools.ApproximatedCount(ref metadata.Metrics_Reads);
                _ = Interlocked.Add(ref metadata.Metrics_DataRead, cacheEntry.ComputeEntrySize());
            }

            return (true, null, cacheEntry);
        }
        finally
        {
            if (db != null)
                await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Keyset paging over entries that have not expired. It returns up to min(count, 500) keys with
    /// Id greater than startId in Id order, plus the last Id as the next cursor. With startId 0 and
    /// count 1000 it returns 500 keys and the 500th id. An empty page returns a null list and a
    /// cursor of 0.
    /// </summary>
    public async ValueTask<(bool, string?, List<string>?, long)> ListKeys(long qSpaceId, string serviceName, string cacheName, long startId, int count, CancellationToken cancellationToken)
    {
        var db = Registry.DB_AppData.GetDB();
        try
        {
            var serviceNameNorm = serviceName?.ToLowerInvariant();

            var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace == null)
                return (false, "Quantum Space not found", null, 0);

            _ = MathTools.ApproximatedCount(ref qSpace.Metrics_RequestCounter);

            var slotId = qSpace?.SlotId ?? 0;
            if (qSpace.SlotId == null)
                return (false, "No slotId assigned to Quantum Space", null, 0);

            var cacheKey = new LocalCacheKey(qSpaceId, serviceNameNorm, cacheName);
            // Creates the local cache and its metadata if they are missing; the cache itself is
            // not used here.
            _ = getOrCreateLocalCache(cacheKey);

            long cacheId = await db.GetAppCaches(slotId)
                    .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
                    .Select(c => c.Id)
                    .Cacheable()
                    .FirstOrDefaultAsync();

            // Backdated by one second, so entries whose deadline passed less than a second ago are
            // still listed.
            var now = (long)(DateTime.UtcNow.AddSeconds(-1) - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;

            var qry = db.GetAppCacheEntries(slotId)
                .Where(e => e.CacheId == cacheId
                        && e.Id > startId
                        && (
                            (e.AbsoluteExpirationAt == null || now < e.AbsoluteExpirationAt)
                            && (e.SlidingExpirationAt == null || now < e.SlidingExpirationAt)
                           )
                )
                .OrderBy(e => e.Id)
                .Select(e => new
                {
                    e.Id,
                    e.Key,
                })
                .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                .Take(Math.Min(count, 500))
                .ToListAsync();

            var data = await qry;
            if (data.Count == 0)
                return (true, null, null, 0);

            return (true, null, data.Select(e => e.Key).ToList(), data.Last().Id);
        }
        finally
        {
            if (db != null)
                await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Queues a touch by row id and does nothing when the quantum space or its slot is missing. The
    /// worker ignores rows without a sliding expiration.
    /// </summary>
    public ValueTask Touch(long qSpaceId, long entryId, CancellationToken cancellationToken)
    {
        var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (qSpace == null)
            return ValueTask.CompletedTask;

        var slotId = qSpace?.SlotId ?? 0;
        if (qSpace.SlotId == null)
            return ValueTask.CompletedTask;

        return rqc_Touch.EnqueueAsync((slotId, entryId), cancellationToken);
    }

    /// <summary>
    /// Touches keys in bulk. Keys are grouped by lock index so that each lock is taken once. Valid
    /// memory hits enqueue their id without waiting. All other keys are resolved to ids in one
    /// database query and enqueued, and keys with no row are ignored.
    /// </summary>
    public async ValueTask Touch(long qSpaceId, string serviceName, string cacheName, IEnumerable<string> keys, CancellationToken cancellationToken)
    {
        var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (qSpace == null)
            return;

        var slotId = qSpace?.SlotId ?? 0;
        if (qSpace.SlotId == null)
            return;

        var serviceNameNorm = serviceName?.ToLowerInvariant();

        var cacheKey = new LocalCacheKey(qSpaceId, serviceNameNorm, cacheName);
        var localCache = getOrCreateLocalCache(cacheKey);

        long cacheId;
        // The same context serves both the cache lookup and the key lookup further down, and it is
        // disposed when the method ends.
        await using var db = Registry.DB_AppData.GetDB();
        {
            cacheId = await db.GetAppCaches(slotId)
                    .Where(c => c.QuantumSpaceId == qSpaceId && c.ServiceNameNormalized == serviceNameNorm && c.Name == cacheName)
                    .Select(c => c.Id)
                    .Cacheable()
                    .FirstOrDefaultAsync();
        }

        var keysToLokkupFromDB = new List<string>();

        var groups = keys.GroupBy(k => k.GetHashCode() & LockerIndexMask);
        foreach (var keyGroup in groups)
        {
            var locker = Lockers[keyGroup.Key];
            await locker.GetLockAsync();
            try
            {
                foreach (var key in keyGroup)
                {
                    if (localCache.TryGetValue(key, out var _obj)
                        && _obj is CacheEntry _ce
                        && _ce.IsTimeoutValid())
                    {
                        // IgnoreWarning discards the enqueue task, so the lock is not held while
                        // the queue accepts the item.
                        rqc_Touch.EnqueueAsync((slotId, _ce.Id), cancellationToken).IgnoreWarning();
                    }
                    else
                        keysToLokkupFromDB.Add(key);
                }
            }
            finally { locker.ReleaseLock(); }
        }

        if (keysToLokkupFromDB.Count > 0)
        {
            // Contains over the key list becomes one SQL IN query, so all the misses cost a single
            // round trip.
            var rows = await db.GetAppCacheEntries(slotId)
                                    .Where(e => e.CacheId == cacheId && keysToLokkupFromDB.Contains(e.Key))
                                    .Select(e => e.Id)
                                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                                    .ToListAsync();

            foreach (var row in rows)
                await rqc_Touch.EnqueueAsync((slotId, row), cancellationToken);
        }
    }

    /// <summary>
    /// Reads the entry with a touch, and if it is missing creates it as an integer entry of 0 and
    /// reads it again. It then adds the delta to the shared in-memory instance and queues the same
    /// delta for the database, so the stored value catches up when the increment worker runs. A
    /// non-numeric entry, or one without the integer flag, throws InvalidOperationException.
    /// </summary>
    public async ValueTask<(bool, string?)> Increment(long qSpaceId, string serviceName, string cacheName, string key, long byValue, CancellationToken cancellationToken)
    {
        var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (qSpace == null)
            return (false, "Quantum Space not found");

        var slotId = qSpace?.SlotId ?? 0;
        if (qSpace.SlotId == null)
            return (false, "No slotId assigned to Quantum Space");

        (bool, string?, CacheEntry?) result;
        try
        {
            result = await Read(qSpaceId, serviceName, cacheName, key, true, cancellationToken);
        }
        catch (Exception ex)
        {
            return (false, ex.Message);
        }

        if (result.Item1 == false || result.Item3 == null)
        {
            var newEntry = new CacheEntry()
            {
                Key = key,
                Flags = CacheEntry.eFlags.ValueType_Number_Integer,
                Scope = serviceName == null ? SDK.GlowAppScope.QuantumSpace : SDK.GlowAppScope.Service,
                Value_Number = 0,
            };

            // The new entry has no expiration, so AddOrUpdate stores no deadlines for it.
            var insertResult = await AddOrUpdate(qSpaceId, serviceName, cacheName, newEntry, cancellationToken);
            if (!insertResult.Item1)
                return (false, "Could not initialize cache entry");

            try
            {
                result = await Read(qSpaceId, serviceName, cacheName, key, true, cancellationToken);
            }
            catch
            {
                result = (false, null, null);
            }

            if (result.Item1 == false || result.Item3 == null)
                return (false, "Could not verify cache entry initialization");
        }

        var cacheEntry = result.Item3;
        if (cacheEntry == null)
        {
            return (false, "Cache entry not found");
        }

        if (!cacheEntry.Value_Number.HasValue)
        {
            throw new InvalidOperationException("Cache value is not a number");
        }

        if (!cacheEntry.Flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Integer))
        {
            throw new InvalidOperationException("Cache value is not an integer number");
        }

        // Holds the same lock that AddOrUpdate takes on the entry, so the value and the timestamp
        // change together.
        lock (cacheEntry)
        {
            cacheEntry.Timestamp = TimespanEx.Get_UTC_Timestamp().Ticks;
            cacheEntry.Value_Number = cacheEntry.Value_Number.Value + byValue;
        }

        // The delta is queued instead of the new total, and the worker adds it in SQL. Two nodes
        // each adding 1 to a stored 5 therefore leave 7.
        await rqc_Increment.EnqueueAsync((slotId, cacheEntry.Id, byValue), cancellationToken);

        // Always queued; the touch worker drops it when the row has no sliding expiration.
        await rqc_Touch.EnqueueAsync((slotId, cacheEntry.Id), cancellationToken);

        return (true, null);
    }

    /// <summary>
    /// Returns (id, timestamp) pairs for the rows found. Ids with no row are left out. A missing
    /// space or slot, a null list or more than 10,000 ids return null.
    /// </summary>
    public async ValueTask<List<(long, long)>?> GetTimestamps(long qSpaceId, List<long> entryIds, CancellationToken cancellationToken)
    {
        var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (qSpace == null)
            return null;

        if(entryIds == null || entryIds.Count > 10_000)
            return null;

        var slotId = qSpace?.SlotId ?? 0;
        if (qSpace.SlotId == null)
            return null;

        await using var db = Registry.DB_AppData.GetDB();
        var rows = await db.GetAppCacheEntries(slotId).Where(e => entryIds.Contains(e.Id)).Select(e => new { e.Id, e.Timestamp }).ToListAsync();
        return rows.Select(e => (e.Id, e.Timestamp)).ToList();
    }

    /// <summary>
    /// Returns 0 when the space, the slot or the row is missing.
    /// </summary>
    public async ValueTask<long> GetTimestamp(long qSpaceId, long entryId, CancellationToken cancellationToken)
    {
        var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (qSpace == null)
            return 0;

        var slotId = qSpace?.SlotId ?? 0;
        if (qSpace.SlotId == null)
            return 0;

        await using var db = Registry.DB_AppData.GetDB();
        return await db.GetAppCacheEntries(slotId).Where(e => e.Id == entryId).Select(e => e.Timestamp).FirstOrDefaultAsync();
    }

    /// <summary>
    /// Builds the key with the lowercased service name and hands it to the key overload.
    /// </summary>
    private MemoryCache getOrCreateLocalCache(long quantumSpaceId, string? serviceName, string? cacheName, bool createIfNotFound = true)
    {
        var serviceNameNorm = serviceName?.ToLowerInvariant();

        var cacheKey = new LocalCacheKey(quantumSpaceId, serviceNameNorm, cacheName);
        return getOrCreateLocalCache(cacheKey);
    }

    /// <summary>
    /// A lock-free lookup serves the common case. Creation repeats the lookup under
    /// lock(LocalCaches), so two racing callers end up with one cache. Metadata is stored before
    /// the cache is published in LocalCaches.
    /// </summary>
    private MemoryCache? getOrCreateLocalCache(LocalCacheKey cacheKey, bool createIfNotFound = true)
    {
        if (LocalCaches.TryGetValue(cacheKey, out var localCache)
            && localCache != null)
            return localCache;

        if (!createIfNotFound)
            return null;

        lock (LocalCaches)
        {
            if (LocalCaches.TryGetValue(cacheKey, out localCache)
                && localCache != null)
                return localCache;

            // No SizeLimit is set, so the Size of 1 given to each entry does not cap how many
            // entries are kept.
            localCache = new MemoryCache(Microsoft.Extensions.Options.Options.Create(new MemoryCacheOptions() { }));
            Metadata[cacheKey] = new CacheMetadata();
            LocalCaches[cacheKey] = localCache;

            return localCache;
        }
    }

    /// <summary>
    /// Groups a batch by (space, service, cache) and sends one broadcast per group that lists each
    /// key with its new timestamp. Groups are broadcast in parallel, and a failed broadcast is
    /// swallowed without affecting the others.
    /// </summary>
    private async ValueTask rqcworker_Invalidate(ArraySegment<InvalidateReq> items)
    {
        await Parallel.ForEachAsync(items.GroupBy(i => (i.QSpaceId, i.ServiceName, i.CacheName)), async (group, _ct) =>
        {
            try
            {
                var (qSpaceId, serviceNameNorm, cacheName) = group.Key;

                await Registry.SystemFiberMQ.BroadcastCallAsync(
                                    API.Internal.Fiber.AppBus.Constants.ExchangeName_DistributedCache_Announcements,
                                    Registry.SystemFiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                                    new InvalidationEvent.Request()
                                    {
                                        CacheName = cacheName,
                                        Scope = serviceNameNorm == null ? SDK.GlowAppScope.QuantumSpace : SDK.GlowAppScope.Service,
                                        Keys = group.Select(e => new InvalidationEvent.Request.KeyTimestampTuple() { Key = e.Key, NewTimestamp = e.NewTimestamp }).ToList(),
                                    }, _ct);
            }
            catch { }
        });
    }

    /// <summary>
    /// Row id and sliding expiration in seconds, as read by the touch worker.
    /// </summary>
    private sealed record itemsToTouch(long id, int slidingexp) { }
    private sealed record itemsToIncrement(long id) { }

    /// <summary>
    /// For each slot in the batch, it reads which of the queued ids still exist and have a sliding
    /// expiration. Duplicates collapse through ToHashSet. The lookups run one slot at a time on one
    /// context, and the resulting groups are then updated through ParallelEx.AsyncConsumption.
    /// </summary>
    private async ValueTask rqcworker_Touch(ArraySegment<(int, long)> items)
    {
        var result = new List<(int slotId, List<itemsToTouch> items)>();
        var groups = items.GroupBy(i => i.Item1);

        await using (var db = Registry.DB_AppData.GetDB())
        {
            foreach (var group in groups)
            {
                var slotId = group.Key;
                var ids = group.Select(i => i.Item2).ToHashSet();
                var sw = db.GetAppCacheEntries(slotId).Where(e => ids.Contains(e.Id)
                                && e.SlidingExpirationSeconds != null);

                var qry = await sw
                    .Select(e => new itemsToTouch(e.Id, e.SlidingExpirationSeconds ?? 0))
                    .AsNoTracking()
                    .ToListAsync();

                result.Add((slotId, qry));
            }
        }

        await ParallelEx.AsyncConsumption(result, ProcessTouchGroupAsync, true);
    }


    /// <summary>
    /// Groups the queued increments by slot and applies each group through
    /// ProcessIncrementGroupAsync.
    /// </summary>
    private async ValueTask rqcworker_Increment(ArraySegment<(int, long, long)> items)
    {
        await ParallelEx.AsyncConsumption(items.GroupBy(i => i.Item1), ProcessIncrementGroupAsync, true);
    }

    /// <summary>
    /// Moves the sliding deadline of each entry of one slot to now plus its sliding expiration
    /// (milliseconds since TimestampSerializationEpoch, as the cleanup worker compares).
    /// </summary>
    private async Task ProcessTouchGroupAsync((int slotId, List<itemsToTouch> items) group)
    {
        // Groups with no matching rows skip opening a context.
        if (group.items.Count == 0)
            return;

        try
        {
            await using var db = Registry.DB_AppData.GetDB();
            var now = (long)(DateTime.UtcNow - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;

            // Entries that share a sliding duration get one bulk update. For ids 7 and 9, both
            // with 60 s, at a now of 1,000,000 ms, the new deadline is 1,060,000.
            foreach (var byExp in group.items.GroupBy(i => i.slidingexp))
            {
                var ids = byExp.Select(i => i.id).ToList();
                var newDeadline = now + byExp.Key * 1000L;

                await db.GetAppCacheEntries(group.slotId)!
                    .Where(e => ids.Contains(e.Id))
                    .ExecuteUpdateAsync(setters => setters.SetProperty(e => e.SlidingExpirationAt, newDeadline));
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "failed to touch distributed cache entries");
        }
    }

    /// <summary>
    /// Adds the queued deltas of one slot to the stored numbers, one update per entry.
    /// </summary>
    private async Task ProcessIncrementGroupAsync(IGrouping<int, (int, long, long)> group)
    {
        try
        {
            await using var db = Registry.DB_AppData.GetDB();

            // Deltas are summed per id, so +1, +1 and -5 queued for id 42 become one update adding
            // -3. An exception stops the rest of the group, and the updates already run stay
            // applied.
            foreach (var byId in group.GroupBy(i => i.Item2))
            {
                var id = byId.Key;
                var delta = byId.Sum(i => i.Item3);

                // The addition runs in SQL, so concurrent updates from other nodes are not
                // overwritten by a value read earlier.
                await db.GetAppCacheEntries(group.Key)!
                    .Where(e => e.Id == id)
                    .ExecuteUpdateAsync(setters => setters
                        .SetProperty(e => e.Value_Number, e => e.Value_Number + delta)
                        .SetProperty(e => e.EditAt, DateTime.UtcNow));
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "failed to increment distributed cache entries");
        }
    }

    /// <summary>
    /// Returns null when this node has never created the local cache for this key.
    /// </summary>
    public CacheMetadata? GetCacheMetadata(long qSpaceId, string serviceName, string cacheName)
    {
        var serviceNameNorm = serviceName?.ToLowerInvariant();
        var cacheKey = new LocalCacheKey(qSpaceId, serviceNameNorm, cacheName);

        return Metadata.TryGetOrDefault(cacheKey);
    }

    /// <summary>
    /// Uses one context for every quantum space. A failure in one space is swallowed so the others
    /// still get cleaned, and cancellation is checked between spaces.
    /// </summary>
    private async ValueTask periodicWorker_CleanupDB_Handler(CancellationToken cancellationToken)
    {
        await using var db = Registry.DB_AppData.GetDB();

        foreach (var (qSpaceId, qSpace) in Registry.QuantumSpaces)
        {
            try
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                var slotId = qSpace.SlotId;
                if (slotId is null)
                    continue;

                var sw = db.GetAppCacheEntries(slotId.Value);

                // Backdated by one second, so a row is deleted only once it is more than a second
                // past a deadline. This matches the tolerance in ListKeys.
                var now = (long)(DateTime.UtcNow.AddSeconds(-1) - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;

                await sw.Where(e => (e.AbsoluteExpirationAt != null
                            && now > e.AbsoluteExpirationAt)
                            || (e.SlidingExpirationAt != null
                            && now > e.SlidingExpirationAt))
                        .ExecuteDeleteAsync(cancellationToken);
            }
            catch { }
        }
    }

    /// <summary>
    /// Swaps each counter to zero atomically, so increments that land between reading and resetting
    /// are kept for the next sample. Byte totals become KiB by integer division; 5000 bytes gives
    /// 4.
    /// </summary>
    private async ValueTask periodicWorker_Metrics_Handler(CancellationToken cancellationToken)
    {
        var now = DateTime.UtcNow;

        foreach (var (_, metadata) in Metadata)
        {
            var sample = new CacheMetadata.MetricsSample()
            {
                Timestamp = now,
                Writes = Interlocked.Exchange(ref metadata.Metrics_Writes, 0),
                Reads = Interlocked.Exchange(ref metadata.Metrics_Reads, 0),
                DataRead = (ulong)Interlocked.Exchange(ref metadata.Metrics_DataRead, 0) / 1024,
                DataWrite = (ulong)Interlocked.Exchange(ref metadata.Metrics_DataWrite, 0) / 1024,
            };

            metadata.MetricsLog.PushFront(sample);
        }
    }

    /// <summary>
    /// Stops only the cleanup worker; the metrics worker and the request queues are left running.
    /// </summary>
    public async Task StopAsync()
    {
        periodicWorker_DBCleanup.Stop();
    }
}

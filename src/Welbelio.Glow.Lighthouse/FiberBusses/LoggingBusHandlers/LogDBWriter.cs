/*
 * Receives logging-bus batch requests for one quantum space and moves them through a chain of
 * queued consumers toward the logging database. EnqueueAsync hands each request to
 * rqc_BatchUnwrap, whose worker splits the batch into single messages and routes each one to one
 * of four rqc_LogProcessor queues, chosen from bits of the ray nonce. LogEntry records that reach
 * rqc_LogEntryDBWriter are bulk-inserted together with their properties, and rqc_RayUpdateRequest
 * batches load existing rays by id and save the changes made to them. Static compiled EF queries
 * and fixed-size memo caches look up string-table ids by (Hashcode1, Hashcode2) pairs. Regex
 * patterns for addresses, emails, phones, card numbers and GUIDs each come with a weak-keyed
 * cache, and the IsDisposed flag stops new work at both entry points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse;
using static Welbelio.Glow.Lighthouse.Helpers;
using Welbelio.Glow.SDK;

using Microsoft.EntityFrameworkCore;

using Welbelio.Glow.Lighthouse.LoggingDatabase;

using Request = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.Request;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;
using EFCore.BulkExtensions;
using Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;
namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers
{
  /// <summary>
  /// MySQL-optimized parallel batch log processing
  /// Uses BULK INSERT for high performance
  /// </summary>
  sealed partial class LogDBWriter : IDisposable
  {
    #region SimpleStrongObjectRecyclerCaches
    /// <summary>
    /// Static pools shared by every writer instance. Each pool is built with a delegate that
    /// empties its object (Clear, or cachedProcessingSets.Reset), so a pooled collection is handed
    /// back in an empty state.
    /// </summary>
    private static Constructor0_Disposable0_Resetter1<cachedProcessingSets> cache_ProcessSets = new(cachedProcessingSets.Reset);
    private static Constructor0_Disposable0_Resetter1<List<LogEntry>> cache_Logs = new(l => l.Clear());
    /// <summary>
    /// RayUpdateRequestWorker uses this set to collect a batch's nonces for a single Contains
    /// query. Adding the same nonce twice leaves one entry.
    /// </summary>
    private static Constructor0_Disposable0_Resetter1<HashSet<long>> cache_Hashset_Int64 = new(h => h.Clear());
    /// <summary>
    /// logEntryWriterWorker uses this list to gather the properties of every entry in a batch, so
    /// they can be written with one bulk insert.
    /// </summary>
    private static Constructor0_Disposable0_Resetter1<List<LogEntryProperty>> cache_List_LogEntryProperty = new(l => l.Clear());
    #endregion

    #region rqc_LogProcessor - 4 buckets
    /// <summary>
    /// The mask only works because the count is a power of two. For example, nonce 13 (0b1101)
    /// &amp; 3 gives bucket 1.
    /// </summary>
    private const int LogProcessorBucketCount = 4;
    private const int LogProcessorBucketMask = LogProcessorBucketCount - 1; // 3 (0b11)
    /// <summary>
    /// One queue per bucket. Messages whose nonce bits map to the same bucket always land in the
    /// same queue.
    /// </summary>
    private readonly RequestQueueConsumer<(string EntityId, string EntityType, string ServiceName, LogMsgBatch.LogMsg Request)>[] rqc_LogProcessor;

    // BULK: Shared bulk configuration (reused for all inserts)
    private static readonly BulkConfig bulkConfig_WithIdentity = new BulkConfig
    {
      BatchSize = 4096,
      BulkCopyTimeout = 600,
      SetOutputIdentity = true,
      PreserveInsertOrder = true,
      UseTempDB = false,
    };

    // Compiled queries for StringId lookups
    static readonly Func<dbLoggingSchemaContext, bool, string, string, string, string, string, Task<int?>>
        _efcompiled_GetMetadataId =
        EF.CompileAsyncQuery(
            (dbLoggingSchemaContext db, bool isOrphan, string serviceName, string moduleName, string actionName, string entityType, string entityId)
                => db.LogEntryMetadata
                    .Where(f => f.IsOrphan == isOrphan)
                    .Where(f => f.ServiceName == serviceName)
                    .Where(f => f.ModuleName == moduleName)
                    .Where(f => f.ActionName == actionName)
                    .Where(f => f.EntityType == entityType)
                    .Where(f => f.EntityId == entityId)
                    .Select(f => (int?)f.Id)
                    .SingleOrDefault());

    /// <summary>
    /// SingleOrDefault returns null when no row matches the (Hashcode1, Hashcode2) pair and throws when
    /// more than one row matches. The int?/long? result type follows each table's Id type.
    /// </summary>
    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsCategory =
    EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
        db.StringsCategory.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    /// <summary>
    /// Same (Hashcode1, Hashcode2) lookup as above. The state, exception, message and
    /// property-value tables yield long? ids and the rest yield int?, matching the value types of
    /// the memo caches of the same name further down.
    /// </summary>
    static readonly Func<dbLoggingSchemaContext, long, long, Task<long?>> _efcompiled_getStringId_StringsState =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsState.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (long?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsStateType =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsStateType.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<long?>> _efcompiled_getStringId_StringsException =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsException.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (long?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<long?>> _efcompiled_getStringId_StringsMessage =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsMessage.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (long?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsEntryProtocol =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsEntryProtocol.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsEntryResource =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsEntryResource.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsExitResult =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsExitResult.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsTag =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsTag.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsRouteLookup =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsRouteLookup.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsAppData =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsAppData.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<int?>> _efcompiled_getStringId_StringsPropertyKey =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsPropertyKey.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (int?)x.Id).SingleOrDefault());

    static readonly Func<dbLoggingSchemaContext, long, long, Task<long?>> _efcompiled_getStringId_StringsPropertyValue =
        EF.CompileAsyncQuery((dbLoggingSchemaContext db, long xnonce, long nonce) =>
            db.StringsPropertyValue.Where(x => x.Hashcode1 == xnonce && x.Hashcode2 == nonce).Select(x => (long?)x.Id).SingleOrDefault());

    /// <summary>
    /// Per-instance caches holding up to 4096 entries each, unlike the static memo caches below,
    /// which every writer shares.
    /// </summary>
    private readonly FixedSizeCache<StringKeyCodes, long> memCache_RayId = new FixedSizeCache<StringKeyCodes, long>(4096);
    private readonly FixedSizeCacheSet<StringKeyCodes> memCache_DeletedRays = new FixedSizeCacheSet<StringKeyCodes>(4096);
    #endregion

    #region PPI Filtering
    private readonly QuantumSpaceInfo qSpace;
    private readonly long qSpaceId;
    /// <summary>
    /// Stays -1 until assigned elsewhere. RayUpdateRequestWorker passes it to GetLogRays to scope
    /// its ray query.
    /// </summary>
    private int LoggingSlotId = -1;
    /// <summary>
    /// createLogEntry and CreateRay cast these factory results with `as`. A factory whose object
    /// does not derive from LogEntry or LogRay therefore fails with a NullReferenceException on the
    /// first field assignment.
    /// </summary>
    private Func<object> LogRayFactory;
    private Func<object> LogEntryFactory;
    private Func<object> LogEntryPropertyFactory;
    /// <summary>
    /// LogEntryType and LogEntryPropertyType are passed as the `type` argument of BulkInsertAsync,
    /// so the bulk insert maps the runtime entity type instead of the generic base.
    /// </summary>
    private Type LogRayType;
    private Type LogEntryType;
    private Type LogEntryPropertyType;

    /// <summary>
    /// Matches four dot-separated groups of one to three digits, such as 192.168.0.1. Like the
    /// other patterns here, a match that runs longer than 2000 ms throws
    /// RegexMatchTimeoutException.
    /// </summary>
    [GeneratedRegex(@"\b(?:\d{1,3}\.){3}\d{1,3}\b", RegexOptions.IgnoreCase, matchTimeoutMilliseconds: 2000)]
    private static partial Regex RegexIPv4();

    /// <summary>
    /// Only the full eight-group form matches. A compressed address such as fe80::1 has no match
    /// with this pattern.
    /// </summary>
    [GeneratedRegex(@"\b(?:[0-9a-fA-F]{1,4}:){7}[0-9a-fA-F]{1,4}\b", RegexOptions.IgnoreCase, matchTimeoutMilliseconds: 2000)]
    private static partial Regex RegexIPv6();

    [GeneratedRegex(@"([a-zA-Z0-9_\.-]+)@([\da-zA-Z\.-]+)\.([a-zA-Z\.]{2,6})", RegexOptions.IgnoreCase, matchTimeoutMilliseconds: 2000)]
    private static partial Regex RegexEmail();

    /// <summary>
    /// Matches ten digits grouped 3-3-4 with optional brackets, spaces, dots or hyphens, plus an
    /// optional +1 or +NN prefix. For example, (555) 123-4567 matches.
    /// </summary>
    [GeneratedRegex(@"\b(\+\d{1,2}\s?)?1?\-?\.?\s?\(?\d{3}\)?[\s.-]?\d{3}[\s.-]?\d{4}\b", RegexOptions.IgnoreCase, matchTimeoutMilliseconds: 2000)]
    private static partial Regex RegexTelephone();

    /// <summary>
    /// Matches sixteen digits in four groups of four, optionally separated by single spaces or
    /// hyphens, such as 1234-5678-9012-3456.
    /// </summary>
    [GeneratedRegex(@"\b\d{4}(?:[\s-]?\d{4}){3}\b", RegexOptions.IgnoreCase, matchTimeoutMilliseconds: 2000)]
    private static partial Regex RegexCreditCard();

    /// <summary>
    /// Matches the 8-4-4-4-12 hex layout. IgnoreCase lets lowercase hex match even though the class
    /// lists only A-F.
    /// </summary>
    [GeneratedRegex(@"\b[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12}\b", RegexOptions.IgnoreCase | RegexOptions.Compiled, matchTimeoutMilliseconds: 2000)]
    private static partial Regex RegexGUID();

    /// <summary>
    /// ConditionalWeakTable keys by string instance, not by value. Two equal strings from different
    /// instances get separate entries, and an entry is dropped once its key string is collected.
    /// </summary>
    private static ConditionalWeakTable<string, string> ppi_filtering_cache_IPv4 = new();
    private static ConditionalWeakTable<string, string> ppi_filtering_cache_IPv6 = new();
    private static ConditionalWeakTable<string, string> ppi_filtering_cache_Email = new();
    private static ConditionalWeakTable<string, string> ppi_filtering_cache_Telephone = new();
    private static ConditionalWeakTable<string, string> ppi_filtering_cache_CreditCard = new();
    private static ConditionalWeakTable<string, string> ppi_filtering_cache_GUID = new();
    /// <summary>
    /// The last PIIHandlingModes values seen for emails, phones, credit cards and sources, stored
    /// as one tuple.
    /// </summary>
    private (PIIHandlingModes Email, PIIHandlingModes Phones, PIIHandlingModes CreditCards, PIIHandlingModes Sources) _lastKnownPPIPolicy;
    #endregion

    #region lifecycle
    /// <summary>
    /// Checked by EnqueueAsync and worker_BatchUnwrap. Once it is set, new requests and queued
    /// batches are dropped without an error.
    /// </summary>
    public bool IsDisposed;

    private readonly AsyncLocker newRayWriteLocker = new AsyncLocker();

    // 1. rqc_BatchUnwrap        = Producer, unwraps the fiber batch into individual entries

    private readonly ParallelRequestQueueConsumer<(string EntityId, string EntityType, string ServiceName, Request Request)> rqc_BatchUnwrap;

    // 2. rqc_RayUpdateRequest   = Parallel[4] consumers which update existing Rays

    private readonly RequestQueueConsumer<(long Nonce, rayIdReqInfo Info)>[] rqc_RayUpdateRequest;

    // 3. rqc_LogProcessor       = Parallel[4] consumers which collect the logs

    // 4. rqc_logEntryDBWriter   = Parallel consumers which write the log entries in bulk to the DB

    private readonly ParallelRequestQueueConsumer<LogEntry> rqc_LogEntryDBWriter;

    #endregion

    #region constructor
    /// <summary>
    /// Builds every queue of the pipeline up front. Nothing is enqueued until EnqueueAsync is
    /// called.
    /// </summary>
    public LogDBWriter(QuantumSpaceInfo qSpace)
    {
      this.qSpace = qSpace;
      this.qSpaceId = qSpace.Id;

      //Queue & worker for turning requests to logMsg requests
      rqc_BatchUnwrap = new(worker_BatchUnwrap,
        Consumers: (Environment.ProcessorCount * 2).Clamp(1, 4),
        MaxQueuedRequests: 1024,
        floodingProtection: RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer
      );

      //Logs Processor
      rqc_LogProcessor = new RequestQueueConsumer<(string, string, string, LogMsgBatch.LogMsg)>[4];
      // Each processor queue holds up to 65536 messages and hands worker_LogProcessor batches of
      // up to 4096. The unwrap stage above uses ProcessorCount*2 consumers clamped to 1..4, so 1
      // CPU gives 2 and 2 or more CPUs give 4.
      for (int i = 0; i < 4; i++)
      {
        rqc_LogProcessor[i] = new RequestQueueConsumer<(string EntityId, string EntityType, string ServiceName, LogMsgBatch.LogMsg Request)>(
          BatchRequestHandler: worker_LogProcessor,
          MaxQueuedRequests: 65536,
          floodingProtection: RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer,
          BatchMaxItemCount: 4096
        );
      }

      //Log Database Writer
      rqc_LogEntryDBWriter = new ParallelRequestQueueConsumer<LogEntry>(
        logEntryWriterWorker,
        (Environment.ProcessorCount * 2).Clamp(1, 8),
        MaxQueuedRequests: 131072,
        RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer,
        false,
        BatchMaxItemCount: 8192
      );

      //Ray updaters
      rqc_RayUpdateRequest = new RequestQueueConsumer<(long Nonce, rayIdReqInfo Info)>[4];
      // The writer stage above uses ProcessorCount*2 consumers clamped to 1..8, so 4 CPUs give 8,
      // with batches of up to 8192 entries. The ray update queues copy the processor layout: four
      // queues, 65536 capacity and batches of up to 4096.
      for (int i = 0; i < 4; i++)
      {
        rqc_RayUpdateRequest[i] = new RequestQueueConsumer<(long Nonce, rayIdReqInfo Info)>(
        RayUpdateRequestWorker,
        MaxQueuedRequests: 65536,
        floodingProtection: RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer,
        BatchMaxItemCount: 4096
        );
      }
    }
    #endregion

    #region nonce buckets
    /// <summary>
    /// Computes a bucket index from the lowest bits of a nonce
    /// </summary>
    /// <param name="nonce">32-bit nonce value</param>
    /// <returns>Bucket index in range [0, LogProcessorBucketCount)</returns>
    private static int computeBucket(int nonce)
    {
      // Use lower bits for fast distribution
      return (nonce & LogProcessorBucketMask);
    }

    /// <summary>
    /// Computes a bucket index from the lowest bits of a long nonce
    /// </summary>
    /// <param name="nonce">64-bit nonce value</param>
    /// <returns>Bucket index in range [0, LogProcessorBucketCount)</returns>
    private static int computeBucket(long nonce)
    {
      // Use lower bits for fast distribution
      return (int)(nonce & LogProcessorBucketMask);
    }

    /// <summary>
    /// Computes a bucket index from the lowest bits of an unsigned long nonce
    /// </summary>
    /// <param name="nonce">64-bit unsigned nonce value</param>
    /// <returns>Bucket index in range [0, LogProcessorBucketCount)</returns>
    private static int computeBucket(ulong nonce)
    {
      // Use lower bits for fast distribution
      return (int)(nonce & LogProcessorBucketMask);
    }


    /// <summary>
    /// Computes bucket index from PhotonId nonce for per-Uow distribution
    /// </summary>
    /// <param name="photonId">PhotonId containing nonce data</param>
    /// <returns>Bucket index in range [0, LogProcessorBucketCount)</returns>
    private static int computeBucket(PhotonId photonId)
        => unchecked((int)(photonId.RayId.Nonce2 & 3));

    /// <summary>
    /// Computes bucket index from RayId nonce for processor-based distribution
    /// </summary>
    /// <param name="rayId">rayId containing nonce data</param>
    /// <returns>Bucket index in range [0, LogProcessorBucketCount)</returns>
    private static int computeBucket(RayId rayId)
        => unchecked(((int)rayId.Nonce2 & 3));

    /// <summary>
    /// Computes a bucket index from ray ID string using last character
    /// </summary>
    /// <param name="rayId">Ray ID string</param>
    /// <returns>Bucket index in range [0, LogProcessorBucketCount)</returns>
    private static int computeBucket(string rayId)
    {
      // Use last character hash for consistent bucket assignment
      return rayId[rayId.Length - 1].GetHashCode() & LogProcessorBucketMask;
    }
    #endregion

    #region Enqueue
    /// <summary>
    /// After disposal this returns a completed ValueTask and discards the request, so callers
    /// cannot tell it was dropped.
    /// </summary>
    public ValueTask EnqueueAsync(string EntityId, string EntityType, string ServiceName, Request request)
    {
      if (IsDisposed) return default;      
      return rqc_BatchUnwrap.EnqueueAsync((EntityId, EntityType, ServiceName, request));
    }

    private async ValueTask worker_BatchUnwrap((string EntityId, string EntityType, string ServiceName, Request Request) item)
    {
      // Without an assigned slot id the whole request is dropped, not requeued.
      if (!qSpace.SlotId.HasValue || IsDisposed) return;
      // Counts one per unwrapped request, not per message.
      MathTools.ApproximatedCount(ref this.qSpace.Metrics_RequestCounter);

      var rqc_LogProcessors = rqc_LogProcessor;

      // A null or empty batch is ignored but still counted above.
      if (item.Request.Batch != null && item.Request.Batch.Count > 0)
      {
        // The bucket comes from bits 8 and 9 of Nonce2. For example, Nonce2 0x2A5 >> 8 is 0x2, and
        // 0x2 & 3 gives bucket 2. Each message is awaited in turn, so messages keep their batch
        // order within each queue.
        foreach (var batch in item.Request.Batch)
        {
          // Compute processor bucket from the ray nonce
          var bucket = computeBucket(batch.PhotonId.RayId.Nonce2 >> 8);

          // Enqueue to the LogProcessor that handles this bucket
          await rqc_LogProcessors[bucket].EnqueueAsync((item.EntityId, item.EntityType, item.ServiceName, batch));
        }
      }
    }
    #endregion

    #region workers

    /// <summary>
    /// Collects every property, bulk-inserts the entries with identity output, copies the new entry
    /// ids onto their properties, then bulk-inserts the properties. When bulk operations are
    /// disabled, it falls back to AddRange plus SaveChanges.
    /// </summary>
    private async ValueTask logEntryWriterWorker(ArraySegment<LogEntry> logs)
    {          
      // One pooled list per call. The finally block at the end always returns it to the pool.
      var cache_list_properties = cache_List_LogEntryProperty.GetRawObject();
      try
      {
        foreach (var entry in logs)
        {
          if (entry.Properties != null)
          {
            foreach (var property in entry.Properties)
            {
              // The ray id is copied from the entry before anything is inserted, so every property
              // carries the RayId of its owning entry.
              property.LogRayId = entry.RayId;
              cache_list_properties.Add(property);
            }
          }
        }

        // A no-tracking context is used for writing. The finally block disposes it even when an
        // insert throws.
        var db = Registry.DB_Logging.GetDB_NoTracking();
        try
        {
          // Use BULK INSERT for maximum performance

          if (!Registry.Configs.LoggingDatabase.DisableBulkOperations)
          {
            // Optimize context for bulk write
            await OptimizeDBContextForWrite(db);
            
            // SetOutputIdentity writes the database-assigned Id back into each entry, and
            // PreserveInsertOrder keeps those ids matched to the right objects. The loop below
            // depends on both.
            await db.BulkInsertAsync<LogEntry>(
              logs,
              bulkConfig_WithIdentity, type: LogEntryType);

            // Connect child records (need entry IDs from database!)
            foreach (var log in logs)
            {
              if (log.Properties != null)
              {
                foreach (var prop in log.Properties)
                {
                  // The pooled list holds these same property objects, so setting LogEntryId here
                  // also updates the items inserted on the next line.
                  prop.LogEntryId = log.Id; // Now has DB-assigned ID
                }
              }
            }

            // No config is passed here, so property ids are not read back.
            await db.BulkInsertAsync<LogEntryProperty>(cache_list_properties, type: LogEntryPropertyType);
          }  
          else
          {
            await OptimizeDBContextForWrite(db);
            // This branch is taken when the setting is already on, including after the catch below
            // has switched it on.
            await db.AddRangeAsync(logs);
            await db.SaveChangesAsync();
          }

        }
        finally
        {
          await db.DisposeAsync();
        }
      }
      catch (Exception ex)
      {
        // Any failure drops the whole batch. Global string caches are cleared at most once per
        // errCleanupMonitor interval of 5 minutes.
        if (errCleanupMonitor.CheckAndTimestampLocked(TimespanEx.GetTimeStamp()))
          CleanupGlobalStringCaches();

        // Server does not allow bulk loading, switch to regular inserts
        if (ex.Message != null && (ex.Message.Contains("Loading local data is disabled") || ex.Message.Contains("AllowLoadLocalInfile")))
          Registry.Configs.LoggingDatabase.DisableBulkOperations = true;

        // The 100 ms pause delays completion of this call before the consumer moves on.
        await Task.Delay(100);
      }
      finally
      {
        cache_List_LogEntryProperty.Recycle(cache_list_properties);
      }
    }

    /// <summary>
    /// Static, so all writer instances share one cleanup interval.
    /// </summary>
    private static readonly IntervalMonitor errCleanupMonitor = new(TimeSpan.FromMinutes(5));
    // Global Buckets: 4
    private async ValueTask RayUpdateRequestWorker(ArraySegment<(long Nonce, rayIdReqInfo Info)> items)
    {
      // UpdateDBRay modifies the loaded ray objects, and SaveChangesAsync on this same context
      // persists those changes.
      var db = Registry.DB_Logging.GetDB();
      try
      {
        var query = db.GetLogRays(this.LoggingSlotId);

        // Duplicate nonces in a batch collapse into one entry, so each ray is loaded once.
        var ids = cache_Hashset_Int64.GetRawObject();
        foreach(var item in items)        
          ids.Add(item.Nonce);
        
        // A single query loads every requested ray, keyed by Id.
        var rays = await query.Where(r => ids.Contains(r.Id)).ToDictionaryAsync(r => r.Id);
        // The query has already run, so the set can go back to the pool before the loop.
        cache_Hashset_Int64.Recycle(ids);

        foreach (var (Nonce, info) in items)
        {
          // Nonces with no matching ray in this slot are skipped. A nonce that appears twice
          // applies both updates, in order, to the same ray object.
          if (!rays.TryGetValue(Nonce, out var ray)) continue; // Ray does not exist

          UpdateDBRay(ray, info);
        }
        try
        {
          await db.SaveChangesAsync();
        }
        catch
        {
          // A failed save clears the global string caches and drops the whole batch of updates.
          // The finally block still disposes the context.
          CleanupGlobalStringCaches();
          return;
        }
      }
      finally
      {
        await db.DisposeAsync();
      }
    }
    #endregion

    #region record factory
    /// <summary>
    /// Builds an unsaved entry from one message. Its Id stays unset until the bulk insert returns
    /// it.
    /// </summary>
    private LogEntry createLogEntry(long rayId, 
                                    int metadataId,
                                    LogMsgBatch.LogMsg e)
    {    
      var entry = LogEntryFactory() as LogEntry;

      entry.RayId = rayId;
      entry.MetadataId = metadataId;
      // OperationId is null when the message has no EntryInfo. Scope and EventId are dereferenced
      // directly, so they must not be null.
      entry.OperationId = e.EntryInfo?.OperationId;
      entry.Flags = e.Flags;
      entry.PhotonId_Nonce = e.PhotonId.Nonce;
      entry.TimestampTicks = e.TimestampTicks;
      entry.LogLevel = e.LogLevel;
      entry.Scope_Id = e.Scope.Id;
      entry.Scope_ParentId = e.Scope.ParentId;
      // Scope value and event name pass through Clamp with the entity's max-length constants and a
      // "..." marker.
      entry.Scope_Value = e.Scope.Value.Clamp(LogEntry.MaxLength_ScopeValue, "...");
      entry.Event_Id = e.EventId.Id;
      entry.Event_Name = e.EventId.Name.Clamp(LogEntry.MaxLength_EventName, "...");

      return entry;
    }

    /// <summary>
    /// Builds an unsaved ray from collected request info and a deployment id.
    /// </summary>
    private LogRay CreateRay(string rayIdStr, long deploymentId, rayIdReqInfo info)
    {
      LogRay log = null;
      //normalize it
      var rayId = rayIdStr.Trim().ToLowerInvariant();

      log = LogRayFactory() as LogRay;
      log.ClientId = info.clientId;
      // IsRaw is always added on top of the incoming flags.
      log.Flags = RayLogFlags.IsRaw | info.flags;
      // IsOrphan mirrors the IsOrphan bit of the incoming flags, so the column and the flag agree.
      log.IsOrphan = info.flags.HasFlag(RayLogFlags.IsOrphan);
      log.RayId = rayId;
      log.TimestampTicks = info.timestampTicks;
      log.LogLevel = info.logLevel;
      log.DeploymentId = deploymentId;
      log.TagId = info.tagId;
      // A null source IP stays null. Otherwise it is clamped to MaxLength_SourceIP.
      log.SourceIP = info.sourceip?.Clamp(LogRay.MaxLength_SourceIP);
      log.LogEntriesCount = info.count;
      log.App_UserIdId = info.app_UserId;
      log.App_UserNameId = info.app_UserName;
      log.App_UserEmailId = info.app_UserEmail;

      // All three route lookups go through addLookup with the same false argument.
      addLookup(info.RouteLookup1, log, false);
      addLookup(info.RouteLookup2, log, false);
      addLookup(info.RouteLookup3, log, false);

      // When hasEntryInfo is false, the entry fields keep the defaults from the factory object.
      if (info.hasEntryInfo)
      {
        log.Entry_ProtocolId = info.entry_ProtocolId;
        log.Entry_ResourceId = info.entry_ResourceId;
        log.Entry_Method = info.entry_Method.ToMethods2();
      }

      // Exit fields are copied only when hasExitInfo is set.
      if (info.hasExitInfo)
      {
        log.Exit_ResultCode = info.exit_ResultCode;
        log.Exit_ResultId = info.exit_ResultId;
        log.Exit_ProcessingDuration = info.exit_ProcessingDuration;
        log.Exit_TotalDuration = info.exit_TotalDuration;
      }
      return log;
    }
    #endregion

    #region string processor
    /// <summary>
    /// A static thread-safe dictionary keyed by (ClientId, Method, SrcIP) and shared by all
    /// instances. It starts empty via the collection expression.
    /// </summary>
    private static readonly DictionaryTS<(string ClientId, string Method, string SrcIP), string> routeLookupStringCache = [];
    #endregion


    #region nonce memoization caches
    /// <summary>
    /// These memo caches are static, so every writer instance shares them. Capacities range from 32
    /// for categories to 4096 for states, state types, exceptions and messages.
    /// </summary>
    private static readonly FixedSizeCache<Metadata, int?> memCache_MetadataId = new (512);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringCategoryId = new (32);
    private static readonly FixedSizeCache<StringKeyCodes, long?> memCache_StringStateId = new (4096);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringStateTypeId = new (4096);
    private static readonly FixedSizeCache<StringKeyCodes, long?> memCache_StringExceptionId = new (4096);
    private static readonly FixedSizeCache<StringKeyCodes, long?> memCache_StringMessageId = new (4096);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringEntryProtocolId = new (512);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringEntryResourceId = new (512);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringExitResultId = new (512);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringTagId = new (512);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringRouteLookupId = new (512);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringAppDataId = new (256);
    private static readonly FixedSizeCache<StringKeyCodes, int?> memCache_StringPropertyKeyId = new (512);
    private static readonly FixedSizeCache<StringKeyCodes, long?> memCache_StringPropertyValueId = new (1024);
  #endregion
  #region LOOKUP_CACHES
  /// <summary>
  /// Each LookupSet holds up to 500 values. Category and the three app-user sets compare ignoring
  /// case, while client id, source IP and tag use the set's default comparer.
  /// </summary>
  public readonly LatestSet<string> LatestSet_ClientId = new LatestSet<string>(500);
  public readonly LatestSet<string> LatestSet_SourceIP = new LatestSet<string>(500);
  public readonly LatestSet<string> LatestSet_RayTag   = new LatestSet<string>(500);
  public readonly LatestSet<string> LatestSet_Category = new LatestSet<string>(500,StringComparer.OrdinalIgnoreCase);
  public readonly LatestSet<string> LatestSet_AppUserId = new LatestSet<string>(500, StringComparer.OrdinalIgnoreCase);
  public readonly LatestSet<string> LatestSet_AppUserName = new LatestSet<string>(500, StringComparer.OrdinalIgnoreCase);
  public readonly LatestSet<string> LatestSet_AppUserEmail = new LatestSet<string>(500, StringComparer.OrdinalIgnoreCase);
  #endregion
  }
}

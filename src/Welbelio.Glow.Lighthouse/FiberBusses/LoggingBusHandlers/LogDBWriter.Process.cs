/*
 * Resolves a batch of log messages into database ids and hands the finished log rows to the
 * log-entry writer. ProcessLogBatch binds the slot's entity types once, reads the space's PII
 * handling modes through a five-second query cache, and filters items when any mode is set.
 * BatchCounters.EnqueueLogMessage then turns each item into log rows that carry pseudo ids, and
 * records every distinct string, metadata key and ray it needs in request maps. Those keys are
 * resolved through the cached lookups, unknown rays are inserted with a retry loop guarded by
 * newRayWriteLocker, and ResolvePseudoIds writes the real ids into the logs. Per-batch state lives
 * in collections leased from cache_ProcessSets and cache_Logs, while the memCache fields and
 * _lastKnownPPIPolicy persist across calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;
using EFCore.BulkExtensions;

using EFCoreSecondLevelCacheInterceptor;

using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Fiber.LoggingBus;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;
using Welbelio;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers
{
    internal sealed partial class LogDBWriter : IDisposable
    {
        /// <summary>
        /// Each tuple carries the ray id, category and state strings alongside the message. The
        /// call returns without doing work when the list is empty, the writer is disposed, qSpace
        /// has no SlotId, or any of the three entity factories is missing. The awaited steps run
        /// one after another; only FilterPii, EnqueueLogMessage and ResolvePseudoIds fan out with
        /// Parallel.ForEach.
        /// </summary>
        public async Task ProcessLogBatch(List<(string rayId, string category, string state, LogMsgBatch.LogMsg msg)> items)
        {
            // BatchCounters holds the request maps, pseudo-id counters and statistics that the
            // parallel callbacks share. Writer gives those callbacks a way back to this instance.
            var counters = new BatchCounters();
            counters.Writer = this;
            // This local comes from qSpace.DeploymentId, with 0 when that is null, and it is the
            // value CreateRay receives. The PPI query below filters on the field this.qSpaceId
            // instead, so the two are not interchangeable.
            long qSpaceId = qSpace.DeploymentId ?? 0;
            // The guard comes after counters is built, so an empty batch, or one that arrives
            // after disposal, still allocates one BatchCounters but never reaches the database.
            if (items.Count == 0 || IsDisposed) return;

            // Without a SlotId nothing below runs and the batch is dropped without an error.
            if (qSpace.SlotId != null)
            {
                // -1 means the slot has not been bound yet. LoggingSlotId is assigned before the
                // types are checked, so the type lookup runs at most once per instance, even when
                // it returns null.
                if (LoggingSlotId == -1)
                {
                    LoggingSlotId = qSpace.SlotId.Value;
                    
                    var slotId = LoggingSlotId;
                    // The schema context supplies the entity types for this slot. The ray and
                    // entry types must both be non-null before any factory is assigned.
                    var log = dbLoggingSchemaContext.GetLogRayType(slotId);
                    var entry = dbLoggingSchemaContext.GetLogEntryType(slotId);
                    var prop = dbLoggingSchemaContext.GetLogEntryPropertyType(slotId);

                    if (log != null && entry != null)
                    {
                        LogRayType = log;
                        LogEntryType = dbLoggingSchemaContext.GetLogEntryType(slotId);
                        LogEntryPropertyType = dbLoggingSchemaContext.GetLogEntryPropertyType(slotId);

                        // The three factories are assigned only in this branch, and the check that
                        // follows requires all of them.
                        LogRayFactory = Tools.InstanceFactory.InstanceCreator(log);
                        LogEntryFactory = Tools.InstanceFactory.InstanceCreator(entry);
                        LogEntryPropertyFactory = Tools.InstanceFactory.InstanceCreator(prop);
                    }
                }

                // If any factory is missing, the whole batch is skipped, including PII filtering,
                // HUD counting and every database write.
                if (LogRayFactory != null && LogEntryFactory != null && LogEntryPropertyFactory != null)
                {
                    // PPI settings
                    //  - Detection of changes in PPI Policy
                    //  - Clearing caches on change
                    {
                        // BatchContext carries the four handling modes into FilterPii, which is
                        // called once for each item.
                        var context = new BatchContext();

                        // A no-tracking master context is opened only for this policy read. It is
                        // disposed before any filtering starts.
                        await using (var masterDb = Registry.DB_Master.GetDB_NoTracking())
                        {
                            // With Cacheable and a five-second absolute expiration, back-to-back
                            // batches reuse the cached row. A policy change can therefore take up
                            // to five seconds to reach this writer.
                            var ppiPolicy = await masterDb.QuantumSpaces.Where(q => q.Id == this.qSpaceId).Select(q => new
                            {
                                LoggingHandlingMode_IP = q.LoggingHandlingMode_IP,
                                LoggingHandlingMode_Email = q.LoggingHandlingMode_Email,
                                LoggingHandlingMode_Telephone = q.LoggingHandlingMode_Telephone,
                                LoggingHandlingMode_CreditCard = q.LoggingHandlingMode_CreditCard
                            }).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(5)).FirstOrDefaultAsync();

                            // If no QuantumSpaces row matches, the query yields null and every
                            // mode becomes 0. The check further down treats that as no filtering.
                            context.LoggingHandlingMode_IP = ppiPolicy?.LoggingHandlingMode_IP ?? 0;
                            context.LoggingHandlingMode_Email = ppiPolicy?.LoggingHandlingMode_Email ?? 0;
                            context.LoggingHandlingMode_Telephone = ppiPolicy?.LoggingHandlingMode_Telephone ?? 0;
                            context.LoggingHandlingMode_CreditCard = ppiPolicy?.LoggingHandlingMode_CreditCard ?? 0;

                            // Compare with last known PPI Policy
                            var currentPPIPolicy_z = (context.LoggingHandlingMode_IP, context.LoggingHandlingMode_Email, context.LoggingHandlingMode_Telephone, context.LoggingHandlingMode_CreditCard);
                            // _lastKnownPPIPolicy persists across calls. It is compared field by
                            // field with the four modes just read.
                            var lastKnownPPIPolicy_z = _lastKnownPPIPolicy;

                            if (currentPPIPolicy_z.Item1 != lastKnownPPIPolicy_z.Item1 ||
                                currentPPIPolicy_z.Item2 != lastKnownPPIPolicy_z.Item2 ||
                                currentPPIPolicy_z.Item3 != lastKnownPPIPolicy_z.Item3 ||
                                currentPPIPolicy_z.Item4 != lastKnownPPIPolicy_z.Item4)
                            {
                                // Clear all caches
                                ppi_filtering_cache_IPv4.Clear();
                                // The cached filtering results were produced under the previous
                                // modes. Keeping them after a change would apply the old policy to
                                // new items.
                                ppi_filtering_cache_IPv6.Clear();

                                ppi_filtering_cache_Email.Clear();

                                ppi_filtering_cache_Telephone.Clear();

                                ppi_filtering_cache_CreditCard.Clear();

                                // The GUID cache is cleared together with the others, although no
                                // GUID mode is read here. As a result, every filtering cache
                                // starts empty under the new policy.
                                ppi_filtering_cache_GUID.Clear();

                                // Update last known policy
                                _lastKnownPPIPolicy = currentPPIPolicy_z;
                            }
                        }

                        // Filtering is skipped only when all four modes are 0. If any mode is set,
                        // FilterPii runs over every item in parallel before EnqueueLogMessage sees
                        // them. For example, a policy where only the email mode is nonzero still
                        // passes every item through FilterPii.
                        if (context.LoggingHandlingMode_IP != 0 ||
                            context.LoggingHandlingMode_Email != 0 ||
                            context.LoggingHandlingMode_Telephone != 0 ||
                            context.LoggingHandlingMode_CreditCard != 0)
                        {
                            // Enforcing PII Policies
                            Parallel.ForEach(items, context.FilterPii);
                        }
                    }

                    // Retrieving blobs (first-level)
                    using (var processingSetsLease = cache_ProcessSets.GetObject())
                    {
                        // 0. blobs from rayId
                        counters.rayId_Requests = processingSetsLease.Object.RayId_Requests;

                        // 1. blobs from metadata
                        counters.metadataId_Requests = processingSetsLease.Object.MetadataId_Requests;
                        // counters receives references to the leased collections, since they are
                        // lockable reference objects. Nothing taken from counters should be used
                        // after this using block returns the lease.
                        counters.metadataIds = processingSetsLease.Object.MetadataIds;

                        // 2. blobs from category
                        counters.strings_Category_Requests = processingSetsLease.Object.StringsCategory_Requests;
                        // In each *_Requests map the key is what gets looked up and the value is a
                        // pseudo id. The matching *Ids map is indexed by that pseudo id and
                        // receives the resolved database id.
                        counters.stringsCategoryIds = processingSetsLease.Object.StringsCategoryIds;

                        // 3. blobs from state
                        counters.strings_State_Requests = processingSetsLease.Object.StringsState_Requests;
                        counters.stringsStateIds = processingSetsLease.Object.StringsStateIds;

                        // State types have their own pair of maps. They are resolved with the
                        // 32-bit lookup, while state strings use GetStringId64Async_Master.
                        counters.strings_StateType_Requests = processingSetsLease.Object.StringsStateType_Requests;
                        counters.stringsStateTypeIds = processingSetsLease.Object.StringsStateTypeIds;

                        // 5. blobs from exception
                        counters.strings_Exception_Requests = processingSetsLease.Object.StringsException_Requests;
                        counters.stringsExceptionIds = processingSetsLease.Object.StringsExceptionIds;

                        // 6. blobs from message
                        counters.strings_Message_Requests = processingSetsLease.Object.StringsMessage_Requests;
                        counters.stringsMessageIds = processingSetsLease.Object.StringsMessageIds;

                        // 7. blobs from entry

                        //  7.1. entry->protocol
                        counters.strings_EntryProtocol_Requests = processingSetsLease.Object.StringsEntryProtocol_Requests;
                        // The entry-level id maps are kept in locals with their own names instead
                        // of on counters. They are filled by the lookups below and read back when
                        // the ray requests are rewritten.
                        var serviceIdMap = processingSetsLease.Object.StringsEntryProtocolIds;

                        // 7.2. entry->resource
                        counters.strings_EntryResource_Requests = processingSetsLease.Object.StringsEntryResource_Requests;
                        var moduleIdMap = processingSetsLease.Object.StringsEntryResourceIds;

                        // 7.3. entry->result
                        counters.strings_ExitResult_Requests = processingSetsLease.Object.StringsExitResult_Requests;
                        var actionIdMap = processingSetsLease.Object.StringsExitResultIds;

                        // 7.4. entry->tag
                        counters.strings_Tag_Requests = processingSetsLease.Object.StringsTag_Requests;
                        var entityTypeIdMap = processingSetsLease.Object.StringsTagIds;

                        // 7.5. entry->routeLookup
                        counters.strings_RouteLookup_Requests = processingSetsLease.Object.StringsRouteLookup_Requests;
                        // orphanIdMap later serves RouteLookup1 through RouteLookup3. sourceIdMap,
                        // from the app-data strings, serves app_UserId, app_UserName and
                        // app_UserEmail.
                        var orphanIdMap = processingSetsLease.Object.StringsRouteLookupIds;

                        // 7.6. entry->appData
                        counters.strings_AppData_Requests = processingSetsLease.Object.StringsAppData_Requests;
                        var sourceIdMap = processingSetsLease.Object.StringsAppDataIds;

                        // 7.7. entry->properties->key
                        counters.strings_PropertyKey_Requests = processingSetsLease.Object.StringsPropertyKey_Requests;
                        counters.stringsPropertyKeyIds = processingSetsLease.Object.StringsPropertyKeyIds;

                        // 7.8. entry->properties->value
                        counters.strings_PropertyValue_Requests = processingSetsLease.Object.StringsPropertyValue_Requests;
                        counters.stringsPropertyValueIds = processingSetsLease.Object.StringsPropertyValueIds;

                        // rayIdSet maps each ray pseudo id to a database ray id. It is written
                        // only after rays have been found, recovered or inserted.
                        counters.rayIdSet = processingSetsLease.Object.RayIdSet;

                        // Extract all object data for processing
                        using (var entryListLease = cache_Logs.GetObject())
                        {
                            // counters.logs is the pooled list that EnqueueLogMessage fills. The
                            // same list is finally handed to rqc_LogEntryDBWriter.
                            counters.logs = entryListLease.Object;

                            // The statistics start at zero so that the HUD samples receive only
                            // this batch's counts.
                            counters.stat_errors = 0;
                            counters.stat_warnings = 0;
                            counters.stat_info = 0;

                            // Every pseudo-id counter restarts at -1 for each batch, because the
                            // leased collections and the counters are reused between batches.
                            counters.pseudo_metadataId_Counter = -1;
                            counters.pseudo_stringCategory_Counter = -1;
                            counters.pseudo_stringState_Counter = -1;
                            counters.pseudo_stringStateType_Counter = -1;
                            counters.pseudo_stringException_Counter = -1;
                            counters.pseudo_stringMessage_Counter = -1;
                            counters.pseudo_stringEntryProtocol_Counter = -1;
                            counters.pseudo_stringEntryResource_Counter = -1;
                            counters.pseudo_stringExitResult_Counter = -1;
                            counters.pseudo_stringTag_Counter = -1;
                            counters.pseudo_stringRouteLookup_Counter = -1;
                            counters.pseudo_stringAppData_Counter = -1;
                            counters.pseudo_stringPropertyKey_Counter = -1;
                            counters.pseudo_stringPropertyValue_Counter = -1;
                            counters.pseudo_rayId_Counter = -1;

                            // EnqueueLogMessage runs on many threads at once, so everything it
                            // writes through counters is shared between threads. The code below
                            // treats the request maps as complete once this call returns.
                            Parallel.ForEach(items, counters.EnqueueLogMessage);

                            // Interlocked.Add folds the batch totals into the HUD samples on
                            // qSpace, which other batches may update at the same time.
                            Interlocked.Add(ref qSpace.HudSample_Info, counters.stat_info);
                            Interlocked.Add(ref qSpace.HudSample_Warnings, counters.stat_warnings);
                            Interlocked.Add(ref qSpace.HudSample_Errors, counters.stat_errors);

                            // Collect metadata
                            var metadataEnumerator = counters.metadataId_Requests.GetEnumerator();
                            // Resolution is sequential: each distinct metadata key is awaited
                            // once, and the result goes into the pseudo-id slot. For example, if
                            // key K maps to pseudo id -1, metadataIds[-1] receives K's id, or 0
                            // when GetMetadataIdAsync returns null.
                            while (metadataEnumerator.MoveNext())
                            {
                                int? res = await GetMetadataIdAsync(metadataEnumerator.Current.Key);
                                lock (counters.metadataIds)
                                {
                                    // A null result is stored as 0, so every requested pseudo id
                                    // still ends up with an entry.
                                    counters.metadataIds[metadataEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect categories
                            var stringKeyEnumerator = counters.strings_Category_Requests.GetEnumerator();
                            // getStringId32 takes the key, a number, its memory cache and a
                            // compiled query, in that order. GetStringId64Async_Master takes the
                            // compiled query first and the number last. Keep the two argument
                            // orders apart when adding another string table.
                            while (stringKeyEnumerator.MoveNext())
                            {
                                int? res = await (
                                    getStringId32<StringsCategory>(stringKeyEnumerator.Current.Key, 4000, memCache_StringCategoryId,
                                    _efcompiled_getStringId_StringsCategory)
                                );
                                lock (counters.stringsCategoryIds)
                                {
                                    counters.stringsCategoryIds[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // States, exceptions, messages and property values go through
                            // GetStringId64Async_Master. The other string tables use
                            // getStringId32.
                            stringKeyEnumerator = counters.strings_State_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                var res = await (
                                    GetStringId64Async_Master<StringsState>(_efcompiled_getStringId_StringsState,
                                    stringKeyEnumerator.Current.Key, memCache_StringStateId, 256)
                                );
                                lock (counters.stringsStateIds)
                                {
                                    counters.stringsStateIds[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // State types pass 4000, the same number as categories and route
                            // lookups, through the 32-bit path.
                            stringKeyEnumerator = counters.strings_StateType_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                var res = await (
                                    getStringId32<StringsStateType>(stringKeyEnumerator.Current.Key, 4000, memCache_StringStateTypeId,
                                    _efcompiled_getStringId_StringsStateType)
                                );
                                lock (counters.stringsStateTypeIds)
                                {
                                    counters.stringsStateTypeIds[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect exceptions
                            stringKeyEnumerator = counters.strings_Exception_Requests.GetEnumerator();
                            // Exceptions follow the same 64-bit pattern as states, each with its
                            // own compiled query and memory cache.
                            while (stringKeyEnumerator.MoveNext())
                            {
                                var res = await (
                                    GetStringId64Async_Master<StringsException>(_efcompiled_getStringId_StringsException,
                                    stringKeyEnumerator.Current.Key, memCache_StringExceptionId, 256)
                                );
                                lock (counters.stringsExceptionIds)
                                {
                                    counters.stringsExceptionIds[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect messages
                            stringKeyEnumerator = counters.strings_Message_Requests.GetEnumerator();
                            // Messages are resolved exactly like exceptions and differ only in
                            // their table, compiled query and memory cache.
                            while (stringKeyEnumerator.MoveNext())
                            {
                                var res = await (
                                    GetStringId64Async_Master<StringsMessage>(_efcompiled_getStringId_StringsMessage,
                                    stringKeyEnumerator.Current.Key, memCache_StringMessageId, 256)
                                );
                                lock (counters.stringsMessageIds)
                                {
                                    counters.stringsMessageIds[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect EntryProtocol
                            stringKeyEnumerator = counters.strings_EntryProtocol_Requests.GetEnumerator();
                            // Entry-protocol ids land in serviceIdMap, which is the lease's
                            // StringsEntryProtocolIds under a local name.
                            while (stringKeyEnumerator.MoveNext())
                            {
                                var res = await (
                                    getStringId32<StringsEntryProtocol>(stringKeyEnumerator.Current.Key, 1024, memCache_StringEntryProtocolId,
                                    _efcompiled_getStringId_StringsEntryProtocol)
                                );
                                // The lock is taken on the map object itself, the same object the
                                // lease holds.
                                lock (serviceIdMap)
                                {
                                    serviceIdMap[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect EntryResource
                            stringKeyEnumerator = counters.strings_EntryResource_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                // Entry resources and exit results pass 16384 to getStringId32,
                                // the largest number used for any table here.
                                var res = await (
                                    getStringId32<StringsEntryResource>(stringKeyEnumerator.Current.Key, 16384, memCache_StringEntryResourceId,
                                    _efcompiled_getStringId_StringsEntryResource)
                                );
                                lock (moduleIdMap)
                                {
                                    moduleIdMap[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect ExitResult
                            stringKeyEnumerator = counters.strings_ExitResult_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                // Exit-result ids go into actionIdMap, which later rewrites
                                // exit_ResultId on every ray request.
                                var res = await (
                                    getStringId32<StringsExitResult>(stringKeyEnumerator.Current.Key, 16384, memCache_StringExitResultId,
                                    _efcompiled_getStringId_StringsExitResult)
                                );
                                lock (actionIdMap)
                                {
                                    actionIdMap[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect Tag
                            stringKeyEnumerator = counters.strings_Tag_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                // Tag ids go into entityTypeIdMap, which later rewrites tagId on
                                // the ray requests.
                                var res = await (
                                    getStringId32<StringsTag>(stringKeyEnumerator.Current.Key, 1024, memCache_StringTagId,
                                    _efcompiled_getStringId_StringsTag)
                                );
                                lock (entityTypeIdMap)
                                {
                                    entityTypeIdMap[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect RouteLookup
                            stringKeyEnumerator = counters.strings_RouteLookup_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                // Route-lookup ids go into orphanIdMap, the one map shared by all
                                // three RouteLookup fields.
                                var res = await (
                                    getStringId32<StringsRouteLookup>(stringKeyEnumerator.Current.Key, 4000, memCache_StringRouteLookupId,
                                    _efcompiled_getStringId_StringsRouteLookup)
                                );
                                lock (orphanIdMap)
                                {
                                    orphanIdMap[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect AppData
                            stringKeyEnumerator = counters.strings_AppData_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                // App-data ids go into sourceIdMap, shared by the user id, name
                                // and email fields of each ray request.
                                var res = await (
                                    getStringId32<StringsAppData>(stringKeyEnumerator.Current.Key, 1024, memCache_StringAppDataId,
                                    _efcompiled_getStringId_StringsAppData)
                                );
                                lock (sourceIdMap)
                                {
                                    sourceIdMap[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect PropertyKey
                            stringKeyEnumerator = counters.strings_PropertyKey_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                // Property keys and values are resolved last. Their id maps stay
                                // on counters, unlike the entry-level maps above.
                                var res = await (
                                    getStringId32<StringsPropertyKey>(stringKeyEnumerator.Current.Key, 1024, memCache_StringPropertyKeyId,
                                    _efcompiled_getStringId_StringsPropertyKey)
                                );
                                lock (counters.stringsPropertyKeyIds)
                                {
                                    counters.stringsPropertyKeyIds[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }

                            // Collect PropertyValue
                            stringKeyEnumerator = counters.strings_PropertyValue_Requests.GetEnumerator();
                            while (stringKeyEnumerator.MoveNext())
                            {
                                // Property values use GetStringId64Async_Master, with 1024 as the
                                // last argument.
                                var res = await (
                                    GetStringId64Async_Master<StringsPropertyValue>(_efcompiled_getStringId_StringsPropertyValue,
                                    stringKeyEnumerator.Current.Key, memCache_StringPropertyValueId, 1024)
                                );
                                lock (counters.stringsPropertyValueIds)
                                {
                                    counters.stringsPropertyValueIds[stringKeyEnumerator.Current.Value] = res ?? 0;
                                }
                            }


                            // Assign real IDs before resolving rays (skip MemoryCache lookup) [since this has already been checked by the database]
                            foreach (var set in counters.rayId_Requests)
                            {
                                (_, var val) = set;

                                // entry->protocolId->realId
                                val.entry_ProtocolId = assignRealIdFromPseudoId(val.entry_ProtocolId, serviceIdMap);

                                // entry->ressourceId->realId
                                val.entry_ResourceId = assignRealIdFromPseudoId(val.entry_ResourceId, moduleIdMap);

                                // entry->resultId->realId
                                val.exit_ResultId = assignRealIdFromPseudoId(val.exit_ResultId, actionIdMap);

                                // entry->tagId->realId
                                val.tagId = assignRealIdFromPseudoId(val.tagId, entityTypeIdMap);

                                // entry->RouteLookup1->realId
                                val.RouteLookup1 = assignRealIdFromPseudoId(val.RouteLookup1, orphanIdMap);

                                // entry->RouteLookup2->realId
                                val.RouteLookup2 = assignRealIdFromPseudoId(val.RouteLookup2, orphanIdMap);

                                // entry->RouteLookup3->realId
                                val.RouteLookup3 = assignRealIdFromPseudoId(val.RouteLookup3, orphanIdMap);

                                // entry->UserId->realId
                                val.app_UserId = assignRealIdFromPseudoId(val.app_UserId, sourceIdMap);

                                // entry->UserName->realId
                                val.app_UserName = assignRealIdFromPseudoId(val.app_UserName, sourceIdMap);

                                // entry->UserEmail->realId
                                val.app_UserEmail = assignRealIdFromPseudoId(val.app_UserEmail, sourceIdMap);
                            }

                            // Split the requested rays into
                            // 1. rays already known by the memCache
                            // 2. new rays, to be created on the database in one bulk operation
                            Dictionary<long, rayIdReqInfo> rayRequestsById = processingSetsLease.Object.rayCreator_AllRays;
                            // By this point every ray request's entry fields hold real ids,
                            // because the loop above replaced them via assignRealIdFromPseudoId;
                            // rays created below therefore carry resolved references.
                            // rayCreator_NewRays is keyed by the LogRay entity itself, so the
                            // insert code can reach each new ray and its request together.
                            Dictionary<LogRay, rayIdReqInfo> rayRequestsByRay = processingSetsLease.Object.rayCreator_NewRays;

                            // Each ray request lands in at most one of the two dictionaries. For
                            // example, with ray A cached as 42 and ray B not cached, A becomes
                            // rayRequestsById[42] and B becomes a new LogRay key in
                            // rayRequestsByRay.
                            var rayIntEnumerator = counters.rayId_Requests.GetEnumerator();
                            while (rayIntEnumerator.MoveNext())
                            {
                                (var reqId, var val) = rayIntEnumerator.Current;

                                // ComputeStringKeyCodes turns the ray id into the key used by both
                                // memCache_DeletedRays and memCache_RayId, and caching new rays
                                // uses the same call. A request for a deleted ray goes into
                                // neither dictionary, so rayIdSet gets no entry for its pseudo id.
                                var key = ComputeStringKeyCodes(reqId);

                                // Check for deleted rays first
                                if (memCache_DeletedRays.Contains(key))
                                {
                                    // Skip (do not create a ray) as this one has been appropriately deleted!
                                    continue;
                                }
                                else
                                {
                                    // Check if ray exists on the L1 memCache store
                                    if (memCache_RayId.TryGetValue(key, out long L1_RayId))
                                    {
                                        // Found ray in cache
                                        rayRequestsById.Add(L1_RayId, val);
                                    }
                                    else
                                    {
                                        // Not found at all
                                        var newray = CreateRay(reqId, qSpaceId, val);
                                        // CreateRay builds the entity after the request's ids were
                                        // rewritten, using the DeploymentId-based qSpaceId.
                                        rayRequestsByRay.Add(newray, val);
                                    }
                                }
                            }

                            // Create the new rays
                            if (rayRequestsByRay.Count > 0)
                            {
                                // consumersStarted records whether newRayWriteLocker is held. The
                                // lock is taken on the first failure only, kept through all later
                                // attempts, and released once in the finally block.
                                bool consumersStarted = false;
                                try
                                {
                                    // There are up to 100 attempts. A successful insert leaves the
                                    // loop at the break, and each failure runs the recovery step
                                    // before the next attempt.
                                    for (int batchIndex = 0; batchIndex < 100; batchIndex++)
                                    {
                                        try
                                        {
                                            // Each attempt opens a fresh tracking context, so a
                                            // failed attempt's pending changes do not carry into
                                            // the retry.
                                            await using (var loggingDb = Registry.DB_Logging.GetDB())
                                            {
                                                // The context is prepared for writing before either
                                                // insert path runs.
                                                await OptimizeDBContextForWrite(loggingDb);

                                                // DisableBulkOperations is a shared configuration
                                                // flag. Once the catch below sets it, this batch and
                                                // every later one take the AddRangeAsync path.
                                                if (Registry.Configs.LoggingDatabase.DisableBulkOperations == false)
                                                {
                                                    // The leased temporary list is cleared and then
                                                    // filled with the dictionary's LogRay keys for the
                                                    // bulk insert. The caching loop after the insert
                                                    // reads ray.Id from those same keys, so the insert
                                                    // must leave the generated ids on them.
                                                    var newRays = processingSetsLease.Object.rayCreator_NewRaysTmp;
                                                    newRays.Clear();

                                                    newRays.AddFromSource(rayRequestsByRay.Select(r => r.Key));

                                                    await loggingDb.BulkInsertAsync(newRays, bulkConfig_WithIdentity, null, LogRayType);
                                                }
                                                else
                                                {
                                                    // Without bulk support the rays are added to the
                                                    // tracked context and saved, which lets EF Core
                                                    // write the generated keys back onto the entities.
                                                    await loggingDb.AddRangeAsync(rayRequestsByRay.Select(r => r.Key));

                                                    // Save our progress to scratchfile
                                                    await loggingDb.SaveChangesAsync();
                                                }

                                                // Inserted rays are cached by ray key, so later
                                                // batches find them in memCache_RayId instead of
                                                // creating them again.
                                                foreach (var item in rayRequestsByRay)
                                                {
                                                    (var ray, _) = item;
                                                    memCache_RayId.Set(ComputeStringKeyCodes(ray.RayId), ray.Id);
                                                }

                                                // Leaving here skips the recovery path entirely, and
                                                // the lock is never taken.
                                                break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // These two messages are raised when the provider
                                            // refuses local-file bulk loading. Setting the flag
                                            // makes the next attempt in this same loop use the
                                            // non-bulk path.
                                            if (ex.Message != null && (ex.Message.Contains("Loading local data is disabled") || ex.Message.Contains("AllowLoadLocalInfile")))
                                            {
                                                Registry.Configs.LoggingDatabase.DisableBulkOperations = true;
                                            }

                                            // Do not propagate this error.
                                            if (!consumersStarted) await newRayWriteLocker.GetLockAsync();
                                            // The flag is set right after the lock is acquired, so
                                            // later failures in the loop do not wait on the same
                                            // lock again.
                                            consumersStarted = true;

                                            try
                                            {
                                                // Recovery gathers the RayId of every ray still
                                                // pending, so the database can be asked which of
                                                // them already exist.
                                                var rayIdsToProcess = processingSetsLease.Object.rayCreator_NewRaysIds;
                                                rayIdsToProcess.Clear();

                                                foreach (var rayRequest in rayRequestsByRay)
                                                {
                                                    (var ray, _) = rayRequest;
                                                    rayIdsToProcess.Add(ray.RayId);
                                                }

                                                // A no-tracking context is enough here, because the
                                                // query only reads RayId and Id pairs.
                                                await using (var loggingDb = Registry.DB_Logging.GetDB_NoTracking())
                                                {
                                                    // with rayIdsToProcess as a pool of 'to be created rays', look up those that already exist
                                                    var log = loggingDb.GetLogRays(LoggingSlotId);
                                                    // One query matches all pending RayIds and returns a
                                                    // RayId-to-Id dictionary. ToDictionaryAsync throws
                                                    // if two rows share a RayId, and the inner catch
                                                    // then ends the retry loop.
                                                    var ids = await log.AsNoTracking().Where(r => rayIdsToProcess.Contains(r.RayId)).ToDictionaryAsync(r => r.RayId, r => r.Id);
                                                    // The pending rays are copied into a separate list
                                                    // because matched rays are removed from
                                                    // rayRequestsByRay inside the loop, and a Dictionary
                                                    // cannot be changed while it is being enumerated.
                                                    var added = processingSetsLease.Object.rayCreator_NewRaysTmp;
                                                    added.Clear();

                                                    added.AddFromSource(rayRequestsByRay.Select(r => r.Key));

                                                    foreach (var currentRay in added)
                                                    {
                                                        string RayId = currentRay.RayId;

                                                        // The request is read back by RayId from
                                                        // counters.rayId_Requests. A missing key throws into
                                                        // the inner catch.
                                                        var req = counters.rayId_Requests[RayId];

                                                        // A matched ray gets its stored Id, is cached, moves
                                                        // into rayRequestsById and is no longer inserted on
                                                        // the next attempt.
                                                        if (ids.TryGetValue(RayId, out long Id))
                                                        {
                                                            // found it
                                                            currentRay.Id = Id;

                                                            // populate into memCache
                                                            memCache_RayId.Set(ComputeStringKeyCodes(RayId), Id);

                                                            // remove from new cache items
                                                            rayRequestsByRay.Remove(currentRay);

                                                            // Assign new.id to rayIdSet
                                                            rayRequestsById.Add(Id, req);
                                                        }
                                                    }


                                                    // added holds the rays that were pending before this
                                                    // round, so equal counts mean nothing was matched.
                                                    // The check runs only when batchIndex is 10; other
                                                    // rounds keep retrying up to the limit of 100. For
                                                    // example, with 5 pending rays and none found at
                                                    // attempt 10, the loop ends with all 5 still
                                                    // unresolved.
                                                    if (batchIndex == 10 && added.Count == rayRequestsByRay.Count)
                                                    {
                                                        // Hard exit when no ray could be recovered by the 10th retry
                                                        break;
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // Any error during recovery ends all retries. Rays
                                                // not yet matched stay in rayRequestsByRay.
                                                break;
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // The lock is released only if it was taken, so a batch whose
                                    // first insert succeeds never touches it.
                                    if (consumersStarted)
                                        newRayWriteLocker.ReleaseLock();
                                }
                            }

                            // Update rayIdSet with correct id for new rays
                            foreach (var rayPair in rayRequestsByRay)
                            {
                                // Rays still in rayRequestsByRay were either inserted on the
                                // successful attempt or never resolved. Each one's pseudo id maps
                                // to whatever Id its LogRay object holds.
                                var (ray, req) = rayPair;

                                counters.rayIdSet[req.pseudoId] = ray?.Id ?? 0;
                            }

                            // Cached and recovered rays are mapped from the dictionary key, which
                            // is their database id.
                            foreach (var rayPair in rayRequestsById)
                            {
                                (var ray_Id, var val) = rayPair;

                                // Assign realId with pseudoId in reqctx
                                counters.rayIdSet[val.pseudoId] = ray_Id;
                            }

                            // Queue the ray updates
                            var consumers = rqc_RayUpdateRequest;
                            // Only rays in rayRequestsById get update requests. Rays inserted by
                            // this batch are not queued here.
                            foreach (var rayPair in rayRequestsById)
                            {
                                (var tag, var val) = rayPair;

                                // computeBucket picks the consumer index from the ray id alone,
                                // and the index selects one of the rqc_RayUpdateRequest consumers.
                                int idx = computeBucket(tag);
                                // Each enqueue is awaited in turn, so the method does not move on
                                // until every update request has been accepted.
                                await consumers[idx].EnqueueAsync((tag, val));
                            }

                            rayRequestsById = null; // Remove reference so that GC can collect them
                            rayRequestsByRay = null;
                            consumers = null;

                            // The flag is reset here so that only this pass can set it.
                            // ResolvePseudoIds may set it from any thread.
                            counters.needsCleanup = false;
                            // ResolvePseudoIds runs over each log in parallel, after all id maps
                            // and rayIdSet have been filled.
                            Parallel.ForEach(counters.logs, counters.ResolvePseudoIds);

                            // Removal is limited to logs whose RayId is null; no other field is
                            // checked here.
                            if (counters.needsCleanup)
                            {
                                // Must cleanup the logs list, since some items containing invalid references will cause the database to issue an exception
                                counters.logs.RemoveAll(item => item.RayId == null);
                            }

                            // The list passed on is the leased counters.logs itself, not a copy.
                            await rqc_LogEntryDBWriter.EnqueueManyAsync(counters.logs); // The BD Writer should clear the list after completion.
                        }
                    }
                }
            }
        }
    }
}

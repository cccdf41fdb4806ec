/*
 * Turns log data into compact database ids: it merges buffered per-ray details into stored rays,
 * finds or creates the ids of metadata tuples and of hashed string fragments, and masks personal
 * data in messages before they are stored. Each string lookup goes first to a static fixed-size
 * cache keyed by two 64-bit hash codes, then to a compiled query, and finally inserts a row,
 * retrying when a concurrent insert of the same value makes the save fail. Metadata lookups also
 * check a per-thread cachedProcessingSets bundle kept in a named thread data slot, which holds the
 * work collections shared by the writer's steps. Dispose tears down the writer's processing
 * members one by one.
 */
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

using API.Internal.Fiber.LoggingBus;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;
using LoggingDatabase;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using SDK;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;



/// <summary>
/// Encapsulates all logic for writing log entries, tracking rays, and managing the relational string/metadata cache.
/// </summary>
internal sealed partial class LogDBWriter
    : IDisposable
{
    #region nested types

    /// <summary>
    /// Represents the full structural metadata context of the execution chain.
    /// Serves as the primary lookup key in the tracking dictionary to avoid N+1 SQL fetches.
    /// </summary>
    public struct Metadata
        : IEquatable<Metadata>
    {
        /// <summary>
        /// Orphan tuples never reach the database; getMetadataId gives them a random negative id
        /// and keeps them out of the shared metadata cache.
        /// </summary>
        public bool IsOrphan { get; set; }

        public string? ServiceName { get; set; }
        public string? ModuleName { get; set; }
        public string? ActionName { get; set; }
        public string? EntityType { get; set; }
        public string? EntityId { get; set; }

        /// <summary>
        /// Equality compares IsOrphan and all five strings with ordinal string equality, so two
        /// tuples that differ only in the orphan flag are different dictionary keys.
        /// </summary>
        public override bool Equals(object? obj) => obj is Metadata other && Equals(in other);
        public bool Equals(Metadata other) => Equals(in other);
        public bool Equals(in Metadata other) => 
            IsOrphan == other.IsOrphan &&
            ServiceName == other.ServiceName &&
            ModuleName == other.ModuleName &&
            ActionName == other.ActionName &&
            EntityType == other.EntityType &&
            EntityId == other.EntityId;
        /// <summary>
        /// The hash leaves out IsOrphan, which stays consistent with Equals because equal tuples
        /// still hash alike; an orphan and a non-orphan with the same strings simply share a
        /// bucket.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(ServiceName, ModuleName, ActionName, EntityType, EntityId);
    }

    /// <summary>
    /// A high-performance, 128-bit combination key identifying LogString fragments in pure system memory.
    /// </summary>
    public readonly struct StringKey
        : IEquatable<StringKey>
    {
        /// <summary>
        /// The two codes are the forward and backward hashes from ComputeStringKey; together they
        /// alone define identity, while StringValue only carries the text needed to insert a new
        /// row.
        /// </summary>
        public readonly long HashCode1;
        public readonly long HashCode2;
        public readonly string? StringValue;

        public StringKey(long HashCode1, long HashCode2, string? StringValue)
        {
            this.HashCode1 = HashCode1;
            this.HashCode2 = HashCode2;
            this.StringValue = StringValue;
        }

        /// <summary>
        /// Builds a key without text, which compares equal to a key with text and the same codes,
        /// so it can look up an entry but not create one.
        /// </summary>
        public StringKey(long HashCode1, long HashCode2)
        {
            this.HashCode1 = HashCode1;
            this.HashCode2 = HashCode2;
            StringValue = null;
        }

        public override bool Equals(object? obj) => obj is StringKey other && Equals(in other);
        public bool Equals(StringKey other) => Equals(in other);
        /// <summary>
        /// StringValue is ignored here, so keys from the same text match whether or not the text
        /// was attached.
        /// </summary>
        public bool Equals(in StringKey other) => HashCode1 == other.HashCode1 && HashCode2 == other.HashCode2;
        /// <summary>
        /// For a one-character text both codes are the character value, so the XOR gives 0; the
        /// same happens for any palindrome, since its forward and backward hashes are equal.
        /// </summary>
        public override int GetHashCode() => (HashCode1 ^ HashCode2).GetHashCode();
    }

    /// <summary>
    /// A high-performance, 128-bit combination key identifying LogString fragments in pure system memory.
    /// </summary>
    public readonly struct StringKeyCodes
        : IEquatable<StringKeyCodes>
    {
        /// <summary>
        /// Holds the same two codes as StringKey but no text, which is the key type of the static
        /// string caches, so cache entries keep no reference to the hashed strings.
        /// </summary>
        public readonly long HashCode1;
        public readonly long HashCode2;

        public StringKeyCodes(long HashCode1, long HashCode2)
        {
            this.HashCode1 = HashCode1;
            this.HashCode2 = HashCode2;
        }

        public override bool Equals(object? obj) => obj is StringKeyCodes other && Equals(in other);
        public bool Equals(StringKeyCodes other) => Equals(in other);
        public bool Equals(in StringKeyCodes other) => HashCode1 == other.HashCode1 && HashCode2 == other.HashCode2;
        public override int GetHashCode() => (HashCode1 ^ HashCode2).GetHashCode();
    }

    /// <summary>
    /// Buffers what has been gathered for one ray before UpdateDBRay merges it into the stored
    /// LogRay; the int? fields carry string or lookup ids, with null or 0 meaning nothing to apply.
    /// </summary>
    sealed class rayIdReqInfo
    {
        public RayId RayId;
        public string RayIdStr = null!;
        /// <summary>
        /// Up to three route lookup ids, which addLookup later places into the ray's free route
        /// slots.
        /// </summary>
        public int? RouteLookup1, RouteLookup2, RouteLookup3;
        public long timestampTicks;
        public byte logLevel;
        public string clientId = null!;
        public int count;
        public string? sourceip;
        public int pseudoId;
        public RayLogFlags flags;
        public int? tagId;
        public int? app_UserId, app_UserName, app_UserEmail;
        public bool hasEntryInfo;
        public int? entry_ProtocolId, entry_ResourceId;
        public bool hasExitInfo;
        public Methods entry_Method;
        public int exit_ResultCode;
        public int? exit_ResultId;
        public uint exit_ProcessingDuration;
        public uint exit_TotalDuration;
    }

    /// <summary>
    /// Bundle of reusable work collections kept in a named thread data slot, one instance per
    /// thread; getMetadataId creates it on first use on a thread.
    /// </summary>
    sealed class cachedProcessingSets
    {
        const int capacity = 256;

        /// <summary>
        /// Clears every collection so the bundle can be reused without reallocating; a collection
        /// added to the class must also be cleared here or its entries would carry over to the next
        /// use.
        /// </summary>
        public static void Reset(cachedProcessingSets @set)
        {
            @set.RayId_Requests.Clear();
            @set.MetadataId_Requests.Clear();
            @set.StringsCategory_Requests.Clear();
            @set.StringsState_Requests.Clear();
            @set.StringsStateType_Requests.Clear();
            @set.StringsException_Requests.Clear();
            @set.StringsMessage_Requests.Clear();
            @set.StringsEntryProtocol_Requests.Clear();
            @set.StringsEntryResource_Requests.Clear();
            @set.StringsExitResult_Requests.Clear();
            @set.StringsTag_Requests.Clear();
            @set.StringsRouteLookup_Requests.Clear();
            @set.StringsAppData_Requests.Clear();
            @set.StringsPropertyKey_Requests.Clear();
            @set.StringsPropertyValue_Requests.Clear();
            @set.RayIdSet.Clear();
            @set.MetadataIds.Clear();
            @set.StringsCategoryIds.Clear();
            @set.StringsStateIds.Clear();
            @set.StringsStateTypeIds.Clear();
            @set.StringsExceptionIds.Clear();
            @set.StringsMessageIds.Clear();
            @set.StringsEntryProtocolIds.Clear();
            @set.StringsEntryResourceIds.Clear();
            @set.StringsExitResultIds.Clear();
            @set.StringsTagIds.Clear();
            @set.StringsRouteLookupIds.Clear();
            @set.StringsAppDataIds.Clear();
            @set.StringsPropertyKeyIds.Clear();
            @set.StringsPropertyValueIds.Clear();
            @set.rayCreator_AllRays.Clear();
            @set.rayCreator_NewRays.Clear();
            @set.rayCreator_NewRaysTmp.Clear();
            @set.rayCreator_NewRaysIds.Clear();
        }

        /// <summary>
        /// The *_Requests dictionaries map a key (ray id text, metadata tuple or string hash key)
        /// to the id found or assigned for it during the current work.
        /// </summary>
        public readonly Dictionary<string, rayIdReqInfo> RayId_Requests = new(256);
        public readonly Dictionary<Metadata, int> MetadataId_Requests = new(256);

        public readonly Dictionary<StringKey, int> StringsCategory_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsState_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsStateType_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsException_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsMessage_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsEntryProtocol_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsEntryResource_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsExitResult_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsTag_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsRouteLookup_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsAppData_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsPropertyKey_Requests = new(256);
        public readonly Dictionary<StringKey, int> StringsPropertyValue_Requests = new(256);
        /// <summary>
        /// The *Ids dictionaries map an int to an int or long id, the same shape that the
        /// assignRealIdFromPseudoId overloads read.
        /// </summary>
        public readonly Dictionary<int, long> RayIdSet = new(256);
        public readonly Dictionary<int, int> MetadataIds = new(256);
        public readonly Dictionary<int, int> StringsCategoryIds = new(256);
        public readonly Dictionary<int, long> StringsStateIds = new(256);
        public readonly Dictionary<int, int> StringsStateTypeIds = new(256);
        public readonly Dictionary<int, long> StringsExceptionIds = new(256);
        public readonly Dictionary<int, long> StringsMessageIds = new(256);
        public readonly Dictionary<int, int> StringsEntryProtocolIds = new(256);
        public readonly Dictionary<int, int> StringsEntryResourceIds = new(256);
        public readonly Dictionary<int, int> StringsExitResultIds = new(256);
        public readonly Dictionary<int, int> StringsTagIds = new(256);
        public readonly Dictionary<int, int> StringsRouteLookupIds = new(256);
        public readonly Dictionary<int, int> StringsAppDataIds = new(256);
        public readonly Dictionary<int, int> StringsPropertyKeyIds = new(256);
        public readonly Dictionary<int, long> StringsPropertyValueIds = new(256);

        // In-Memory active tracker dictionary bundle with explicit initial capacities
        public readonly Dictionary<long, rayIdReqInfo> rayCreator_AllRays = new(256);
        /// <summary>
        /// rayCreator_NewRays keys LogRay entities to their buffered info, while
        /// rayCreator_NewRaysTmp and rayCreator_NewRaysIds hold rays and ray id strings as plain
        /// sets.
        /// </summary>
        public readonly Dictionary<LogRay, rayIdReqInfo> rayCreator_NewRays = new(256);
        public readonly HashSet<LogRay> rayCreator_NewRaysTmp = new(256);
        public readonly HashSet<string> rayCreator_NewRaysIds = new(256);
    }
    #endregion

    #region private methods
    /// <summary>
    /// Merges buffered info into a stored ray with per-field rules: nonzero ids overwrite, SourceIP
    /// and entry/exit data are only filled when still empty, level and timestamp keep the maximum,
    /// counts add up and flags accumulate.
    /// </summary>
    void UpdateDBRay(LogRay dbRay, rayIdReqInfo info)
    {
        // A null or 0 id means nothing was resolved, so an id already on the ray is kept.
        if(info.tagId != null && info.tagId != 0)
            dbRay.TagId = info.tagId;
        if (info.app_UserId != null && info.app_UserId != 0)
            dbRay.App_UserIdId = info.app_UserId;
        if (info.app_UserName != null && info.app_UserName != 0)
            dbRay.App_UserNameId = info.app_UserName;
        if (info.app_UserEmail != null && info.app_UserEmail != 0)
            dbRay.App_UserEmailId = info.app_UserEmail;

        // The first known source IP wins; later values never replace it.
        if (dbRay.SourceIP == null && info.sourceip != null)
            dbRay.SourceIP = info.sourceip;

        // Keeps the most severe level seen, for example a stored 2 merged with an info level of 4
        // becomes 4, while a following 3 leaves it at 4.
        if (dbRay.LogLevel < info.logLevel)
            dbRay.LogLevel = info.logLevel;

        // Counts accumulate over merges, so the same info must be merged only once or its entries
        // are counted twice.
        dbRay.LogEntriesCount += info.count;

        // HasFlag is true only when every bit of info.flags is already set, and OR-ing adds any
        // missing bits without removing existing ones.
        if (!dbRay.Flags.HasFlag(info.flags))
            dbRay.Flags |= info.flags;

        // The timestamp only moves forward and only when the info carries one; for example stored
        // ticks of 500 merged with 300 stay at 500.
        if (info.flags.HasFlag(RayLogFlags.HasTimestampTicks))
        {
            dbRay.TimestampTicks = Math.Max(dbRay.TimestampTicks, info.timestampTicks);
        }

        // Each call fills the next empty slot with a value not already present, so at most three
        // distinct route lookups are kept and a fourth is dropped.
        addLookup(info.RouteLookup1, dbRay);
        addLookup(info.RouteLookup2, dbRay);
        addLookup(info.RouteLookup3, dbRay);

        // Entry data is written once, when the ray has no resource id yet, and all three entry
        // fields are set together.
        if (dbRay.Entry_ResourceId == null && info.hasEntryInfo)
        {
            dbRay.Entry_ProtocolId = info.entry_ProtocolId;
            dbRay.Entry_ResourceId = info.entry_ResourceId;
            dbRay.Entry_Method = info.entry_Method.ToMethods2();
        }
        // Exit data is applied only while both the result code and the result id are still unset,
        // so the first exit seen wins.
        if (dbRay.Exit_ResultCode == 0 && dbRay.Exit_ResultId == null && info.hasExitInfo)
        {
            dbRay.Exit_ResultCode = info.exit_ResultCode;
            dbRay.Exit_ResultId = info.exit_ResultId;
            dbRay.Exit_ProcessingDuration = info.exit_ProcessingDuration;
            dbRay.Exit_TotalDuration = info.exit_TotalDuration;
        }
    }
    // This method fetches or creates a unique 32-bit integer ID for a given Metadata structure.
    // It checks the request queue first to prevent race conditions, then the memory-cached values,
    // and finally queries or inserts the unique record in the database.
    private async ValueTask<int?> getMetadataId(Metadata metadata)
    {
        // The per-thread set is read once, before any await, so later steps use the set of the
        // thread that started the call even if they resume on another thread. A thread without a
        // set yet gets its own on first use.
        var dbWriterSets = Thread.GetData(Thread.GetNamedDataSlot("LogDbSets")) as cachedProcessingSets;
        if (dbWriterSets == null) Thread.SetData(Thread.GetNamedDataSlot("LogDbSets"), dbWriterSets = new cachedProcessingSets());
        Debug.Assert(dbWriterSets != null);

        // Orphan tuples skip the shared cache and are only reused within the same thread's request
        // dictionary.
        if (metadata.IsOrphan)
        {
            lock (dbWriterSets.MetadataId_Requests)
                if (dbWriterSets.MetadataId_Requests.TryGetValue(metadata, out var requestedId))
                    return requestedId;
        }
        else
        {
            // Non-orphan tuples are checked in the shared cache first, then in this thread's
            // request dictionary, before any database work.
            var cachedResult = memCache_MetadataId.GetOrDefault(metadata);
            if (cachedResult != null)
                return cachedResult;

            lock (dbWriterSets.MetadataId_Requests)
                if (dbWriterSets.MetadataId_Requests.TryGetValue(metadata, out var requestedId))
                    return requestedId;
        }


        await using var dbCtx = newDBContext();

        int? metadataId;

        unchecked
        {
            if (metadata.IsOrphan)
            {
                // Next returns a value from 1,000,000 to int.MaxValue - 1, so the id falls between
                // -2,147,483,647 and -1,000,001 and cannot clash with positive database ids.
                metadataId = -1 - Random.Shared.Next(1_000_000, int.MaxValue);
            }
            else
            {
                // Write tuning is applied before the query so that an insert on the same context
                // uses it.
                await OptimizeDBContextForWrite(dbCtx);

                // The compiled query matches all five strings; a null result means the tuple has
                // no row yet.
                metadataId = await _efcompiled_GetMetadataId(dbCtx, false, metadata.ServiceName, metadata.ModuleName, metadata.ActionName, metadata.EntityType, metadata.EntityId);

                if (metadataId == null)
                {
                    var newMetadata = new LogEntryMetadata
                    {
                        ServiceName = metadata.ServiceName!,
                        ModuleName  = metadata.ModuleName!,
                        ActionName  = metadata.ActionName!,
                        EntityType = metadata.EntityType!,
                        EntityId = metadata.EntityId!,
                    };

                    // Counts failed saves where a follow-up lookup still found no row; after 10
                    // such failures the error is thrown.
                    var duplicateSuccessfulAttempts = 0;
                    do
                    {
                        // After a successful save the generated key is read from newMetadata.Id.
                        dbCtx.LogEntryMetadata.Add(newMetadata);
                        try
                        {
                            var tmp = await dbCtx.SaveChangesAsync();
                            Debug.Assert(tmp >= 0);

                            metadataId = newMetadata.Id;
                            duplicateSuccessfulAttempts = 0;
                            break;
                        }
                        catch (Exception exc)
                        {
                            // A failed save may mean another writer inserted the same tuple first,
                            // so the row is looked up again and its id used if it now exists.
                            try
                            {
                                var lookupMetadataId = await _efcompiled_GetMetadataId(dbCtx, false, metadata.ServiceName, metadata.ModuleName, metadata.ActionName, metadata.EntityType, metadata.EntityId);

                                if (lookupMetadataId == null)
                                {
                                    ++duplicateSuccessfulAttempts;
                                    if (duplicateSuccessfulAttempts == int.MaxValue)
                                        throw new Exception("Returning infinite duplicate_successful_attempts. aborting for safety. (shouldn't reach this)");

                                    // Only database update or provider exceptions are retried, and
                                    // only while fewer than 10 attempts have failed; for example a
                                    // DbUpdateException on the third attempt retries, any other
                                    // exception is thrown at once.
                                    if (exc is DbUpdateException or System.Data.Common.DbException && duplicateSuccessfulAttempts < 10)
                                        continue;
                                    throw;
                                }

                                duplicateSuccessfulAttempts = 0;
                                metadataId = lookupMetadataId;
                                break;
                            }
                            catch
                            {
                                // Every failure inside the recovery block, including the rethrow
                                // above and a failing lookup, ends here, so the caller always gets
                                // the original save exception.
                                throw exc;
                            }
                        }
                    } while (true);
                }
            }
        }

        // Only database-backed ids go into the shared cache; random orphan ids stay local to the
        // thread.
        if (!metadata.IsOrphan)
        {
            memCache_MetadataId.Set(metadata, metadataId);
        }

        // Recording the result lets later calls on this thread for the same tuple return it from
        // the request dictionary without touching the cache or the database.
        lock (dbWriterSets.MetadataId_Requests)
            dbWriterSets.MetadataId_Requests[metadata] = metadataId.GetValueOrDefault(); 

        return metadataId;
    }
    // Lookups a string value id in the database by its unique hash 128-bit combined code.
    public static async ValueTask<int?> getStringId32<T>(StringKey key, int maxLength, FixedSizeCache<StringKeyCodes, int?> memCache, Func<dbLoggingSchemaContext, long, long, Task<int?>> accessor)
        where T : class, IStringsEntry32, new()
    {
        // The cache is keyed by the two codes only, so a hit needs no text; the text matters only
        // when a row has to be inserted.
        var keyCodes = new StringKeyCodes(key.HashCode1, key.HashCode2);

        // A cached null counts as a miss, so ids are looked up again until a real one is stored.
        var cachedId = memCache.GetOrDefault(keyCodes);
        if (cachedId != null)
            return cachedId;

        await using var dbCtx = newDBContext();
        await OptimizeDBContextForWrite(dbCtx);

        // The accessor is the compiled query for the target table, looking a row up by its two
        // hash codes.
        var stringId = await accessor(dbCtx, key.HashCode1, key.HashCode2);

        if (stringId == null) // new entry
        {
            Debug.Assert(key.StringValue != null);
            // The hashes cover the full text but String is cut to maxLength chars. Texts that
            // differ only past the cut get separate rows with identical String.
            var dbString = new T { Hashcode1 = key.HashCode1, Hashcode2 = key.HashCode2, String = key.StringValue.AsSpan()[..Math.Min(key.StringValue.Length, maxLength)].ToString() };

            // Same insert-and-recover loop as in getMetadataId: after a failed save, an existing
            // row found by the lookup wins; otherwise database errors are retried up to 10 times.
            var duplicateSuccessfulAttempts = 0;
            do
            {
                try
                {
                    dbCtx.Add(dbString);
                    var tmp = await dbCtx.SaveChangesAsync();
                    Debug.Assert(tmp >= 0);

                    stringId = dbString.Id;
                    duplicateSuccessfulAttempts = 0;
                    break;
                }
                catch (Exception exc)
                {
                    try
                    {
                        // The lookup runs on the same context as the failed save, so a row
                        // inserted concurrently by another writer is found here.
                        var lookupId = await accessor(dbCtx, key.HashCode1, key.HashCode2);

                        if (lookupId == null)
                        {
                            ++duplicateSuccessfulAttempts;
                            if (duplicateSuccessfulAttempts == int.MaxValue)
                                throw new Exception("Returning infinite duplicate_successful_attempts. aborting for safety. (shouldn't reach this)");

                            // Non-database exceptions, or a tenth failed attempt, are rethrown and
                            // then replaced by the original exception in the outer catch.
                            if (exc is DbUpdateException or System.Data.Common.DbException && duplicateSuccessfulAttempts < 10)
                                continue;

                            throw;
                        }

                        duplicateSuccessfulAttempts = 0;
                        stringId = lookupId;
                        break;
                    }
                    catch
                    {
                        // Rethrowing the caught exception object surfaces the original save
                        // failure instead of any later lookup error.
                        throw exc;
                    }
                }
            } while (true);
        }
        
        // The resolved id is cached under the codes, so later calls with the same text skip the
        // database.
        memCache.Set(keyCodes, stringId);

        return stringId;
    }

    // Lookups a string value id in the database by its unique hash 128-bit combined code.
    public static async ValueTask<long?> getStringId64<T>(StringKey key, int maxLength, FixedSizeCache<StringKeyCodes, long?> memCache, Func<dbLoggingSchemaContext, long, long, Task<long?>> accessor)
        where T : class, IStringsEntry64, new()
    {
        // Same flow as getStringId32 for tables with 64-bit ids and a cache of long? values.
        var keyCodes = new StringKeyCodes(key.HashCode1, key.HashCode2);

        var cachedId = memCache.GetOrDefault(keyCodes);
        if (cachedId != null)
            return cachedId;

        await using var dbCtx = newDBContext();
        await OptimizeDBContextForWrite(dbCtx);

        var stringId = await accessor(dbCtx, key.HashCode1, key.HashCode2);

        if (stringId == null) // new entry
        {
            Debug.Assert(key.StringValue != null);
            // Cut to maxLength chars while the hashes still cover the full text, as in
            // getStringId32.
            var dbString = new T { Hashcode1 = key.HashCode1, Hashcode2 = key.HashCode2, String = key.StringValue.AsSpan()[..Math.Min(key.StringValue.Length, maxLength)].ToString() };

            var duplicateSuccessfulAttempts = 0;
            do
            {
                try
                {
                    dbCtx.Add(dbString);
                    var tmp = await dbCtx.SaveChangesAsync();
                    Debug.Assert(tmp >= 0);

                    stringId = dbString.Id;
                    duplicateSuccessfulAttempts = 0;
                    break;
                }
                catch (Exception exc)
                {
                    try
                    {
                        // A row inserted concurrently with the same codes is taken instead of
                        // failing.
                        var lookupId = await accessor(dbCtx, key.HashCode1, key.HashCode2);
                        
                        if (lookupId == null)
                        {
                            ++duplicateSuccessfulAttempts;
                            if (duplicateSuccessfulAttempts == int.MaxValue)
                                throw new Exception("Returning infinite duplicate_successful_attempts. aborting for safety. (shouldn't reach this)");

                            if (exc is DbUpdateException or System.Data.Common.DbException && duplicateSuccessfulAttempts < 10)
                                continue;

                            throw;
                        }

                        duplicateSuccessfulAttempts = 0;
                        stringId = lookupId;
                        break;
                    }
                    catch
                    {
                        throw exc;
                    }
                }
            } while (true);
        }
        
        // Later calls with the same codes return this id straight from the cache.
        memCache.Set(keyCodes, stringId);

        return stringId;
    }

    #region string id helpers

    /// <summary>
    /// Category texts are stored with at most 4000 chars, so a 5000-char category keeps its first
    /// 4000 chars under the hashes of all 5000.
    /// </summary>
    public static ValueTask<int?> GetStringId_Category(string text) => getStringId32<StringsCategory>(ComputeStringKey(text), 4000, memCache_StringCategoryId, _efcompiled_getStringId_StringsCategory);
    #endregion

    #endregion

    #region fields props
    /// <summary>
    /// Adds the key codes of a ray id to memCache_DeletedRays; a null id is ignored.
    /// </summary>
    public void RemoveFromCache(string id) { if (id == null) return; memCache_DeletedRays.Set(ComputeStringKeyCodes(id)); }
    /// <summary>
    /// Same as the single-id overload for each element; a null sequence or null elements are
    /// skipped.
    /// </summary>
    public void RemoveFromCache(IEnumerable<string> ids)
    {
        if (ids == null) return;
        foreach (var id in ids)
            if (id != null) 
                memCache_DeletedRays.Set(ComputeStringKeyCodes(id));
    }
    #endregion

    #region static methods
    
    /// <summary>
    /// Places a route lookup into the first empty of the three ray slots unless it is already
    /// present; with dryRun it only reports whether it would, without changing the ray. For example
    /// slots (5, null, null) with 7 become (5, 7, null) and return true, while 5 again returns
    /// false.
    /// </summary>
    private static bool addLookup(int? routeLookup, LogRay dbRay, bool dryRun = false)
    {
        if (routeLookup == null) return false;

        // A value already in any slot is never added twice, and with all three slots full the
        // method returns false.
        if (dbRay.RouteLookup1Id != routeLookup && dbRay.RouteLookup2Id != routeLookup && dbRay.RouteLookup3Id != routeLookup)
        {
            if (dbRay.RouteLookup1Id == null)
            {
                if (!dryRun) dbRay.RouteLookup1Id = routeLookup;
                return true;
            }
            if (dbRay.RouteLookup2Id == null)
            {
                if (!dryRun) dbRay.RouteLookup2Id = routeLookup;
                return true;
            }
            if (dbRay.RouteLookup3Id == null)
            {
                if (!dryRun) dbRay.RouteLookup3Id = routeLookup;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Computes a lightning-fast 128-bit hash identity directly from a raw string payload.
    /// </summary>
    public static StringKey ComputeStringKey(string? str)
    {
        // Null or empty text yields the default key: both codes 0 and no text.
        if (string.IsNullOrEmpty(str)) return new();
        
        // Two hashes over opposite directions give 128 bits of identity; for "ab" the forward pass
        // gives 97, then 97*357 ^ 98 = 34599, and the backward pass gives 98, then 98*357 ^ 97 =
        // 35019.
        long hashCode_0 = computeHashCode1(str);
        long hashCode_1 = computeHashCode2(str);

        return new StringKey(hashCode_0, hashCode_1, str);
    }

    /// <summary>
    /// Computes a lightning-fast 128-bit hash identity directly from a raw string payload.
    /// </summary>
    public static StringKeyCodes ComputeStringKeyCodes(string? str)
    {
        if (string.IsNullOrEmpty(str)) return new();

        long hashCode_0 = computeHashCode1(str);
        long hashCode_1 = computeHashCode2(str);

        return new StringKeyCodes(hashCode_0, hashCode_1);
    }

    /// <summary>
    /// Folds the chars from first to last: each step multiplies the running value by 357 and XORs
    /// in the char code.
    /// </summary>
    private static long computeHashCode1(ReadOnlySpan<char> str)
    {
        if (str.IsEmpty) return 0;

        long bits = 0;

        foreach (var c in str)
            bits = bits*357 ^ c;

        return bits;
    }

    private static long computeHashCode2(ReadOnlySpan<char> str)
    {
        if (str.IsEmpty) return 0;

        long bits = 0;

        // Same fold from the last char to the first, so it differs from computeHashCode1 except
        // for palindromes.
        for (var i = str.Length - 1; i >= 0; i--)
            bits = bits*357 ^ str[i];

        return bits;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static long? assignRealIdFromPseudoId(long? id, Dictionary<int, long> idSet)
    {
        // Null or 0 ids mean no value; an id missing from the map or mapped to 0 also yields null.
        if (id == null || id.Value == 0) return null;
        var realId = idSet.TryGetOrDefault((int)id.Value);
        return realId == 0 ? null : realId;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static int? assignRealIdFromPseudoId(int? id, Dictionary<int, int> idSet)
    {
        if (id == null || id.Value == 0) return null;
        var realId = idSet.TryGetOrDefault(id.Value);
        return realId == 0 ? null : realId;
    }

    /// <summary>
    /// The non-nullable overload returns the map's value as is, with no null mapping for missing
    /// ids.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static int assignRealIdFromPseudoId(int id, Dictionary<int, int> idSet)
    {
        return idSet.TryGetOrDefault(id);
    }

    private static async ValueTask OptimizeDBContextForWrite(dbLoggingSchemaContext db)
    {
        try
        {
            // quick optimization for sqlite database
            if (db.ProviderName == "Sqlite")
                await db.Database.ExecuteSqlRawAsync("pragma journal_mode = WAL;\r\npragma synchronous = off;\r\npragma journal_size_limit = 6144000;");
        }
        catch 
        {
            // ignore
        }
    }

    

    /// <summary>
    /// Clears the static string-id caches, so later string lookups go back to the database; the
    /// metadata and deleted-ray caches are not cleared here.
    /// </summary>
    public static void CleanupGlobalStringCaches()
    {
        memCache_StringCategoryId.Clear();
        memCache_StringStateId.Clear();
        memCache_StringStateTypeId.Clear();
        memCache_StringExceptionId.Clear();
        memCache_StringMessageId.Clear();
        memCache_StringEntryProtocolId.Clear();
        memCache_StringEntryResourceId.Clear();
        memCache_StringExitResultId.Clear();
        memCache_StringTagId.Clear();
        memCache_StringRouteLookupId.Clear();
        memCache_StringAppDataId.Clear();
        memCache_StringPropertyKeyId.Clear();
        memCache_StringPropertyValueId.Clear();
    }
    #endregion

    #region public methods
    /// <summary>
    /// The disposed flag is set before teardown starts, and each member is disposed in its own try
    /// block so one failure does not stop the others.
    /// </summary>
    public void Dispose()
    {
        IsDisposed = true;

        try { rqc_BatchUnwrap.DisposeSafe(); } catch { }
        try { rqc_LogProcessor.ForEachSafe(x => x.DisposeSafe()); } catch { }
        try { rqc_LogEntryDBWriter.DisposeSafe(); } catch { }
        try { rqc_RayUpdateRequest.ForEachSafe(x => x.DisposeSafe()); } catch { }
    }

    /// <summary>
    /// Returns null or empty input unchanged; otherwise the mode picks a hash, a partial mask or a
    /// full mask.
    /// </summary>
    internal static string? MaskPiiValue(string input, PIIHandlingModes mode)
    {
        if (string.IsNullOrEmpty(input)) return input;

        switch (mode)
        {
            // Keeps the low 24 bits of the hash as six lowercase hex digits, so a low part of
            // 0x0A1B2C becomes "0a1b2c".
            case PIIHandlingModes.Sha128:
                var tmp = input.ComputeSimpleUHash() & 0xFFFFFF;
                return $"{tmp:x6}";
            case PIIHandlingModes.Custom30:
                // Values under 8 chars are fully replaced by six asterisks, so no part of them
                // shows.
                if (input.Length < 8) return $"{new string('*', 6)}";
                // Keeps the first and last three chars around six asterisks: "abcdefghij" becomes
                // "abc******hij".
                return $"{input[..3]}{new string('*', 6)}{input[^3..]}";
            case PIIHandlingModes.Custom20:
                // Keeps the first and last three chars and replaces the middle with 16 bits of its
                // hash as four uppercase hex digits: "abcdefghij" becomes "abc-" plus the hash of
                // "defg" plus "-hij".
                if (input.Length < 8) return $"{new string('*', 6)}";
                // At exactly 8 chars the middle range holds two chars, so the hash part comes from
                // a short string.
                return $"{input[..3]}-{input[3..^3].ComputeSimpleUHash() & 0xFFFF:X4}-{input[^3..]}";
            // Any other mode masks the whole value with six asterisks.
            default:
                return $"{new string('*', 6)}";
        }
    }

    /// <summary>
    /// Masks each regex match with MaskPiiValue and caches the result against the input string
    /// instance, so repeated identical strings are masked once.
    /// </summary>
    internal static string? MaskPiiInText(string input, Regex regex, PIIHandlingModes mode, ConditionalWeakTable<string, string> cache)
    {
        if (string.IsNullOrEmpty(input)) return input;
        // ConditionalWeakTable matches by reference, so an equal string held in another instance
        // misses the cache and is masked again.
        if (cache.TryGetValue(input, out var value)) return value;

        // Each match is masked on its own; text between matches stays unchanged.
        var newValue = regex.Replace(input, (m) => MaskPiiValue(m.Value, mode)!);

        // Only changed strings are passed to WeakInternSafe; unchanged input is returned as the
        // same instance.
        if (newValue != input)
            newValue = Helpers.WeakInternSafe(newValue);

        // If another thread added this input first, TryAdd leaves the existing entry and this call
        // still returns its own result.
        cache.TryAdd(input, newValue);

        return newValue;
    }

    /// <summary>
    /// Rewrites the message and every property value of the log in place, using the same regex,
    /// mode and cache.
    /// </summary>
    internal static void MaskPiiInLog(LogMsgBatch.LogMsg log, Regex regex, PIIHandlingModes mode, ConditionalWeakTable<string, string> cache)
    {
        // A null or empty message is passed through unchanged by MaskPiiInText.
        log.Message = MaskPiiInText(log.Message, regex, mode, cache)!;
        // Logs without properties only have their message masked.
        if (log.Properties != null)
            for (var i = 0; i < log.Properties.Length; i++)
                log.Properties[i].Value = MaskPiiInText(log.Properties[i].Value, regex, mode, cache)!;
    }
    #endregion
}

/*
 * Resolves log metadata and hashed strings to int or long row IDs in the logging database, adding
 * a row when none exists. Each lookup checks an in-memory cache, then opens a fresh context from
 * Registry.DB_Logging, queries by key, inserts on a miss, and caches the resulting ID. A failed
 * insert, such as when another writer adds the same row first, leads to a short random delay and a
 * retry that checks the cache and database again. The two string methods run the same steps and
 * differ only in ID width; the caller supplies the query delegate, the cache and the column length
 * limit.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

internal sealed partial class LogDBWriter : IDisposable
{
    /// <summary>
    ///   Retrieves the metadata ID for the given <paramref name="metadata" />. If not found, creates a new metadata entry
    ///   in DB
    /// </summary>
    /// <returns>The metadata ID.</returns>
    private async ValueTask<int?> GetMetadataIdAsync(Metadata metadata)
    {
        // Fast path: a cache hit returns without opening a database context.
        if (memCache_MetadataId.TryGetValue(metadata, out var cachedMetadataId)) return cachedMetadataId;

        try
        {
            // Up to 10 attempts, one per failed insert; any exception outside the insert try, such
            // as from GetDB or the compiled query, is swallowed by the outer catch and ends in
            // null.
            for (var totalTries = 0; totalTries < 10; totalTries++)
            {
                // Checked again on each attempt because a concurrent caller may have cached the ID
                // during the previous delay.
                if (memCache_MetadataId.TryGetValue(metadata, out cachedMetadataId)) return cachedMetadataId;

                // A new context per attempt, disposed at the end of the iteration, so an entity
                // from a failed SaveChangesAsync is not still tracked on the next attempt.
                await using var db = Registry.DB_Logging.GetDB();
                var metadataId = await _efcompiled_GetMetadataId(
                    db, metadata.IsOrphan, metadata.ServiceName, metadata.ModuleName, metadata.ActionName,
                    metadata.EntityType, metadata.EntityId
                );
                if (metadataId is null)
                {
                    var logEntryMetadata = new LogEntryMetadata
                    {
                        IsOrphan = metadata.IsOrphan,
                        ServiceName = metadata.ServiceName,
                        ModuleName = metadata.ModuleName,
                        ActionName = metadata.ActionName,
                        EntityType = metadata.EntityType,
                        EntityId = metadata.EntityId
                    };

                    try
                    {
                        db.Add(logEntryMetadata);
                        // A failure here is treated as a lost race or transient error; the loop
                        // waits briefly and re-queries, so a row inserted by another writer is
                        // then found instead of duplicated.
                        await db.SaveChangesAsync();
                    }
                    catch
                    {
                        await Task.Delay(MathTools.GetRandomNumber(1, 30));
                        continue;
                    }

                    // EF Core fills in the generated key on the tracked entity after
                    // SaveChangesAsync succeeds.
                    metadataId = logEntryMetadata.Id;
                }

                memCache_MetadataId.Set(metadata, metadataId);
                return metadataId;
            }
        }
        catch
        {
        }

        // Reached after 10 failed inserts or any swallowed exception; callers get null rather than
        // an exception.
        return null;
    }

    /// <summary>Retrieves the string ID from the master log database.</summary>
    /// <param name="key">the key.</param>
    private async ValueTask<int?> GetStringIdAsync_Master<T>(Func<dbLoggingSchemaContext, long, long, Task<int?>> accessor, StringKey key, FixedSizeCache<StringKeyCodes, int?> memCache, int maxLength)
        where T : class, IStringsEntry32, new()
    {
        // The cache and database are keyed only by the two hash codes, so two strings with the
        // same hash pair resolve to the same ID.
        var cacheKey = new StringKeyCodes(key.HashCode1, key.HashCode2);
        if (memCache.TryGetValue(cacheKey, out int? cachedStringId)) return cachedStringId;

        // Two nested loops: the inner one retries failed inserts up to 10 times, and the outer one
        // restarts after exceptions or an exhausted inner loop, for up to 100 database attempts in
        // total.
        for (var totalTries = 0; totalTries < 10; totalTries++)
            try
            {
                for (var dbTries = 0; dbTries < 10; dbTries++)
                {
                    if (memCache.TryGetValue(cacheKey, out cachedStringId)) return cachedStringId;

                    await using var db = Registry.DB_Logging.GetDB();
                    var stringId = await accessor(db, key.HashCode1, key.HashCode2);
                    if (stringId is null)
                    {
                        // The plain string is clamped to the column limit; a maxLength of 0 stores
                        // no plain text at all.
                        var entry = new T
                            {
                                Hashcode1 = key.HashCode1,
                                Hashcode2 = key.HashCode2,
                                String = maxLength == 0 ? null : key.StringValue!.Clamp(maxLength),
                            };

                        // Compression is used only for strings over the column limit and only when
                        // the entry type implements ICompressedStringsEntry.
                        if(key.StringValue is not null && key.StringValue.Length > maxLength)
                        {
                            if(entry is ICompressedStringsEntry compressedStringEntry)
                                try
                                {
                                    // Input is first capped at ten times the compressed limit; for
                                    // example, with a limit of 4000, at most 40000 characters are
                                    // compressed, and if the result still has a length of 4000 or
                                    // more, only the first 3800 characters are compressed again.
                                    var compressed = key.StringValue.Clamp(compressedStringEntry.CompressedStringMaxLength * 10).Compress();
                                    if(compressed is not null && compressed.Length > 0)
                                    {
                                        if(compressed.Length >= compressedStringEntry.CompressedStringMaxLength)
                                            compressed = key.StringValue.Clamp(compressedStringEntry.CompressedStringMaxLength - 200).Compress();

                                        compressedStringEntry.CompressedString = compressed;
                                        // Clearing String leaves the compressed form as the only
                                        // stored copy; if compression throws, the clamped plain
                                        // string is kept.
                                        entry.String=null;
                                    }
                                }
                                catch
                                {
                                    //Nothing to do really
                                }
                        }

                        try
                        {
                            db.Add(entry);
                            await db.SaveChangesAsync();
                        }
                        catch
                        {
                            await Task.Delay(MathTools.GetRandomNumber(1, 30));
                            continue;
                        }

                        stringId = entry.Id;
                    }

                    // The new or found ID is cached so later calls with the same hash pair skip
                    // the database.
                    memCache.Set(cacheKey, stringId);
                    return stringId;
                }
            }
            catch
            {
                //Wait for the DB to become healthier
                await Task.Delay(150);
            }

        // Reached only after every inner and outer attempt has failed.
        return null;
    }

    /// <summary>Retrieves the string ID from the master log database.</summary>
    /// <param name="key">the key.</param>
    private async ValueTask<long?> GetStringId64Async_Master<T>(Func<dbLoggingSchemaContext, long, long, Task<long?>> accessor, StringKey key, FixedSizeCache<StringKeyCodes, long?> memCache, int maxLength)
        where T : class, IStringsEntry64, new()
    {
        // Same algorithm as GetStringIdAsync_Master, but for entries whose IDs are long.
        var cacheKey = new StringKeyCodes(key.HashCode1, key.HashCode2);
        if (memCache.TryGetValue(cacheKey, out long? cachedStringId)) return cachedStringId;

        // Up to 10 outer rounds of 10 inner attempts each; exceptions cause a 150 ms pause before
        // the next round.
        for (var totalTries = 0; totalTries < 10; totalTries++)
            try
            {
                for (var dbTries = 0; dbTries < 10; dbTries++)
                {
                    if (memCache.TryGetValue(cacheKey, out cachedStringId)) return cachedStringId;

                    await using var db = Registry.DB_Logging.GetDB();
                    var stringId = await accessor(db, key.HashCode1, key.HashCode2);
                    if (stringId is null)
                    {
                        var entry = new T
                            {
                                Hashcode1 = key.HashCode1,
                                Hashcode2 = key.HashCode2,
                                String = maxLength == 0 ? null : key.StringValue!.Clamp(maxLength),
                            };

                        // As in the int variant, oversized strings are compressed only for types
                        // implementing ICompressedStringsEntry.
                        if(key.StringValue is not null && key.StringValue.Length > maxLength)
                        {
                            if(entry is ICompressedStringsEntry compressedStringEntry)
                                try
                                {
                                    // The 10× cap and the shorter second try with 200 fewer
                                    // characters keep the compressed value under
                                    // CompressedStringMaxLength.
                                    var compressed = key.StringValue.Clamp(compressedStringEntry.CompressedStringMaxLength * 10).Compress();
                                    if(compressed is not null && compressed.Length > 0)
                                    {
                                        if(compressed.Length >= compressedStringEntry.CompressedStringMaxLength)
                                            compressed = key.StringValue.Clamp(compressedStringEntry.CompressedStringMaxLength - 200).Compress();

                                        compressedStringEntry.CompressedString = compressed;
                                        entry.String=null;
                                    }
                                }
                                catch
                                {
                                    //Nothing to do really
                                }
                        }

                        try
                        {
                            db.Add(entry);
                            await db.SaveChangesAsync();
                        }
                        catch
                        {
                            // A randomized short wait before retrying, so concurrent writers that
                            // collided on the same hash pair are less likely to collide again.
                            await Task.Delay(MathTools.GetRandomNumber(1, 30));
                            continue;
                        }

                        stringId = entry.Id;
                    }

                    memCache.Set(cacheKey, stringId);
                    return stringId;
                }
            }
            catch
            {
                //Wait for the DB to become healthier
                await Task.Delay(150);
            }

        // Null signals that no ID could be found or created.
        return null;
    }
}

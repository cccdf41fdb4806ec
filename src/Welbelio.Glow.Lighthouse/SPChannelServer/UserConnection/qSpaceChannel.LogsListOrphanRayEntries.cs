/*
 * Answers a channel request for the log entries of the current qSpace's logging slot and returns
 * them newest first, each with its strings, its properties and its entity id. The handler checks
 * the permission, then loads the matching metadata rows into memory keyed by id. Next it builds
 * the entry query from those ids, the time filters and an optional category, and loads a capped
 * number of rows with their string rows included. A second query then fetches the properties of
 * just those rows. Any exception becomes a response with IsSuccess false.
 */
#region

using Microsoft.EntityFrameworkCore;

using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel.Channels;

using ListOrphanRayEntries = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries;



#endregion

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{





    private async Task<ListOrphanRayEntries.Response> handle_qSpace_Logs_ListOrphanRayEntries(ListOrphanRayEntries.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // The permission check runs before any database work. If it throws, the catch below
            // turns the exception into the response.
            await CheckPermission(LogsPermissions.View);

            var qSpaceId = this.qSpaceId;

            await using var context = Registry.DB_Logging.GetDB();

            // Entries are read per slot, so without a slot there is no table to query.
            if (!qSpace.SlotId.HasValue)
                return new ListOrphanRayEntries.Response
                {
                    IsSuccess = false,
                    Message = "No logging slot assigned to qspace"
                };

            var slotId = qSpace.SlotId.Value;

            var entries = context.GetLogEntries(slotId);

            var metadataE = context.LogEntryMetadata.AsQueryable();
            if (req.ServiceName is not null)
                metadataE = metadataE.Where(g => g.ServiceName == req.ServiceName);

            // When IncludeNonOrphans is false, EntityTypes is ignored and only orphan "Firefly"
            // metadata is kept. When it is true and EntityTypes is null or empty, no entity type
            // filter applies.
            if (!req.IncludeNonOrphans)
                metadataE = metadataE.Where(g => g.IsOrphan && g.EntityType == "Firefly");
            else if (req.EntityTypes is { Length: > 0 })
                metadataE = req.EntityTypes.Length == 1 && req.EntityTypes[0] == "Firefly"
                    ? metadataE.Where(g => g.EntityType == "Firefly")
                    : metadataE.Where(g => req.EntityTypes.Contains(g.EntityType));

            if (req.EntityId is not null)
                metadataE = metadataE.Where(g => g.EntityId == req.EntityId);

            // The dictionary is used again at the end to look up each entry's EntityId. Every
            // returned entry's MetadataId is a key, because of the filter just below.
            var metadata = await metadataE.AsNoTracking().ToDictionaryAsync(e => e.Id);

            // With no matching metadata, no entry can match either, so this returns success with
            // no entries and no categories.
            if (metadata == null || metadata.Count == 0)
            {
                return new ListOrphanRayEntries.Response
                {
                    IsSuccess = true
                };
            }

            var metadataIds = metadata.Select(e => e.Key).ToList();

            // EF Core translates Contains on the in-memory id list into an IN clause.
            var e_logs = entries.Where(e => metadataIds.Contains(e.MetadataId));

            // The comparison is strict, so an entry stamped exactly at FromTick is left out. A
            // caller that passes its newest seen timestamp gets only later entries.
            e_logs = e_logs.Where(e => e.TimestampTicks > req.FromTick);
            // For non-orphan metadata, only entries after its cutoff are kept. With a cutoff of
            // 1000, an entry at 1000 is dropped and one at 1001 is kept. Orphan metadata keeps all
            // of its entries.
            e_logs = e_logs.Where(e => e.Metadata.IsOrphan || e.TimestampTicks > e.Metadata.OrphanLogsCuttoffTicks);


            int? categoryId;
            if (!string.IsNullOrWhiteSpace(req.Filter_Category))
            {
                categoryId = await LogDBWriter.GetStringId_Category(req.Filter_Category);

                // An unknown category name cannot match any entry, so the result is an empty
                // success.
                if (categoryId == null)
                    return new ListOrphanRayEntries.Response
                    {
                        IsSuccess = true
                    };

                e_logs = e_logs.Where(e => e.CategoryId == categoryId);
            }

            // The entries are sorted before Take, so the newest ones are returned. The count is
            // limited to between 1 and 50000, so a requested 0 yields 1.
            var logs = await e_logs.Include(e => e.Category).Include(e => e.Message).Include(e => e.State).Include(e => e.StateType).Include(e => e.Exception).OrderByDescending(e => e.TimestampTicks).AsNoTracking().Take(req.MaxLogCount.Clamp(1, 50000)).ToListAsync(cancellationToken);
            if (logs == null)
            {
                return new ListOrphanRayEntries.Response
                {
                    IsSuccess = false,
                    Message = "Could not find service group"
                };
            }

            if (logs.Count == 0)
            {
                // Even an empty result carries the category set when the caller asks for it. The
                // set is null when the qSpace has no writer.
                return new ListOrphanRayEntries.Response { IsSuccess = true, Categories = req.GetCategories ? qSpace.RayLogDBWriter?.LatestSet_Category?.ToList() : null};
            }


            // The entries' string columns come with them (Include above); their properties are
            // read from the slot's property table in one query.
            var propertiesLookup = await loadLogEntryProperties(context, slotId, logs.Select(l => l.Id).ToList(), cancellationToken);

            // Properties is null for an entry that has no property rows, because GetValueOrDefault
            // returns the default.
            return new ListOrphanRayEntries.Response
            {
                IsSuccess = true,
                Categories = req.GetCategories ? qSpace.RayLogDBWriter?.LatestSet_Category?.ToList() : null,
                Entries = logs.Select(e => new ListOrphanRayEntries.Response.LogEntryDescriptor
                {
                    Id = e.Id,
                    TimestampTicks = e.TimestampTicks,
                    LogLevel = e.LogLevel,
                    Flags = e.Flags,
                    MetadataId = e.MetadataId,
                    OperationId = e.OperationId,
                    PhotonId_Nonce = e.PhotonId_Nonce,
                    Scope = new() { Id = e.Scope_Id, ParentId = e.Scope_ParentId, Value = e.Scope_Value },
                    EventId = new() { Id = e.Event_Id, Name = e.Event_Name },
                    Category = logString(e.Category),
                    Message = logString(e.Message),
                    Properties = propertiesLookup.GetValueOrDefault(e.Id),
                    State = logString(e.State),
                    StateType = logString(e.StateType),
                    Exception = logString(e.Exception),
                    EntityId = metadata[e.MetadataId].EntityId,
                }).ToList(),
            };
        }
        catch (Exception exc)
        {
            // Permission denials are expected, so only other exceptions trigger the debug assert.
            if (exc is not PermissionDeniedException)
                DebugEx.Assert(exc, "Unhandled exception");

            // The inner exception's message is preferred when there is one.
            return new ListOrphanRayEntries.Response
            {
                IsSuccess = false,
                IsPermissionDenied = exc is PermissionDeniedException,
                Message = exc.InnerException?.Message ?? exc.Message,
            };
        }
    }

    /// <summary>
    /// The text of a strings-table row: its compressed form when the writer stored one, else the
    /// plain string.
    /// </summary>
    private static string? logString(IStringsEntry? s) =>
        s is ICompressedStringsEntry { CompressedString: { Length: > 0 } compressed } ? compressed.DecompressString() : s?.String;

    /// <summary>
    /// Properties of the given entries of one slot, by entry id: key text to value text (or the
    /// numeric value when the property has no text value).
    /// </summary>
    private static async Task<Dictionary<long, Dictionary<string, string>>> loadLogEntryProperties(dbLoggingSchemaContext context, int slotId, List<long> entryIds, CancellationToken cancellationToken)
    {
        var properties = context.GetLogEntriesProperties(slotId);
        // An empty id list short-circuits here, before the IN query.
        if (properties == null || entryIds.Count == 0)
            return new();
        var rows = await properties.Where(p => entryIds.Contains(p.LogEntryId)).Include(p => p.Key).Include(p => p.Value).AsNoTracking().ToListAsync(cancellationToken);
        var result = new Dictionary<long, Dictionary<string, string>>();
        foreach (var p in rows)
        {
            // Rows arrive flat, so they are grouped into one map per entry here.
            if (!result.TryGetValue(p.LogEntryId, out var map))
                result[p.LogEntryId] = map = new Dictionary<string, string>();
            // A missing key row maps to the empty string, and a later row with the same key
            // overwrites the earlier one. Numeric values use the invariant culture, so 1.5 is
            // written as "1.5".
            map[p.Key?.String ?? string.Empty] = p.Value != null ? logString(p.Value)! : p.NumValue?.ToString(System.Globalization.CultureInfo.InvariantCulture)!;
        }
        return result;
    }
}

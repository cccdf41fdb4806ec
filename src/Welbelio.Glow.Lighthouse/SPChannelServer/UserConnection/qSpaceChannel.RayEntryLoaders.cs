/*
 * Builds the lookup maps a ray-entry listing needs and turns each stored log entry into a response
 * descriptor. Each loader collects the distinct ids of one kind from the in-memory logs list,
 * opens its own logging database context, reads only the matching rows without change tracking,
 * and maps id to text, preferring the decompressed copy when one is stored. BuildDescriptor only
 * reads the lookup fields, so the maps it uses should be set before it is called.
 * ListOrphanRayEntriesState keeps the same kind of state for the orphan listing, with its request
 * and token carried in a RequestContext.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel.Channels;
using ListOrphanRayEntriesMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        private sealed partial class ListRayEntriesState
        {
            internal async Task<Dictionary<long, string>> LoadMessageStrings()
            {
                // The hash set removes repeats, so shared ids are queried once: entries with
                // MessageIds 7, 7 and 9 give the set {7, 9} and a two-item Contains filter.
                var _ids = logs.Select(e => e.MessageId).ToHashSet();

                await using var logdb = Registry.DB_Logging.GetDB();
                // A row with CompressedString set is decompressed and its plain String is ignored;
                // otherwise String is used as is.
                return (await logdb.StringsMessage.AsNoTracking()
                    .Where(g => _ids.Contains(g.Id))
                    .ToListAsync(cancellationToken))?
                    .ToDictionaryEx(kv => kv.Id, kv => kv.CompressedString != null ? kv.CompressedString.DecompressString() : kv.String);
            }

            internal async Task<Dictionary<long, Dictionary<string, string>>?> LoadPropertiesAsync()
            {
                // Only entries flagged with HasProperties have properties. With
                // none flagged, the query is skipped and null is returned, not an empty map.
                var propertyRequests = logs.Where(e => e.Flags.HasFlag(LogEntryFlags.HasProperties)).Select(e => e.Id).ToList();
                if (propertyRequests.Count == 0)
                    return null;

                await using var logdb = Registry.DB_Logging.GetDB();
                // Rows are scoped to slotId and projected to the key text plus both value forms,
                // so whole property entities are never loaded.
                var propertyList = await logdb.GetLogEntriesProperties(slotId)
                    .AsNoTracking()
                    .Where(p => propertyRequests.Contains(p.LogEntryId))
                    .Select(p => new
                    {
                        p.LogEntryId,
                        KeyString = p.Key.String,
                        ValueString = p.Value.String,
                        ValueCompressed = p.Value.CompressedString
                    })
                    .ToListAsync(cancellationToken);

                // Rows are grouped per log entry id; a key repeated for the same entry keeps the
                // value of the last row read.
                var propertiesByEntry = new Dictionary<long, Dictionary<string, string>>();
                foreach (var prop in propertyList)
                {
                    if (prop is null) continue;
                    // A row that throws, for example in DecompressString, is dropped and the loop
                    // goes on. The entry's map is created before the value is read, so an entry
                    // whose only property fails still appears, with an empty map.
                    try
                    {
                        if (!propertiesByEntry.TryGetValue(prop.LogEntryId, out var dict))
                            propertiesByEntry[prop.LogEntryId] = dict = new Dictionary<string, string>();

                        dict[prop.KeyString] = prop.ValueCompressed != null ?
                            prop.ValueCompressed.DecompressString() :
                            prop.ValueString;
                    }
                    catch { }
                }
                // When entries are flagged but no property rows match, this is an empty map rather
                // than null.
                return propertiesByEntry;
            }

            internal async Task<Dictionary<long, string>> LoadStateStrings()
            {
                // Same pattern as LoadMessageStrings, keyed by StateId and reading the state
                // string table.
                var _ids = logs.Select(e => e.StateId).ToHashSet();

                await using var logdb = Registry.DB_Logging.GetDB();
                return (await logdb.StringsState.AsNoTracking()
                    .Where(g => _ids.Contains(g.Id))
                    .ToListAsync(cancellationToken))?
                    .ToDictionaryEx(kv => kv.Id, kv => kv.CompressedString != null ? kv.CompressedString.DecompressString() : kv.String);
            }

            internal async Task<Dictionary<int, string>> LoadStateTypeStrings()
            {
                // State type strings are int-keyed and read from String only; this loader never
                // decompresses.
                var _ids = logs.Select(e => e.StateTypeId).ToHashSet();

                await using var logdb = Registry.DB_Logging.GetDB();
                return (await logdb.StringsStateType.AsNoTracking()
                    .Where(g => _ids.Contains(g.Id))
                    .ToListAsync(cancellationToken))?
                    .ToDictionaryEx(kv => kv.Id, kv => kv.String);
            }

            internal async Task<Dictionary<long, string>> LoadExceptionStrings()
            {
                // Exception text is read like message text, with the compressed copy taking
                // precedence.
                var _ids = logs.Select(e => e.ExceptionId).ToHashSet();

                await using var logdb = Registry.DB_Logging.GetDB();
                return (await logdb.StringsException.AsNoTracking()
                    .Where(g => _ids.Contains(g.Id))
                    .ToListAsync(cancellationToken))?
                    .ToDictionaryEx(kv => kv.Id, kv => kv.CompressedString != null ? kv.CompressedString.DecompressString() : kv.String);
            }

            internal Response.LogEntryDescriptor BuildDescriptor(LogEntry m)
            {
                // Plain columns are copied straight across; Scope and EventId are rebuilt as
                // nested objects from the flattened columns.
                var out_e = new Response.LogEntryDescriptor()
                {
                    Id = m.Id,
                    TimestampTicks = m.TimestampTicks,
                    LogLevel = m.LogLevel,
                    Flags = m.Flags,
                    MetadataId = m.MetadataId,
                    OperationId = m.OperationId,
                    PhotonId_Nonce = m.PhotonId_Nonce
                };

                out_e.Scope = new()
                {
                    Id = m.Scope_Id,
                    ParentId = m.Scope_ParentId,
                    Value = m.Scope_Value
                };

                out_e.EventId = new()
                {
                    Id = m.Event_Id,
                    Name = m.Event_Name
                };

                // A null foreign id is looked up as 0, and a key missing from a map gives null, so
                // unresolved text stays null in the descriptor.
                out_e.Category = stringCategoryLookup.TryGetOrDefault(m.CategoryId ?? 0, null);
                out_e.Message = stringMessageLookup.TryGetOrDefault(m.MessageId ?? 0, null);
                // propertiesLookup may be null when no entry was flagged with HasProperties, and
                // the null-conditional call then leaves Properties null.
                out_e.Properties = propertiesLookup?.TryGetOrDefault(m.Id, null);
                out_e.State = stringStateLookup.TryGetOrDefault(m.StateId ?? 0, null);
                out_e.StateType = stringStateTypeLookup.TryGetOrDefault(m.StateTypeId ?? 0, null);
                out_e.Exception = stringExceptionLookup.TryGetOrDefault(m.ExceptionId ?? 0, null);

                return out_e;
            }
        }

        /// <summary>
        /// Holds a ray id in its normalized string form.
        /// </summary>
        private sealed class NormalizedRayIdFilter
        {
            public string normaRayId_String;
        }

        /// <summary>
        /// Keeps the orphan-listing request together with the token its loaders pass to their
        /// queries.
        /// </summary>
        private sealed class RequestContext
        {
            public ListOrphanRayEntriesMessages.Request req;
            public CancellationToken cancellationToken;
        }

        private sealed partial class ListOrphanRayEntriesState
        {
            /// <summary>
            /// Shared state for one orphan listing: the loaded log entries, their slot, the
            /// per-kind text lookups and the metadata keyed by id.
            /// </summary>
            public List<int> metadataIds;
            public List<LogEntry> logs;
            public int slotId;
            public Dictionary<int, string> stringCategoryLookup;
            public Dictionary<long, string> stringMessageLookup;
            public Dictionary<long, Dictionary<string, string>> propertiesLookup;
            public Dictionary<long, string> stringStateLookup;
            public Dictionary<int, string> stringStateTypeLookup;
            public Dictionary<long, string> stringExceptionLookup;
            public Dictionary<int, LogEntryMetadata> metadata;
            public RequestContext requestContext;

            /// <summary>
            /// Category strings are int-keyed and read from String only, with no decompression
            /// step.
            /// </summary>
            internal async Task<Dictionary<int, string>> LoadCategoryStrings()
            {
                var _ids = logs.Select(e => e.CategoryId).ToHashSet();

                await using var logdb = Registry.DB_Logging.GetDB();
                // This loader takes its cancellation token from requestContext.
                return (await logdb.StringsCategory.AsNoTracking()
                    .Where(g => _ids.Contains(g.Id))
                    .ToListAsync(requestContext.cancellationToken))?
                    .ToDictionaryEx(kv => kv.Id, kv => kv.String);
            }
        }
    }
}

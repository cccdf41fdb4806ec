/*
 * Loads the texts and properties that a batch of log entries in `logs` refers to from the logging
 * database, then turns each entry into a response descriptor. Each string loader gathers the
 * distinct ids of one kind from `logs`, queries one table without change tracking, and maps id to
 * text, preferring a stored compressed form over the plain one. BuildDescriptor does not call the
 * loaders; it reads fields such as stringMessageLookup and propertiesLookup, so those fields need
 * to hold the loaded dictionaries before it is called.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel.Channels;
using SPChannelMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    private sealed partial class ListOrphanRayEntriesState
    {
        #region Rays
        #region Logging
        #region List OrphanRay Entries
        internal async Task<Dictionary<long, Dictionary<string, string>>?> LoadPropertiesAsync()
        {
            // Only entries flagged HasProperties are queried, so entries without the flag never
            // get a key in the returned dictionary.
            var propertyRequests = logs.Where(e => e.Flags.HasFlag(API.Internal.Lighthouse.LogEntryFlags.HasProperties)).Select(e => e.Id).ToList();
            // Returning null here skips opening a database context when there is nothing to load;
            // BuildDescriptor reads propertiesLookup with ?. so a null result is handled.
            if (propertyRequests.Count == 0)
                return null;

            // Each loader opens and disposes its own context, so the loaders share no context.
            await using var context = Registry.DB_Logging.GetDB();

            // The projection fetches only the entry id and the key and value texts instead of
            // whole property rows.
            var props = await context.GetLogEntriesProperties(slotId)
                .AsNoTracking()
                .Where(p => propertyRequests.Contains(p.LogEntryId))
                .Select(p => new
                {
                    p.LogEntryId,
                    Key = p.Key.String,
                    Value = p.Value.String,
                    ValueCompressed = p.Value.CompressedString,
                })
                .ToListAsync(requestContext.cancellationToken);

            var dict = new Dictionary<long, Dictionary<string, string>>();

            foreach (var p in props)
            {
                if (p is null) continue;

                // Rows are grouped by entry, for example rows (7, "a") and (7, "b") give dict[7]
                // holding keys "a" and "b".
                if (!dict.TryGetValue(p.LogEntryId, out var inner))
                    dict[p.LogEntryId] = inner = new Dictionary<string, string>();

                // If one entry has two rows with the same key, the later row overwrites the
                // earlier one.
                inner[p.Key] = p.ValueCompressed != null ? p.ValueCompressed.DecompressString() : p.Value;
            }

            return dict;
        }

        internal async Task<Dictionary<long, string>?> LoadStateStrings()
        {
            // ToHashSet removes repeated ids, so the Contains filter sends each id once even when
            // many entries share a state.
            var _ids = logs.Select(e => e.StateId).ToHashSet();
            await using var logdb = Registry.DB_Logging.GetDB();
            var d = await logdb.StringsState
                .AsNoTracking()
                .Where(g => _ids.Contains(g.Id))
                .ToListAsync(requestContext.cancellationToken);

            return d?.ToDictionaryEx(kv => kv.Id, kv => (kv.CompressedString != null) ? kv.CompressedString.DecompressString(50) : kv.String);
        }

        internal async Task<Dictionary<int, string>?> LoadStateTypeStrings()
        {
            var _ids = logs.Select(e => e.StateTypeId).ToHashSet();
            await using var logdb = Registry.DB_Logging.GetDB();
            var d = await logdb.StringsStateType
                .AsNoTracking()
                .Where(g => _ids.Contains(g.Id))
                .ToListAsync(requestContext.cancellationToken);

            // Unlike the other string loaders, state type strings are mapped from the plain String
            // column only, with no compressed form.
            return d?.ToDictionaryEx(kv => kv.Id, kv => kv.String);
        }

        internal async Task<Dictionary<long, string>?> LoadExceptionStrings()
        {
            var _ids = logs.Select(e => e.ExceptionId).ToHashSet();
            await using var logdb = Registry.DB_Logging.GetDB();
            var d = await logdb.StringsException
                .AsNoTracking()
                .Where(g => _ids.Contains(g.Id))
                .ToListAsync(requestContext.cancellationToken);

            return d?.ToDictionaryEx(kv => kv.Id, kv => (kv.CompressedString != null) ? kv.CompressedString.DecompressString(50) : kv.String);
        }

        internal async Task<Dictionary<long, string>?> LoadMessageStrings()
        {
            var _ids = logs.Select(e => e.MessageId).ToHashSet();
            await using var logdb = Registry.DB_Logging.GetDB();
            var d = await logdb.StringsMessage
                .AsNoTracking()
                .Where(g => _ids.Contains(g.Id))
                .ToListAsync(requestContext.cancellationToken);

            return d?.ToDictionaryEx(kv => kv.Id, kv => (kv.CompressedString != null) ? kv.CompressedString.DecompressString(50) : kv.String);
        }

        internal SPChannelMessages.qSpace.Logs.ListOrphanRayEntries.Response.LogEntryDescriptor BuildDescriptor(LoggingDatabase.LogEntry m)
        {
            var le = new SPChannelMessages.qSpace.Logs.ListOrphanRayEntries.Response.LogEntryDescriptor()
            {
                Id = m.Id,
                TimestampTicks = m.TimestampTicks,
                LogLevel = m.LogLevel,
                Flags = m.Flags,
                MetadataId = m.MetadataId,
                OperationId = m.OperationId,
                PhotonId_Nonce = m.PhotonId_Nonce,
            };

            le.Scope = new()
            {
                Id = m.Scope_Id,
                ParentId = m.Scope_ParentId,
                Value = m.Scope_Value,
            };
            le.EventId = new()
            {
                Id = m.Event_Id,
                Name = m.Event_Name,
            };
            // GetValueOrDefault turns a null id into 0, so an entry with no reference is looked up
            // under key 0.
            le.Category = stringCategoryLookup.TryGetOrDefault(m.CategoryId.GetValueOrDefault());
            le.Message = stringMessageLookup.TryGetOrDefault(m.MessageId.GetValueOrDefault());
            // propertiesLookup is null when no entry had properties, and then Properties stays
            // null.
            le.Properties = propertiesLookup?.TryGetOrDefault(m.Id);
            le.State = stringStateLookup.TryGetOrDefault(m.StateId.GetValueOrDefault());
            le.StateType = stringStateTypeLookup.TryGetOrDefault(m.StateTypeId.GetValueOrDefault());
            le.Exception = stringExceptionLookup.TryGetOrDefault(m.ExceptionId.GetValueOrDefault());
            // The entity id comes from metadata keyed by MetadataId; ?. yields null when that
            // lookup returns no object.
            le.EntityId = metadata.TryGetOrDefault(m.MetadataId)?.EntityId;

            return le;
        }
        #endregion
        #endregion
        #endregion
    }
}

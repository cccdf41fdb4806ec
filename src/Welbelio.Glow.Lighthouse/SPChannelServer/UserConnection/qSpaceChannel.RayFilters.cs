/*
 * Builds the filtered query behind a log listing: ApplyRayFilters takes a query over LogRay rows,
 * adds one Where clause for each filter that was supplied, and returns the combined query without
 * running it. Each clause is ANDed onto the previous ones. Most text filters share one wildcard
 * convention: a leading '*' means ends-with, a trailing '*' means starts-with, both mean contains,
 * and none means equality. Service, module and action names are first matched against precomputed
 * route lookup strings, and only what that cannot cover falls back to searching log entries. Exact
 * message and property values are resolved to stored string ids through separate database lookups,
 * which run here while the query is built.
 */
using Microsoft.EntityFrameworkCore;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Request;
using Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel.Channels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        /// <summary>
        /// Returns rayQuery narrowed by every filter that is set; a null, empty or default filter
        /// adds no clause. The only database work done here is the string-id lookups for exact
        /// message and property matches. isCount only affects the property filters, which are
        /// skipped when it is true.
        /// </summary>
        async Task<IQueryable<LogRay>> ApplyRayFilters(IQueryable<LogRay> rayQuery, string? sourceIP, string? clientId, string filter_ServiceName, string filter_ModuleName, string filter_ActionName, string filter_ErrorName, string filter_Exception, string filter_RayId, string filter_RayTag, Welbelio.Glow.SDK.Methods filter_EntryMethod, DateTime? filter_TimestampFrom, DateTime? filter_TimestampTo, string filter_Category, int? filter_OriginalEntryType, string filter_LogMessage, string filter_AppUserId, string filter_AppUserName, string filter_AppUserEmail, LogLevel filter_Minimum_LogLevel, LogLevel filter_Maximum_LogLevel, long? filter_DeploymentId, long? routeLookupId, List<LogFilterProperty>? filter_properties, bool isCount)
        {
            // Orphan rays are excluded unconditionally, before any caller-supplied filter is
            // applied.
            rayQuery = rayQuery.Where(r => !r.IsOrphan);

            if (!string.IsNullOrWhiteSpace(filter_RayId))
            {
                // The ray id is the only filter here that is lowercased. Its matching therefore
                // assumes stored RayId values are lowercase. For example, " ABC* " becomes "abc*"
                // and then a StartsWith("abc") filter.
                var raw = filter_RayId.Trim().ToLowerInvariant();
                bool hasStart = raw.Length > 0 && raw[0] == '*';
                bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                // Trim('*') removes stars only at the ends. So "a*b" keeps its inner star and is
                // matched literally by equality. A pattern made only of stars, such as "*" or
                // "**", strips to empty and adds no filter.
                var stripped = raw.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (hasStart && hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.RayId.Contains(stripped));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.RayId.StartsWith(stripped));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.RayId.EndsWith(stripped));
                    }
                    else
                    {
                        rayQuery = rayQuery.Where(p => p.RayId == stripped);
                    }
                }
            }
            if (!string.IsNullOrWhiteSpace(filter_RayTag))
            {
                // Unlike the ray id, the tag pattern is neither trimmed nor lowercased, so spaces
                // and case in the input take part in the match.
                var raw = filter_RayTag;
                bool hasStart = raw.Length > 0 && raw[0] == '*';
                bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                var stripped = raw.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (hasStart && hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.Tag.String.Contains(stripped));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.Tag.String.StartsWith(stripped));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.Tag.String.EndsWith(stripped));
                    }
                    else
                    {
                        rayQuery = rayQuery.Where(p => p.Tag.String == stripped);
                    }
                }
            }
            // The enum's default value means no entry-method filter.
            if (filter_EntryMethod != default)
            {
                // The incoming SDK enum is converted with Helpers.ToMethods2 before the
                // comparison, because Entry_Method is stored in that converted form.
                var filter_EntryMethod2 = Welbelio.Glow.Lighthouse.Helpers.ToMethods2(filter_EntryMethod);
                rayQuery = rayQuery.Where(p => p.Entry_Method == filter_EntryMethod2);
            }

            #region Source IP
            // The check is for null only. An empty string is still applied and matches only rays
            // whose SourceIP is empty.
            if (sourceIP is not null)
            {
                rayQuery = rayQuery.Where(p => p.SourceIP == sourceIP);
            }
            #endregion Source IP

            #region Client Id
            // As with the source IP, only null skips this filter; an empty client id still
            // filters.
            if (clientId is not null)
            {
                rayQuery = rayQuery.Where(p => p.ClientId == clientId);
            }
            #endregion Client Id

            #region Filter DeploymentId
            if (filter_DeploymentId.HasValue)
            {
                rayQuery = rayQuery.Where(p => p.DeploymentId == filter_DeploymentId.Value);
            }
            #endregion

            #region Filter_LogLevel
            // Trace and Critical are treated as the open ends of the range, so a bound is only added
            // when it is narrower. Both bounds are inclusive on the stored byte level.
            if (filter_Minimum_LogLevel > LogLevel.Trace)
            {
                // The enum is cast to byte because the ray stores its level as a byte, and the
                // comparison must be numeric on that stored value.
                byte b = (byte)filter_Minimum_LogLevel;
                rayQuery = rayQuery.Where(p => p.LogLevel >= b);
            }
            if (filter_Maximum_LogLevel < LogLevel.Critical)
            {
                byte b = (byte)filter_Maximum_LogLevel;
                rayQuery = rayQuery.Where(p => p.LogLevel <= b);
            }
            #endregion Filter_LogLevel

            #region Filter_Timestamps
            if (filter_TimestampFrom.HasValue)
            {
                // DateTime ticks carry no time-zone kind, so each bound is compared as a raw tick
                // count against TimestampTicks. Both bounds are inclusive.
                var ticks = filter_TimestampFrom.Value.Ticks;
                rayQuery = rayQuery.Where(p => p.TimestampTicks >= ticks);
            }
            if (filter_TimestampTo.HasValue)
            {
                var ticks = filter_TimestampTo.Value.Ticks;
                rayQuery = rayQuery.Where(p => p.TimestampTicks <= ticks);
            }
            #endregion Filter_Timestamps

            // These flags record how much of the service/module/action triple the route lookup
            // already matched, so the log-entry fallback below does not filter the same part
            // again.
            bool usedDirectIndex = false;
            bool usedFrameworkIndex = false;
            bool usedActionIndex = false;

            #region Filter_ServiceName
            // A service name with any '*' skips route matching entirely. All three names then go
            // to the log-entry fallback.
            if (!string.IsNullOrEmpty(filter_ServiceName) && !filter_ServiceName.Contains('*'))
            {
                bool useDirectIndex = false;
                // The route key is built as lowercase "service/module/action". Service alone gives
                // "svc/", and service plus module gives "svc/mod/". Both of these become prefix
                // searches. Service, module and action give "svc/mod/act" with no trailing slash,
                // which is matched exactly.
                string? routeKeyLookup = filter_ServiceName + "/";
                usedFrameworkIndex = true;

                if (string.IsNullOrEmpty(filter_ModuleName) || filter_ModuleName.Contains('*'))
                {
                    useDirectIndex = false;
                }
                else
                {
                    // The module joins the key only when it is non-empty and has no '*'. A
                    // wildcard module stops the key at the service prefix, and its pattern is left
                    // to the fallback.
                    routeKeyLookup += filter_ModuleName + "/";
                    usedActionIndex = true;

                    if (string.IsNullOrEmpty(filter_ActionName) || filter_ActionName.Contains('*'))
                    {
                        useDirectIndex = false;
                    }
                    else
                    {
                        // Only when all three names are exact does useDirectIndex become true. For
                        // example, "Orders", "Api", "Create" give "orders/api/create", compared
                        // for equality below.
                        routeKeyLookup += filter_ActionName;
                        useDirectIndex = true;
                    }
                }

                routeKeyLookup = routeKeyLookup.ToLowerInvariant();

                // A supplied routeLookupId takes precedence over the built key and is compared
                // against all three route lookup ids. This applies only inside this branch, so it
                // is ignored when the service name is empty or contains '*'.
                if (routeLookupId.HasValue)
                {
                    rayQuery = rayQuery.Where(p => p.RouteLookup1Id == routeLookupId.Value || p.RouteLookup2Id == routeLookupId.Value || p.RouteLookup3Id == routeLookupId.Value);
                }
                else if (useDirectIndex)
                {
                    // A ray can carry up to three route lookups, and a match on any one of them is
                    // enough.
                    rayQuery = rayQuery.Where(p => p.RouteLookup1.String == routeKeyLookup || p.RouteLookup2.String == routeKeyLookup || p.RouteLookup3.String == routeKeyLookup);
                }
                else
                {
                    // For a partial key such as "orders/api/", the prefix match selects every
                    // action under that module.
                    rayQuery = rayQuery.Where(p => p.RouteLookup1.String.StartsWith(routeKeyLookup) || p.RouteLookup2.String.StartsWith(routeKeyLookup) || p.RouteLookup3.String.StartsWith(routeKeyLookup));
                }

                // usedDirectIndex is true only for the exact three-part key. Otherwise the
                // fallback below still runs for any part not yet covered.
                usedDirectIndex = useDirectIndex;
            }

            // The fallback searches the ray's log entries through Any. A ray therefore passes each
            // name filter if at least one of its entries matches, and different filters may be
            // satisfied by different entries.
            if (!usedDirectIndex)
            {
                // The service is searched here only when it was not used for route matching, that
                // is when it contains a '*'.
                if (!string.IsNullOrEmpty(filter_ServiceName) && !usedFrameworkIndex)
                {
                    var raw = filter_ServiceName;
                    bool hasStart = raw.Length > 0 && raw[0] == '*';
                    bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                    var stripped = raw.Trim('*');

                    if (!string.IsNullOrEmpty(stripped))
                    {
                        if (hasStart && hasEnd)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName.Contains(stripped)));
                        }
                        else if (hasEnd)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName.StartsWith(stripped)));
                        }
                        else if (hasStart)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName.EndsWith(stripped)));
                        }
                        else
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ServiceName == stripped));
                        }
                    }
                }
                // The module is searched here when it was not put into the route key, either
                // because it has a '*' or because the service had one.
                if (!string.IsNullOrEmpty(filter_ModuleName) && !usedActionIndex)
                {
                    var raw = filter_ModuleName;
                    bool hasStart = raw.Length > 0 && raw[0] == '*';
                    bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                    var stripped = raw.Trim('*');

                    if (!string.IsNullOrEmpty(stripped))
                    {
                        if (hasStart && hasEnd)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName.Contains(stripped)));
                        }
                        else if (hasEnd)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName.StartsWith(stripped)));
                        }
                        else if (hasStart)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName.EndsWith(stripped)));
                        }
                        else
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ModuleName == stripped));
                        }
                    }
                }
                // No flag guards the action name: whenever the direct exact key was not used, the
                // action is always matched against log entries, even if its service and module
                // were covered by a route prefix.
                if (!string.IsNullOrEmpty(filter_ActionName))
                {
                    var raw = filter_ActionName;
                    bool hasStart = raw.Length > 0 && raw[0] == '*';
                    bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                    var stripped = raw.Trim('*');

                    if (!string.IsNullOrEmpty(stripped))
                    {
                        if (hasStart && hasEnd)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName.Contains(stripped)));
                        }
                        else if (hasEnd)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName.StartsWith(stripped)));
                        }
                        else if (hasStart)
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName.EndsWith(stripped)));
                        }
                        else
                        {
                            rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Metadata.ActionName == stripped));
                        }
                    }
                }
            }
            #endregion Filter_ServiceName

            #region Filter_Category
            // Category is matched per log entry, so a ray qualifies when any one of its entries
            // has a matching category.
            if (!string.IsNullOrEmpty(filter_Category))
            {
                var raw = filter_Category;
                bool hasStart = raw.Length > 0 && raw[0] == '*';
                bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                var stripped = raw.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (hasStart && hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Category.String.Contains(stripped)));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Category.String.StartsWith(stripped)));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Category.String.EndsWith(stripped)));
                    }
                    else
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Category.String == stripped));
                    }
                }
            }
            #endregion Filter_Category

            #region Filter_AppUser
            // The app-user filters apply to fields stored on the ray itself, not to its log
            // entries. Each field uses the same star convention as the other filters.
            if (!string.IsNullOrEmpty(filter_AppUserId))
            {
                var raw = filter_AppUserId;
                bool hasStart = raw.Length > 0 && raw[0] == '*';
                bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                var stripped = raw.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (hasStart && hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserId.String.Contains(stripped));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserId.String.StartsWith(stripped));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserId.String.EndsWith(stripped));
                    }
                    else
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserId.String == stripped);
                    }
                }
            }
            if (!string.IsNullOrEmpty(filter_AppUserName))
            {
                var raw = filter_AppUserName;
                bool hasStart = raw.Length > 0 && raw[0] == '*';
                bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                var stripped = raw.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (hasStart && hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserName.String.Contains(stripped));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserName.String.StartsWith(stripped));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserName.String.EndsWith(stripped));
                    }
                    else
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserName.String == stripped);
                    }
                }
            }
            if (!string.IsNullOrEmpty(filter_AppUserEmail))
            {
                var raw = filter_AppUserEmail;
                bool hasStart = raw.Length > 0 && raw[0] == '*';
                bool hasEnd = raw.Length > 0 && raw[raw.Length - 1] == '*';
                var stripped = raw.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (hasStart && hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserEmail.String.Contains(stripped));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserEmail.String.StartsWith(stripped));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserEmail.String.EndsWith(stripped));
                    }
                    else
                    {
                        rayQuery = rayQuery.Where(p => p.App_UserEmail.String == stripped);
                    }
                }
            }
            #endregion Filter_AppUser

            #region Filter log message
            if (!string.IsNullOrEmpty(filter_LogMessage))
            {
                // The message pattern is trimmed before star detection, so " abc* " is treated as
                // a prefix search for "abc".
                var ids = filter_LogMessage?.Trim();
                bool hasStart = ids.Length > 0 && ids[0] == '*';
                bool hasEnd = ids.Length > 0 && ids[ids.Length - 1] == '*';
                var stripped = ids.Trim('*');

                if (!string.IsNullOrEmpty(stripped))
                {
                    if (hasStart && hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Message.String.Contains(stripped)));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Message.String.StartsWith(stripped)));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.Message.String.EndsWith(stripped)));
                    }
                    else
                    {
                        // For an exact match, the trimmed message is hashed with the same
                        // ComputeStringKey used when logs are written. Its id is then looked up in
                        // StringsMessage by both hash codes, so entries can be compared by
                        // MessageId rather than by text.
                        var key = LogDBWriter.ComputeStringKey(ids);
                        // A separate no-tracking context is used only for this lookup. The id is
                        // read and awaited before the context is disposed, so the returned query
                        // holds the id as a plain value.
                        await using var db = Registry.DB_Logging.GetDB_NoTracking();
                        // FirstOrDefaultAsync yields null when no stored message has these hash
                        // codes.
                        long? stringId = await db.StringsMessage
                            .Where(s => s.Hashcode1 == key.HashCode1 && s.Hashcode2 == key.HashCode2)
                            .Select(s => (long?)s.Id)
                            .FirstOrDefaultAsync();

                        rayQuery = rayQuery.Where(p => p.LogEntries.Any(l => l.MessageId == stringId));
                    }
                }
            }
            #endregion Filter log message

            #region Filter property
            // When isCount is true, the property filters are skipped entirely, so a count built
            // from this query can include rays that a listing with the same properties would
            // exclude.
            if (!isCount && filter_properties is not null && filter_properties.Count > 0)
            {
                foreach (var property in filter_properties)
                {
                    // A property with a blank key or blank value is ignored rather than rejected.
                    // The other properties are still applied.
                    if (string.IsNullOrWhiteSpace(property.Key) || string.IsNullOrWhiteSpace(property.Value))
                        continue; // skip invalid property

                    // After the whitespace check above, the trimmed value is non-empty, so
                    // indexing its first and last characters is within range.
                    var raw = property.Value?.Trim();
                    bool hasStart = raw[0] == '*';
                    bool hasEnd = raw[raw.Length - 1] == '*';
                    // Only the key is trimmed for comparison. In the wildcard branches it must
                    // equal Key.String exactly, with no case change and no stars.
                    var key = property.Key?.Trim();
                    var stripped = raw.Trim('*');

                    // A value made only of stars leaves nothing to match and is skipped.
                    if (string.IsNullOrEmpty(stripped))
                        continue; // skip invalid property

                    // Each property adds its own Any clause, so several properties must all be
                    // present on the ray. They may be satisfied by different property rows.
                    if (hasStart && hasEnd)
                    {
                        // In the wildcard branches, the key and the value pattern must match on
                        // the same property row.
                        rayQuery = rayQuery.Where(p => p.LogEntryProperties.Any(p => p.Key.String == key && p.Value.String.Contains(stripped)));
                    }
                    else if (hasEnd)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntryProperties.Any(p => p.Key.String == key && p.Value.String.StartsWith(stripped)));
                    }
                    else if (hasStart)
                    {
                        rayQuery = rayQuery.Where(p => p.LogEntryProperties.Any(p => p.Key.String == key && p.Value.String.EndsWith(stripped)));
                    }
                    else
                    {
                        // The exact branch hashes both the trimmed key and the trimmed value,
                        // which contains no edge stars here. Both are then resolved to stored
                        // string ids in the same way as the message lookup above.
                        var key_hashcodes = LogDBWriter.ComputeStringKey(key);
                        var value_hashcodes = LogDBWriter.ComputeStringKey(raw);

                        // Both id lookups share one no-tracking context for this property, and a
                        // new context is opened for each exact-match property in the loop.
                        await using var db = Registry.DB_Logging.GetDB_NoTracking();
                        long? key_StringId = await db.StringsPropertyKey
                            .Where(s => s.Hashcode1 == key_hashcodes.HashCode1 && s.Hashcode2 == key_hashcodes.HashCode2)
                            .Select(s => (long?)s.Id)
                            .FirstOrDefaultAsync();
                        long? value_StringId = await db.StringsPropertyValue
                            .Where(s => s.Hashcode1 == value_hashcodes.HashCode1 && s.Hashcode2 == value_hashcodes.HashCode2)
                            .Select(s => (long?)s.Id)
                            .FirstOrDefaultAsync();

                        // The key and value ids must appear on the same property row.
                        rayQuery = rayQuery.Where(r => r.LogEntryProperties.Any(p => p.KeyId == key_StringId && p.ValueId == value_StringId));
                    }
                }

            }
            #endregion Filter property

            // The returned query has not been executed, so the caller can still add ordering,
            // paging or counting before it runs.
            return rayQuery;
        }
    }
}

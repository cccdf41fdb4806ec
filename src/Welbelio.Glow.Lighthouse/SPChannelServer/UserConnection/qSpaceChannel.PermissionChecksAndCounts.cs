/*
 * Part of the qSpace channel that decides whether the connected user may act on an area of the
 * qSpace and supplies the queries behind log views and dashboard counts. Each CheckPermission
 * overload lets admins and owners through and otherwise merges the permission flags of the user's
 * roles, loaded by getRoles through a short-lived cache. FilterLogRaysAsync only composes an
 * IQueryable of log rays, with property filters built as expression trees through CombineFilters.
 * SortLogRays then orders it, and the caller runs it. The count helpers return counts capped at
 * 999 through the second-level query cache, and DeleteAppJobsInQueue empties a queue in batches on
 * a caller-owned context.
 */
using System.Collections.Frozen;
using System.Linq.Expressions;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Base;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.SPChannel.Channels;
using static Welbelio.LamdaResultCache;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Request;
using Microsoft.EntityFrameworkCore;
using EFCoreSecondLevelCacheInterceptor;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

/// <summary>
/// Channel Logic for qSpace instance
/// </summary>
internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
#pragma warning disable

    /// <summary>
    /// Every overload has the same shape and differs only in the flag enum and the role column it
    /// reads. The requested flags must all be present in the merged role flags. For example,
    /// request 0b0110 against granted 0b0100 gives 0b0100, which is not 0b0110, so the call throws
    /// PermissionDeniedException. A request of no flags always passes.
    /// </summary>
    private async Task CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementIPFilteringPermissions request)
    {
        // Admins and qSpace owners skip the role lookup entirely, so they never touch the database
        // or the role cache.
        if (User.IsAdmin || IsOwner)
        {
            return;
        }

        var Roles = await getRoles(User.Id);
        // The role values are widened to long and merged with BitwiseOR from 0L, so a user holding
        // several roles gets the union of their grants.
        var PermissionLevel = (Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementIPFilteringPermissions)Roles.Select(r => (long)r.Management_IPFiltering).BitwiseOR(0L);
        if ((request & PermissionLevel) != request)
            throw new PermissionDeniedException($"{nameof(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementIPFilteringPermissions)}:{request}");
    }
    private async Task CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppFeatureFlagsPermissions request)
    {
        if (User.IsAdmin || IsOwner)
        {
            return;
        }

        var Roles = await getRoles(User.Id);
        var PermissionLevel = (Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppFeatureFlagsPermissions)Roles.Select(r => (long)r.App_AppFeatureFlags).BitwiseOR(0L);
        if ((request & PermissionLevel) != request)
            throw new PermissionDeniedException($"{nameof(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppFeatureFlagsPermissions)}:{request}");
    }
    private async Task CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppCachesPermissions request)
    {
        if (User.IsAdmin || IsOwner)
        {
            return;
        }

        var Roles = await getRoles(User.Id);
        var PermissionLevel = (Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppCachesPermissions)Roles.Select(r => (long)r.App_AppCaches).BitwiseOR(0L);
        if ((request & PermissionLevel) != request)
            throw new PermissionDeniedException($"{nameof(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppCachesPermissions)}:{request}");
    }
    private async Task CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppJobPermissions request)
    {
        if (User.IsAdmin || IsOwner)
        {
            return;
        }

        var Roles = await getRoles(User.Id);
        var PermissionLevel = (Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppJobPermissions)Roles.Select(r => (long)r.App_AppJobs).BitwiseOR(0L);
        if ((request & PermissionLevel) != request)
            throw new PermissionDeniedException($"{nameof(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppJobPermissions)}:{request}");
    }

    private async Task CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppStateMachinePermissions request)
    {
        if (User.IsAdmin || IsOwner)
        {
            return;
        }

        var Roles = await getRoles(User.Id);
        var PermissionLevel = (Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppStateMachinePermissions)Roles.Select(r => (long)r.App_AppStateMachines).BitwiseOR(0L);
        if ((request & PermissionLevel) != request)
            throw new PermissionDeniedException($"{nameof(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppStateMachinePermissions)}:{request}");
    }

    /// <summary>
    /// Returns the roles assigned to the user in this qSpace, reading them through the user-role
    /// link rows. A result is reused for the TimespanEx.Seconds_3 period given to the cache call,
    /// so a role change can show up after a short delay.
    /// </summary>
    private ValueTask<List<QuantumSpaceRole>> getRoles(long userId)
    {   
        // The cached result is keyed on the pair of userId and qSpaceId.
        return Registry.DB_Master.ExecuteQueryCachedAsync((userId, qSpaceId), TimespanEx.Seconds_3, async (db) =>
        {
            // AsNoTracking is used because the roles are only read to merge flags and are never
            // saved back.
            return await db.QuantumSpaceUserRoles.Where(r => r.Role.QuantumSpaceId == qSpaceId && r.UserId == userId).Select(r => r.Role).AsNoTracking().ToListAsync();
        });
    }

    /// <summary>
    /// Called when the channel closes. An impersonation channel returns before base disposal and
    /// before the lookup removal, so it leaves the qSpace's registered connection in place.
    /// </summary>
    protected override async ValueTask _OnDisposed(string Message)
    {
        if (IsInperonationChannel)
            return;

        await base._OnDisposed(Message);

        // The lookup entry is keyed by qSpaceId alone and is removed only after base disposal has
        // finished. The bool result of Remove is discarded, so a missing entry is not an error.
        _ = Registry.SPChannelServer.QSpace2ConnectionLookup.Remove(qSpaceId);
    }

    /// <summary>
    /// Holds the characters in Extensions.AlphaNumeric plus '/', '.', '_' and '-'. It is built once
    /// per process and frozen for fast Contains lookups.
    /// </summary>
    private static readonly FrozenSet<char> ServiceNameCharacterSet = new HashSet<char>([.. Extensions.AlphaNumeric, .. new[] {   '/'
                                                                                                               , '.'
                                                                                                               , '_'
                                                                                                               , '-'
                                                                                                               }]).ToFrozenSet();

    /// <summary>
    /// Takes one entry of the entity runtime map and picks out this qSpace's runtime info from it,
    /// or null when the entity has none for this qSpace.
    /// </summary>
    EntityManager.EntityQuantumSpaceRuntimeInfo? FindQuantumSpaceRuntimeInfo(KeyValuePair<string, EntityManager.EntityRuntimeInfo> kv) =>
        kv.Value.QuantumSpaces.TryGetOrDefault(qSpaceId, null);

    /// <summary>
    /// Builds the ray query by appending one Where clause per active filter, so all filters combine
    /// with AND and the database runs nothing here. A filter is skipped when its argument is null,
    /// blank or at its neutral value. entries and entryProperties are used only inside correlated
    /// subqueries that tie rows to the ray by its Id.
    /// </summary>
    internal static async Task<IQueryable<LogRay>> FilterLogRaysAsync( bool isCount
                                                                       ,IQueryable<LogRay> rayQuery
                                                                       ,string? filter_RayId
                                                                       ,string? filter_RayTag
                                                                       ,Methods filter_EntryMethod
                                                                       ,string? sourceIP
                                                                       ,string? clientId
                                                                       ,long? filter_DeploymentId
                                                                       ,DateTime? filter_TimestampFrom
                                                                       ,DateTime? filter_TimestampTo
                                                                       ,LogLevel filter_Minimum_LogLevel
                                                                       ,LogLevel filter_Maximum_LogLevel
                                                                       ,string? filter_ServiceName
                                                                       ,string? filter_ModuleName
                                                                       ,string? filter_ActionName
                                                                       ,string? filter_Category
                                                                       ,string? filter_LogMessage
                                                                       ,string? filter_AppUserId
                                                                       ,string? filter_AppUserName
                                                                       ,string? filter_AppUserEmail
                                                                       ,long? routeLookupId
                                                                       ,List<LogFilterProperty>? filter_properties
                                                                       ,IQueryable<LogEntry> entries
                                                                       ,IQueryable<LogEntryProperty> entryProperties
                                                                        )
    {   

                if (filter_EntryMethod != default)
                {
                    // The enum goes through byte so it can be compared with the Methods2 column
                    // type. The default value means no filter.
                    var _filter_EntryMethod = (byte)filter_EntryMethod;
                    rayQuery = rayQuery.Where(r => r.Entry_Method == (Methods2)_filter_EntryMethod);
                }


                if (!string.IsNullOrWhiteSpace(sourceIP))
                {
                    // A parsed address is turned back into its canonical text, for example
                    // "::0001" becomes "::1", so the comparison sees the stored form and not the
                    // user's spelling.
                    if (System.Net.IPAddress.TryParse(sourceIP, out var _sourceIP))
                    {
                        var _sourceIPString = _sourceIP.ToString();
                        rayQuery = rayQuery.Where(r => r.SourceIP == _sourceIPString);
                    }
                    else
                    {
                        // An unparsable address makes the query empty instead of dropping the
                        // filter, so a typo never widens the result.
                        rayQuery = rayQuery.Where(r => true == false); // Invalid IP, return no results
                    }
                }

                if (!string.IsNullOrWhiteSpace(clientId))
                {
                    rayQuery = rayQuery.Where(r => r.ClientId == clientId);
                }

                // Both null and 0 mean that no deployment filter is applied.
                if (filter_DeploymentId is not null && filter_DeploymentId != 0L)
                {
                    rayQuery = rayQuery.Where(r => r.DeploymentId == filter_DeploymentId);
                }

                // Both time bounds are inclusive and are compared as raw ticks, with no conversion
                // between DateTime kinds.
                if (filter_TimestampFrom is not null)
                {
                    long tsFrom = filter_TimestampFrom.Value.Ticks;
                    rayQuery = rayQuery.Where(r => r.TimestampTicks >= tsFrom);
                }

                if (filter_TimestampTo is not null)
                {
                    long tsTo = filter_TimestampTo.Value.Ticks;
                    rayQuery = rayQuery.Where(r => r.TimestampTicks <= tsTo);
                }

                // Trace is the lowest level, so a Trace minimum would pass every ray and is not
                // sent to the database.
                if (filter_Minimum_LogLevel != LogLevel.Trace)
                {
                    rayQuery = rayQuery.Where(r => (LogLevel)r.LogLevel >= filter_Minimum_LogLevel);
                }

                // The maximum is exclusive unless it is Critical, in which case there is no upper
                // bound. For example, min Warning and max Error keep only Warning rays, while max
                // Critical also keeps Critical rays.
                if (filter_Maximum_LogLevel != LogLevel.Critical)
                {
                    rayQuery = rayQuery.Where(r => (LogLevel)r.LogLevel < filter_Maximum_LogLevel);
                }

                if (!string.IsNullOrWhiteSpace(filter_ServiceName))
                {
                    // The ray's route lookups read "service/module/action".
                    var _like = filter_ServiceName.ToSQLiteLikePattern() + "/%";
                    // There is no leading '%', so the service must begin one of the three route
                    // lookup strings. For example, "Billing" becomes "Billing/%" and matches
                    // "Billing/Invoices/Create".
                    rayQuery = rayQuery.Where(r => EF.Functions.Like(r.RouteLookup1!.String, _like) || EF.Functions.Like(r.RouteLookup2!.String, _like) || EF.Functions.Like(r.RouteLookup3!.String, _like));
                }

                if (!string.IsNullOrWhiteSpace(filter_ModuleName))
                {
                    // Slashes on both sides confine the match to a middle segment, so "Invoices"
                    // becomes "%/Invoices/%".
                    var _like = "%/" + filter_ModuleName.ToSQLiteLikePattern() + "/%";
                    rayQuery = rayQuery.Where(r => EF.Functions.Like(r.RouteLookup1!.String, _like) || EF.Functions.Like(r.RouteLookup2!.String, _like) || EF.Functions.Like(r.RouteLookup3!.String, _like));
                }

                if (!string.IsNullOrWhiteSpace(filter_ActionName))
                {
                    // The pattern ends the string, so the action must be the last segment:
                    // "Create" becomes "%/Create".
                    var _like = "%/" + filter_ActionName.ToSQLiteLikePattern();
                    rayQuery = rayQuery.Where(r => EF.Functions.Like(r.RouteLookup1!.String, _like) || EF.Functions.Like(r.RouteLookup2!.String, _like) || EF.Functions.Like(r.RouteLookup3!.String, _like));
                }

                if (!string.IsNullOrWhiteSpace(filter_Category))
                {
                    // A ray matches if any one of its log entries has the category.
                    rayQuery = rayQuery.Where(r => entries.Any(e => e.RayId == r.Id && EF.Functions.Like(e.Category!.String, filter_Category.ToSQLiteLikePattern())));
                }

                if (!string.IsNullOrWhiteSpace(filter_LogMessage))
                {
                    // Works like the category filter, but on each entry's message text. Without a
                    // '*' the whole message must match.
                    rayQuery = rayQuery.Where(r => entries.Any(e => e.RayId == r.Id && EF.Functions.Like(e.Message!.String, filter_LogMessage.ToSQLiteLikePattern())));
                }

                if (filter_RayId is not null)
                {
                    // Ray ids are stored as the 32 lower-case hex digits of the Guid.
                    var dbg_filter_RayId = Guid.Parse(filter_RayId).ToString("N");

                    rayQuery = rayQuery.Where(r => r.RayId == dbg_filter_RayId);
                }

                // Unlike the other text filters, the tag uses a null check and exact equality, so
                // an empty string is still applied and '*' has no wildcard meaning.
                if (filter_RayTag is not null)
                {
                    var dbg_filter_RayTag = filter_RayTag;

                    rayQuery = rayQuery.Where(r => r.Tag!.String == dbg_filter_RayTag);
                }

                // Rays without this app user field never match the user filters.
                if (!string.IsNullOrWhiteSpace(filter_AppUserId))
                {
                    // Matching uses the user's pattern, where '*' becomes '%', so "*@example.org"
                    // matches any address in that domain.
                    rayQuery = rayQuery.Where(r => r.App_UserId != null
                                               && EF.Functions.Like(r.App_UserId.String, filter_AppUserId.ToSQLiteLikePattern()));
                }

                if (!string.IsNullOrWhiteSpace(filter_AppUserName))
                {
                    rayQuery = rayQuery.Where(r => r.App_UserName != null
                                               && EF.Functions.Like(r.App_UserName.String, filter_AppUserName.ToSQLiteLikePattern()));
                }

                if (!string.IsNullOrWhiteSpace(filter_AppUserEmail))
                {
                    rayQuery = rayQuery.Where(r => r.App_UserEmail != null
                                               && EF.Functions.Like(r.App_UserEmail.String, filter_AppUserEmail.ToSQLiteLikePattern()));
                }

                if (routeLookupId.HasValue)
                {
                    // The id may sit in any of the three route lookup slots of a ray.
                    var _routeLookupId = (int)routeLookupId.Value;
                    rayQuery = rayQuery.Where(r => r.RouteLookup1Id == _routeLookupId || r.RouteLookup2Id == _routeLookupId || r.RouteLookup3Id == _routeLookupId);
                }

                // Compile the property log expression tree
                Expression<Func<LogRay, bool>>? filterPropertiesExpression = null;

                // Every property filter must match (AND). A comma-separated key becomes several
                // alternatives that are OR-ed together; an empty key still yields one alternative
                // with an empty pattern. Key and value are LIKE matches against the entry
                // properties of the ray (the value as given, without ToSQLiteLikePattern).
                if (filter_properties != null && filter_properties.Count > 0)
                {
                    foreach (var prop in filter_properties)
                    {
                        // A null key becomes a single empty key. "user,uid" splits into "user" and
                        // "uid", and each part becomes its own alternative.
                        var propKeys = (prop.Key ?? string.Empty).Split(',');

                        Expression<Func<LogRay, bool>>? propKeyExpression = null;

                        foreach (var propKey in propKeys)
                        {
                            var strPropKeyLike = propKey.ToSQLiteLikePattern();
                            var strValue = prop.Value;
                            // With a null value, only the presence of a matching key is tested.
                            // Otherwise key and value must match on the same entry property row,
                            // although separate filters may match different rows.
                            Expression<Func<LogRay, bool>> subExpr = strValue is null
                                ? r => entryProperties.Any(ep => ep.LogRayId == r.Id && EF.Functions.Like(ep.Key.String, strPropKeyLike))
                                : r => entryProperties.Any(ep => ep.LogRayId == r.Id && EF.Functions.Like(ep.Key.String, strPropKeyLike) && EF.Functions.Like(ep.Value!.String, strValue));

                            // Any of the keys may match
                            if (propKeyExpression == null)
                                propKeyExpression = subExpr;
                            else
                            {
                                // The alternatives of one filter are OR-ed. For example, key
                                // "user,uid" with value "42" gives (user like 42) OR (uid like
                                // 42).
                                propKeyExpression = CombineFilters(propKeyExpression, subExpr, useOr: true);
                            }
                        }

                        if (propKeyExpression != null)
                        {
                            var preceding = filterPropertiesExpression;
                            // Each filter is AND-ed onto the running expression. So filters
                            // {user,uid=42} and {env with no value} require ((user or uid) = 42)
                            // AND some env key.
                            filterPropertiesExpression = preceding == null ? propKeyExpression : CombineFilters(preceding, propKeyExpression, useOr: false);
                        }
                    }
                }

                if (filterPropertiesExpression != null)
                    rayQuery = rayQuery.Where(filterPropertiesExpression);

                return rayQuery;
    }

    /// <summary>
    /// Merges two predicates into one lambda that keeps left's parameter. Right's separate
    /// parameter is bound by invoking right with that parameter, so it needs no rewriting. OrElse
    /// and AndAlso keep short-circuit semantics.
    /// </summary>
    private static Expression<Func<LogRay, bool>> CombineFilters(Expression<Func<LogRay, bool>> left, Expression<Func<LogRay, bool>> right, bool useOr)
    {
        var parameter = left.Parameters[0];
        var rightBody = Expression.Invoke(right, parameter);
        Expression body = useOr ? Expression.OrElse(left.Body, rightBody) : Expression.AndAlso(left.Body, rightBody);
        return Expression.Lambda<Func<LogRay, bool>>(body, parameter);
    }

    /// <summary>
    /// Each rule gives a single sort key with no tie-breaker, so rays with equal timestamps or
    /// counts come back in no defined order. An unlisted rule returns the query unchanged and
    /// unordered.
    /// </summary>
    internal static IQueryable<LogRay> SortLogRays(IQueryable<LogRay> dbRays, SortingRules rule)
    {
        switch (rule)
        {
            case SortingRules.Timestamp_Old2New:
                return dbRays.OrderBy(e => e.TimestampTicks);
            case SortingRules.Timestamp_New2Old:
                return dbRays.OrderByDescending(e => e.TimestampTicks);
            case SortingRules.LogEntries_High2Low:
                return dbRays.OrderByDescending(e => e.LogEntriesCount);
            case SortingRules.LogEntries_Low2High:
                return dbRays.OrderBy(e => e.LogEntriesCount);
            default:
                break;
        }

        return dbRays;
    }

    /// <summary>
    /// Counts non-orphan rays in the slot. Unlike FilterLogRaysAsync, the minimum level is always
    /// applied and is inclusive. The maximum is exclusive unless it is Critical, which means no
    /// upper bound.
    /// </summary>
    internal static async Task<long> CountLogRaysByLevelAsync(int slotId,
                                                   LogLevel min_loglevel,
                                                   LogLevel max_loglevel,
                                                   CancellationToken cancellationToken
        )
    {
        // The levels are cast to byte to match the stored column, so the comparisons run in the
        // database.
        var bmin_loglevel = (byte)min_loglevel;
        var bmax_loglevel = (byte)max_loglevel;

        // Task.Yield makes the rest of the method run as a continuation, so the caller gets the
        // task back before the database context is opened.
        await Task.Yield();

        await using var db = Registry.DB_Logging.GetDB_NoTracking();

        var dbRays = db.GetLogRays(slotId).Where(r => !r.IsOrphan).Where(r => r.LogLevel >= bmin_loglevel);
        if (max_loglevel != LogLevel.Critical)
        {
            dbRays = dbRays.Where(r => r.LogLevel < bmax_loglevel);
        }

        return await dbRays.CountAsync(cancellationToken);
    }

    internal static async Task<int> CountAppJobQueuesAsync(int slotId)
    {
        await using var db = Registry.DB_AppData.GetDB();

        // Take(999) caps the result, so 1500 queues report 999 and the count cannot tell 999 apart
        // from more. The same cap and the second-level cache are used by every count helper below.
        var q = db.GetAppJobQueues(slotId).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppCachesAsync(int slotId)
    {
        await using var db = Registry.DB_AppData.GetDB();

        var q = db.GetAppCaches(slotId).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppMutexesAsync(long _qSpaceId)
    {
        await using var db = Registry.DB_AppData.GetDB();

        // Mutexes are filtered by qSpace id instead of by data slot.
        var q = db.AppMutexes.Where(q => q.QuantumSpaceId == _qSpaceId).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppFeatureFlagsAsync(long _qSpaceId)
    {
        await using var db = Registry.DB_Master.GetDB();

        // Feature flags come from the master database, not the app data database, and are also
        // filtered by qSpace id.
        var q = db.AppFeatureFlags.Where(q => q.QuantumSpaceId == _qSpaceId).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppFSMBucketsAsync(int slotId)
    {
        await using var db = Registry.DB_AppData.GetDB();

        var q = db.GetAppFSMBuckets(slotId).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppFSMMachineStatesAsync(int slotId)
    {
        await using var db = Registry.DB_AppData.GetDB();

        var q = db.GetAppFSMMachineState(slotId).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppJobsInStateAsync(int slotId, AppJobStates state)
    {
        await using var db = Registry.DB_AppData.GetDB();

        var q = db.GetAppJobs(slotId).Where(q => q.State == state).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppJobsAddedBetweenAsync(int slotId, DateTime from, DateTime to)
    {
        await using var db = Registry.DB_AppData.GetDB();

        var fromTicks = from.Ticks;
        var toTicks = to.Ticks;
        // The window is (from, to]: a job added exactly at from is left out and one added at to is
        // counted.
        var q = db.GetAppJobs(slotId).Where(q => (q.AddedAtTicks > fromTicks) && (q.AddedAtTicks <= toTicks)).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountFinishedAppJobsBetweenAsync(int slotId, DateTime from, DateTime to)
    {
        await using var db = Registry.DB_AppData.GetDB();

        var fromTicks = from.Ticks;
        var toTicks = to.Ticks;
        // Uses the same (from, to] window on AddedAtTicks and counts only jobs in the Success
        // state.
        var q = db.GetAppJobs(slotId).Where(j => j.AddedAtTicks > fromTicks && j.AddedAtTicks <= toTicks && j.State == AppJobStates.Success).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountQueuedAppJobsBetweenAsync(int slotId, DateTime from, DateTime to)
    {
        await using var db = Registry.DB_AppData.GetDB();

        var fromTicks = from.Ticks;
        var toTicks = to.Ticks;
        // Uses the same window on AddedAtTicks and counts jobs whose state is Failed.
        var q = db.GetAppJobs(slotId).Where(j => j.AddedAtTicks > fromTicks && j.AddedAtTicks <= toTicks && (j.State == AppJobStates.Failed)).Take(999).Cacheable();

        return await q.CountAsync();
    }

    internal static async Task<int> CountAppJobsInQueueAsync(int slotId, long queueId, Func<IQueryable<AppJob>, IQueryable<AppJob>> queryExpander)
    {
        await using var db = Registry.DB_AppData.GetDB();

        const int QueryLimit = 999;

        var q = db.GetAppJobs(slotId).Where(e => e.QueueId == queueId);
        // queryExpander narrows the queue's jobs before the cap is applied. The absolute
        // two-second cache means repeated calls within that time can return the same count even if
        // jobs changed.
        q = queryExpander(q).Take(QueryLimit).Cacheable(EFCoreSecondLevelCacheInterceptor.CacheExpirationMode.Absolute, TimeSpan.FromSeconds(2)); // Always Cacheable!

        return await q.CountAsync();
    }

    /// <summary>
    /// Deletes the queue's jobs in batches of up to 400, oldest first, until none remain or
    /// cancellation is requested. The context is the caller's and is not disposed here. A null
    /// SlotId makes .Value throw InvalidOperationException.
    /// </summary>
    internal static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response> DeleteAppJobsInQueue(QuantumSpaceInfo qSpace, User User, dbAppDataSchemaContext db, long queueId, CancellationToken cancellationToken)
    {
        const int QueryLimit = 400;

        // Cancellation is checked only between batches. The same empty Response is returned either
        // way, so a stopped run looks like a complete one.
        while (!cancellationToken.IsCancellationRequested)
        {
            var job = await db.GetAppJobs(qSpace.SlotId!.Value)
                              .Where(e => e.QueueId == queueId)
                              .OrderBy(j => j.AddedAtTicks)
                              .Take(QueryLimit)
                              .ToListAsync();

            if (job is [])
            {
                break;
            }

            db.RemoveRange(job);
            // Each batch is saved on its own, so batches already deleted stay deleted if a later
            // batch fails.
            await db.SaveChangesAsync();
        }
        return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response();
    }

    /// <summary>
    /// The parameter queueId is compared with BucketId. Filtering, capping and the two-second cache
    /// work as in CountAppJobsInQueueAsync.
    /// </summary>
    internal static async Task<int> CountAppFSMMachinesInBucketAsync(int slotId, long queueId, Func<IQueryable<AppFSMMachine>, IQueryable<AppFSMMachine>> queryExpander)
    {
        await using var db = Registry.DB_AppData.GetDB();

        const int QueryLimit = 999;

        var q = db.GetAppFSMMachines(slotId).Where(e => e.BucketId == queueId);
        q = queryExpander(q).Take(QueryLimit).Cacheable(EFCoreSecondLevelCacheInterceptor.CacheExpirationMode.Absolute, TimeSpan.FromSeconds(2)); // Always Cacheable!

        return await q.CountAsync();
    }
}
#pragma warning restore

/// <summary>
/// LIKE patterns for the log filters: '*' is the user's wildcard and becomes '%'; text without
/// '*' matches as a whole (LIKE without wildcards, case-insensitive in SQLite).
/// </summary>
file static class LogFilterLikePattern
{
    /// <summary>
    /// Only '*' is rewritten, for example "err*timeout" becomes "err%timeout". A '%' or '_' typed
    /// by the user keeps its LIKE meaning.
    /// </summary>
    public static string ToSQLiteLikePattern(this string s) => s.Replace('*', '%');
}

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using EFCoreSecondLevelCacheInterceptor;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        #region App Jobs

        /// <summary>
        /// The lookup matches both the space id and the queue id, so an id that belongs to another
        /// space reports "Queue not found". SlotId must be set, or reading Value throws.
        /// </summary>
        internal static async System.Threading.Tasks.Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response> Delete(QuantumSpaceInfo qSpace, User User, dbAppDataSchemaContext db, long queueId, System.Threading.CancellationToken cancellationToken)
        {
            var qSpaceId = qSpace.Id;

            int slotId = qSpace.SlotId!.Value;
            var q = db.GetAppJobQueues(slotId)
                    .Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId);

            // The 25 ms absolute cache only absorbs rapid repeats of the same lookup.
            var queue = await q.Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope })
                               .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                               .FirstOrDefaultAsync(cancellationToken);

            if (queue == null)
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response
                {
                    IsSuccess = false,
                    Message = "Queue not found",
                };

            var success = await Registry.AppDistributedJobs.DeleteQueue(qSpaceId, queue.ServiceName, queue.QueueName, cancellationToken);

            if (!success.Item1)
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response
                {
                    IsSuccess = false,
                    Message = success.Item2
                };

            // The timeline entry is written only after the queue is deleted. Its value is
            // "service:name" when a service name exists, or just the name otherwise; for example,
            // "billing" and "emails" give "billing:emails".
            await Helpers.SubmitTimelineEntry(qSpaceId, User.Id, API.Internal.Lighthouse.Timeline.eMessages.user_deleted_appjob_queue)
                         .WithValue_User("user", User)
                         .WithValue_QuantumSpace("qspace", qSpace)
                         .WithValue("queue", $"{(queue!.ServiceName is null ? null : queue!.ServiceName + ":")}{queue.QueueName}")
                         .ForDeploymentId(qSpace.DeploymentId)
                         .SubmitAsync(Registry.DB_Master);

            return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response
            {
                IsSuccess = true
            };
        }

        #endregion // App Jobs

        #region App FSM

        /// <summary>
        /// This follows the same steps as Delete but targets state-machine buckets. queueId is the
        /// bucket id, and the not-found message keeps its wording.
        /// </summary>
        internal static async System.Threading.Tasks.Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response> DeleteBucketAsync(QuantumSpaceInfo qSpace, User User, dbAppDataSchemaContext db, long queueId, System.Threading.CancellationToken cancellationToken)
        {
            var qSpaceId = qSpace.Id;

            int slotId = qSpace.SlotId!.Value;
            var q = db.GetAppFSMBuckets(slotId)
                    .Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId);

            var queue = await q.Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope })
                               .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                               .FirstOrDefaultAsync(cancellationToken);

            if (queue == null)
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response
                {
                    IsSuccess = false,
                    Message = "Queue not found",
                };

            var success = await Registry.AppDistributedFSM.DeleteBucket(qSpaceId, queue.ServiceName, queue.QueueName, cancellationToken);

            if (!success.Item1)
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response
                {
                    IsSuccess = false,
                    Message = success.Item2
                };

            // The bucket is recorded as "service:name", or just the name when the service name is
            // null.
            await Helpers.SubmitTimelineEntry(qSpaceId, User.Id, API.Internal.Lighthouse.Timeline.eMessages.user_deleted_appfsm_bucket)
                         .WithValue_User("user", User)
                         .WithValue_QuantumSpace("qspace", qSpace)
                         .WithValue("bucket", $"{(queue!.ServiceName is null ? null : queue!.ServiceName + ":")}{queue.QueueName}")
                         .ForDeploymentId(qSpace.DeploymentId)
                         .SubmitAsync(Registry.DB_Master);

            return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response
            {
                IsSuccess = true
            };
        }

        #endregion // App FSM

        #region Miscellaneous

        internal static bool IsValidServiceName(string? srvName)
        {
            // A name is valid only when the trimming and filtering chain leaves it unchanged, so
            // any input the chain would alter is rejected rather than corrected. For example,
            // "/api" fails because of its leading slash, and null always fails.
            return srvName is not null &&
                   srvName == srvName.TrimStart('/')
                                                .TrimEnd('/')
                                                .RemoveDuplicateChar('/')
                                                .RemoveDuplicateChar('.')
                                                .FilterCharacterSet(ServiceNameCharacterSet);
        }

        /// <summary>
        /// A null collection passes. The first invalid entry throws after being traced, and a null
        /// entry counts as invalid.
        /// </summary>
        internal static void ValidateServiceNames(IEnumerable<string?>? srvNames)
        {
            if (srvNames is not null)
            {
                foreach (var SrvName in srvNames)
                {
                    if (!IsValidServiceName(SrvName))
                    {
                        DebugEx.TraceError($"Invalid service name (service:{SrvName})");
                        throw new Exception($"Invalid service name (service:{SrvName})");
                    }
                }
            }
        }

        #endregion // Miscellaneous

        #region FileSystem

        internal static string NormalizeServiceKey(string? prefix, string key)
        {
            // "--" is replaced before "__", and whitespace is trimmed only after both
            // replacements. For example, key "Db--Conn__Str" becomes "Db:Conn:Str", and "a---b"
            // becomes "a:-b".
            return key.RemoveStart(prefix ?? string.Empty, false).Replace("--", ":").Replace("__", ":").Trim();
        }

        #endregion // FileSystem

        #region Logging

        /// <summary>
        /// One projected row per ray, carrying its timestamp as ticks so the time-slice filtering
        /// can compare plain numbers.
        /// </summary>
        private sealed class _logListResults
        {
            public LogRay Ray;
            public long TimestampTicks;
            public LogLevel LogLevel;
            public int Count;
        }

        /// <summary>
        /// Each filter left null or blank is skipped, and the others are composed onto rayQuery,
        /// which is returned without being executed.
        /// </summary>
        internal static async System.Threading.Tasks.Task<IQueryable<LogRay>> QueryLogRay(string sourceIP, string? clientId, long? filter_DeploymentId, long? routeLookupId, IQueryable<LogRay> rayQuery, string? filter_RayId, string? filter_RayTag, Methods filter_EntryMethod, LogLevel filter_Minimum_LogLevel, LogLevel filter_Maximum_LogLevel, DateTime? filter_TimestampFrom, DateTime? filter_TimestampTo, string? filter_ServiceName, string? filter_ModuleName, string? filter_ActionName, string? filter_Category, string? filter_AppUserId, string? filter_AppUserName, string? filter_AppUserEmail, string? filter_LogMessage, bool isCount, List<API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Request.LogFilterProperty> filter_properties, CancellationToken cancellationToken)
        {
            TimeSpan? cache_Duration = TimeSpan.FromMilliseconds(100);

            if (!string.IsNullOrWhiteSpace(filter_RayId))
            {
                rayQuery = rayQuery.Where(e => e.Id == filter_RayId);
                // A request for one specific ray drops the short cache duration.
                cache_Duration = null;
            }

            if (routeLookupId is not null)
            {
                rayQuery = rayQuery.Where(e => e.EntryRouteLookupId == routeLookupId);
                // The "INITIAL" action on a route lookup also drops the cache duration.
                if (filter_ActionName == "INITIAL")
                    cache_Duration = null;
            }

            // Null becomes an empty string. Leading and trailing '%' are trimmed only when asked,
            // and every remaining '%' is escaped with a backslash.
            static string NonWildcarded(string? str, bool removeLeadingAndTrailingWildcards)
            {
                if (str is null)
                    return string.Empty;
                str = str.RemoveDuplicateChar('%');
                if (removeLeadingAndTrailingWildcards)
                {
                    str = str.TrimStart('%').TrimEnd('%');
                }
                return str.Replace("%", "\\%");
            }

            bool filterAfterTime = false;
            DateTime? overlayFilterAfter = null;

            if (filter_TimestampFrom is not null && filter_TimestampTo is not null)
            {
                // Both bounds are inclusive.
                rayQuery = rayQuery.Where(e => e.Entry.Timestamp >= filter_TimestampFrom && e.Entry.Timestamp <= filter_TimestampTo);
            }
            else if (filter_TimestampFrom is null && filter_TimestampTo is not null)
            {
                // With a numeric TOP property, no upper timestamp bound is added here and rays are
                // ordered newest first. Without one, the bound is applied and rays are ordered
                // oldest first.
                var topRayCount = filter_properties.FirstOrDefault(p => p.Property == "TOP")?.Value;
                int topCount = 0;
                if (int.TryParse(topRayCount, out int top))
                {
                    // The TOP value is clamped to at least 1 and to at most the larger of 10 and
                    // DatabaseRayListMaxLimit, then 10 is added. For example, TOP 50 with a limit
                    // of 1000 gives 60, TOP 0 gives 11, and any TOP with a limit of 5 is capped at
                    // 20.
                    topCount = int.Min(int.Max(1, top), int.Max(10, Registry.DatabaseRayListMaxLimit)) + 10;
                    rayQuery = rayQuery.OrderByDescending(e => e.Entry.Timestamp);
                    filterAfterTime = true;
                }
                else
                {
                    rayQuery = rayQuery.Where(e => e.Entry.Timestamp <= filter_TimestampTo).OrderBy(e => e.Entry.Timestamp);
                    filterAfterTime = true;
                    var timestampTo = filter_TimestampTo.Value.ToUniversalTime();
                    if (timestampTo <= DateTime.UnixEpoch) // prevent negative ticks!
                        timestampTo = DateTime.UnixEpoch;

                    for (int time_slice_id = Registry.LogTimeSliceDatabasesList.Count - 1; time_slice_id >= 0; time_slice_id--)
                    {
                        // Slices are scanned from the newest. The first one whose start ticks are
                        // at or before the upper bound is used, and slice 0 is the fallback when
                        // every slice starts later.
                        if (filter_TimestampTo.Value.Ticks >= Registry.LogTimeSliceDatabasesList[time_slice_id] ||
                            ((filter_TimestampTo.Value.Ticks < Registry.LogTimeSliceDatabasesList[time_slice_id]) && (time_slice_id == 0)))
                        {
                            var startIndex = time_slice_id;
                            var startTicks = Registry.LogTimeSliceDatabasesList[time_slice_id];
                            var previousTicks = startTicks;

                            await EFLogsCommon.UsingDBContextLoop(Registry.LogDatabasesList,
                            async (i, dbIndex, dbContext, cancellationToken) =>
                            {
                                // previousTicks is never changed from startTicks, so only
                                // databases whose slice start equals startTicks are queried. The
                                // others yield null.
                                var time_ticks = Registry.LogTimeSliceDatabasesList[dbIndex];
                                if (previousTicks <= time_ticks &&
                                    time_ticks <= startTicks)
                                {
                                    rayQuery = rayQuery.Where(e => ((dbIndex * 10) + e.MetadataDifferentiator) == dbIndex);

                                    var qr = rayQuery.Select(e => new _logListResults()
                                    {
                                        Ray = e,
                                        TimestampTicks = e.Entry.Timestamp.Ticks,
                                        LogLevel = e.Entry.LogLevel,
                                        Count = e.ExitStatus.Logs.Count
                                    })
                                    .Cacheable(expirationMode: CacheExpirationMode.Sliding, TimeSpan.FromSeconds(10));

                                    // The upper time bound is applied in the query only while no
                                    // overlay timestamp has been recorded.
                                    if (overlayFilterAfter is null)
                                        qr = qr.Where(e => e.TimestampTicks <= timestampTo.Ticks);

                                    List<_logListResults> res;

                                    if (topCount > 0)
                                        res = await qr.Take(topCount).ToListAsync(cancellationToken);
                                    else
                                        res = await qr.ToListAsync(cancellationToken);

                                    if (res.Count > 0)
                                    {
                                        var lastRay = res.Last();
                                        if (lastRay.Ray.Entry.Timestamp > overlayFilterAfter)
                                            overlayFilterAfter = lastRay.Ray.Entry.Timestamp;
                                    }

                                    var overlayFilterAfterTicks = overlayFilterAfter?.Ticks;
                                    var topData = res.Where(e => overlayFilterAfterTicks is null ? (e.TimestampTicks <= timestampTo.Ticks) : (e.TimestampTicks >= overlayFilterAfterTicks)).ToArray();
                                    if (topCount > 0)
                                        return topData.Take(topCount).ToArray();

                                    return topData;
                                }

                                return null;
                            },
                            EFLogsCommon.ParallelReadThreads,
                            false,
                            shouldBreak: (_i, dbIndex, _dbContext) =>
                            {
                                var time_ticks = Registry.LogTimeSliceDatabasesList[dbIndex];
                                return previousTicks <= time_ticks &&
                                       time_ticks <= startTicks;
                            },
                            whenToBreak: static (_i, _rval) => false,
                            cancellationToken: cancellationToken);
                            // Only the first matching slice is processed.
                            break;
                        }
                    }
                }
            }
            else if (filter_TimestampFrom is not null && filter_TimestampTo is null)
            {
                rayQuery = rayQuery.Where(e => e.Entry.Timestamp >= filter_TimestampFrom);
            }

            bool isFiltering_ETW =
                   !string.IsNullOrWhiteSpace(filter_ModuleName) ||
                   !string.IsNullOrWhiteSpace(filter_ActionName) ||
                   !string.IsNullOrWhiteSpace(filter_ModuleName) ||
                   !string.IsNullOrWhiteSpace(filter_ServiceName);

            if (isFiltering_ETW)
            {
                if (filter_ModuleName is not null)
                    rayQuery = rayQuery.Where(e => e.Entry.ModuleName.StartsWith(NonWildcarded(filter_ModuleName, !filter_ModuleName.EndsWith('%'))));
                if (filter_ActionName is not null)
                    rayQuery = rayQuery.Where(e => e.Entry.ActionName.StartsWith(NonWildcarded(filter_ActionName, !filter_ActionName.EndsWith('%'))));
                // A ray matches on service name by the smallest ETWHostName among its logs.
                if (filter_ServiceName is not null)
                    rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Min(l => l.ETWHostName).StartsWith(NonWildcarded(filter_ServiceName, !filter_ServiceName.EndsWith('%'))));
            }

            // The minimum level is compared with the highest level among a ray's logs, and the
            // maximum level below with the lowest.
            if (filter_Minimum_LogLevel > LogLevel.None)
                rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Max(l => l.Properties.LogLevel) >= filter_Minimum_LogLevel);
            if (filter_Maximum_LogLevel > LogLevel.None)
                rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Min(l => l.Properties.LogLevel) <= filter_Maximum_LogLevel);

            bool isFiltering_APP =
                   !string.IsNullOrWhiteSpace(filter_Category) ||
                   !string.IsNullOrWhiteSpace(filter_AppUserId) ||
                   !string.IsNullOrWhiteSpace(filter_AppUserName) ||
                   !string.IsNullOrWhiteSpace(filter_AppUserEmail);

            if (isFiltering_APP)
            {
                if (filter_Category is not null)
                {
                    // A '%' anywhere in the filter switches from exact equality to an ilike
                    // pattern. The same rule holds for the user id, name and email filters below.
                    if (filter_Category.Contains('%'))
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => SpPgFunctions.ilike(l.Category, NonWildcarded(filter_Category, !filter_Category.EndsWith('%')))));
                    else
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => l.Category == NonWildcarded(filter_Category, !filter_Category.EndsWith('%'))));
                }

                if (filter_AppUserId is not null)
                {
                    if (filter_AppUserId.Contains('%'))
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => SpPgFunctions.ilike(l.AppUserId, NonWildcarded(filter_AppUserId, !filter_AppUserId.EndsWith('%')))));
                    else
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => l.AppUserId == NonWildcarded(filter_AppUserId, !filter_AppUserId.EndsWith('%'))));
                }

                if (filter_AppUserName is not null)
                {
                    if (filter_AppUserName.Contains('%'))
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => SpPgFunctions.ilike(l.AppUserName, NonWildcarded(filter_AppUserName, !filter_AppUserName.EndsWith('%')))));
                    else
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => l.AppUserName == NonWildcarded(filter_AppUserName, !filter_AppUserName.EndsWith('%'))));
                }

                if (filter_AppUserEmail is not null)
                {
                    if (filter_AppUserEmail.Contains('%'))
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => SpPgFunctions.ilike(l.AppUserEmail, NonWildcarded(filter_AppUserEmail, !filter_AppUserEmail.EndsWith('%')))));
                    else
                        rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => l.AppUserEmail == NonWildcarded(filter_AppUserEmail, !filter_AppUserEmail.EndsWith('%'))));
                }
            }

            if (filter_EntryMethod != Methods.None)
                rayQuery = rayQuery.Where(e => e.Entry.EntryMethod == filter_EntryMethod);

            if (filter_DeploymentId is not null)
                rayQuery = rayQuery.Where(e => e.DeploymentId == filter_DeploymentId);

            // The message filter is used only when the text is wrapped in single quotes, which are
            // stripped before matching. For example, "'timeout'" searches for timeout.
            if (filter_LogMessage is not null && filter_LogMessage.Length > 0 && filter_LogMessage.StartsWith('\'') && filter_LogMessage.EndsWith('\''))
            {
                // With a '%' the unquoted text goes through ilike. Without one it is a plain
                // substring test on the raw unquoted text, with no wildcard handling.
                if (filter_LogMessage.Contains('%'))
                    rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => SpPgFunctions.ilike(l.Message, NonWildcarded(filter_LogMessage.Substring(1, filter_LogMessage.Length - 2), !filter_LogMessage.EndsWith("%'")))));
                else
                {
                    rayQuery = rayQuery.Where(e => e.ExitStatus.Logs.Any(l => l.Message!.Contains(filter_LogMessage.Substring(1, filter_LogMessage.Length - 2))));
                }
            }

            return rayQuery;
        }

        #endregion // Logging
    }
}

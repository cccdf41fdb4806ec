/*
 * Deletes an app job queue or an app state machine bucket for a quantum space, and validates and
 * normalizes service names. Each delete follows the same path: look up the row by id in the
 * space's slot, ask the matching distributed service in Registry to delete it by service and name,
 * then record a timeline entry in the master database. A failure at any step returns an
 * unsuccessful response with a message, and later steps are skipped. The delete methods need a
 * quantum space that has a SlotId.
 */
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

        internal static async System.Threading.Tasks.Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response> DeleteQueueAsync(QuantumSpaceInfo qSpace, User User, dbAppDataSchemaContext db, long queueId, System.Threading.CancellationToken cancellationToken)
        {
            var qSpaceId = qSpace.Id;

            // SlotId must be set; if it is null, reading Value throws InvalidOperationException
            // before any query runs.
            int slotId = qSpace.SlotId!.Value;
            // Filtering on both the space id and the row id means an id belonging to another
            // quantum space is reported as not found rather than deleted.
            var q = db.GetAppJobQueues(slotId)
                    .Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId);

            // Only the fields needed for the delete and the timeline are fetched. The result is
            // cached for 25 ms, so a repeated call within that window can see the row again even
            // after it has been deleted.
            var queue = await q.Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope })
                               .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                               .FirstOrDefaultAsync(cancellationToken);

            if (queue == null)
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response
                {
                    IsSuccess = false,
                    Message = "Queue not found",
                };

            // Item1 is the success flag and Item2 is the failure message, which is passed to the
            // caller unchanged.
            var success = await Registry.AppDistributedJobs.DeleteQueue(qSpaceId, queue.ServiceName, queue.QueueName, cancellationToken);

            if (!success.Item1)
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response
                {
                    IsSuccess = false,
                    Message = success.Item2
                };

            // The timeline is written only after a successful delete. The queue is shown as
            // "service:name", or as just the name when ServiceName is null; for example, "billing"
            // with "daily" gives "billing:daily".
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
        /// Works the same way as DeleteQueueAsync, but for FSM buckets; queueId holds the bucket
        /// id.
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
            // A name passes only if the trimming, RemoveDuplicateChar and FilterCharacterSet steps
            // leave it unchanged, so any change means it is rejected. For example, "/a" fails
            // because TrimStart removes the slash. A null name is invalid.
            return srvName is not null &&
                   srvName == srvName.TrimStart('/')
                                                .TrimEnd('/')
                                                .RemoveDuplicateChar('/')
                                                .RemoveDuplicateChar('.')
                                                .FilterCharacterSet(ServiceNameCharacterSet);
        }

        internal static void ValidateServiceNames(IEnumerable<string?>? srvNames)
        {
            // A null collection is accepted without any check.
            if (srvNames is not null)
            {
                foreach (var SrvName in srvNames)
                {
                    // The first invalid name, including a null element, is traced and then thrown,
                    // so names after it are not checked.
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
            // A null prefix is treated as empty. Both "--" and "__" become ":" and surrounding
            // whitespace is trimmed, so "a--b__c " gives "a:b:c". Replace works left to right, so
            // "---" gives ":-".
            return key.RemoveStart(prefix ?? string.Empty, false).Replace("--", ":").Replace("__", ":").Trim();
        }

        #endregion // FileSystem

        #region Logging

        /// <summary>
        /// One projected row per ray, carrying its timestamp as ticks, its level and its entry
        /// count.
        /// </summary>
        private sealed class _logListResults
        {
            public LogRay Ray;
            public long TimestampTicks;
            public LogLevel LogLevel;
            public int Count;
        }

        #endregion // Logging
    }
}

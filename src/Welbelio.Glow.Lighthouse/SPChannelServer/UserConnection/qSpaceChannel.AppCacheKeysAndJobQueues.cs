/*
 * Holds three request handlers of the quantum-space channel: one lists the live keys of an app
 * cache, one lists job queues (optionally with service names and queue metrics), and one deletes
 * jobs from one or several queues. Each handler checks a permission first and opens an app-data
 * database context that is disposed when it returns. The space's SlotId picks the slot-specific
 * tables, and a space with no slot gets a failure response. Any exception becomes an unsuccessful
 * response, with permission denials flagged separately. Reads go through the second-level cache
 * with short absolute expiry, so results can lag by a few seconds.
 */
using System.Linq;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Photons;
using Welbelio.SPChannel.Channels;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;


namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection {
    internal sealed partial class qSpaceChannel : CustomAsyncChannel {

        /// <summary>
        /// Returns at most 5000 keys of one cache, ordered by entry Id, leaving out entries whose
        /// absolute or sliding expiry has passed. The key filter may use a leading or trailing '*'
        /// wildcard.
        /// </summary>
        public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response> handle_qSpace_App_AppCaches_ListKeys(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Request req, CancellationToken cancellationToken) {
            try {
                await CheckPermission(QuantumSpacePermissions.App_AppCachesPermissions.List);
                
                // The current space id is copied into a local, and the query lambdas below capture
                // that fixed value.
                var _qSpaceId = qSpaceId;
                await using var db = Registry.DB_AppData.GetDB();
                
                var cacheId = req.CacheId;
                // A null filter after trimming means no key filtering at all.
                var filterBy_KeyName = req.FilterBy_KeyName?.TrimOrNull();               
                
                if (qSpace.SlotId == null)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response { IsSuccess = false, Message = "No slot id for qspace" };
                var qSpaceSlotId = qSpace.SlotId.Value;

                // The entry query below filters only by CacheId, so this check is what keeps
                // callers to caches of their own quantum space.
                if (!await db.GetAppCaches(qSpaceSlotId).AnyAsync(c => c.QuantumSpaceId == _qSpaceId && c.Id == cacheId)) 
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response { IsSuccess = false, Message = "Cache not found in Quantum Space" };

                IQueryable<AppCacheEntry> q = db.GetAppCacheEntries(qSpaceSlotId).Where(e => e.CacheId == cacheId);
                
                // Only a leading or trailing '*' is a wildcard, and a '*' in the middle is matched
                // literally. "*ab*" becomes Contains("ab"), "ab*" becomes StartsWith("ab"), "*ab"
                // becomes EndsWith("ab"), and a lone "*" falls through to an exact match on "*".
                if (filterBy_KeyName != null) {
                    // handle wildcard conversion '*'
                    if (filterBy_KeyName.Length > 2 && filterBy_KeyName.StartsWith('*') && filterBy_KeyName.EndsWith('*')) {
                        // The length must exceed 2 so that something remains after both stars are
                        // stripped. "**" fails this test and goes to the next branch, which runs
                        // StartsWith("*") on the literal star.
                        var searchString = filterBy_KeyName[1..^1];
                        q = q.Where(c => c.Key.Contains(searchString));
                    } else
                        if (filterBy_KeyName.Length > 1 && filterBy_KeyName.EndsWith('*')) {
                            var searchString = filterBy_KeyName[..^1];
                            q = q.Where(c => c.Key.StartsWith(searchString));
                    } else
                        if (filterBy_KeyName.Length > 1 && filterBy_KeyName.StartsWith('*')) {
                            var searchString = filterBy_KeyName[1..];
                            q = q.Where(c => c.Key.EndsWith(searchString));
                    } else { // no wildcards, precise filtering
                        q = q.Where(c => c.Key == filterBy_KeyName);    
                    }
                }
                
                // Expiry columns are stored as milliseconds since TimestampSerializationEpoch. The
                // current time is computed once, so both expiry tests compare against the same
                // instant.
                var nowTick = (long)(DateTime.UtcNow - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds; // now, time as it would be in db
                // A null expiry means that kind of expiry does not apply. An entry whose expiry
                // equals nowTick counts as expired.
                q = q.Where(s => (s.AbsoluteExpirationAt == null || s.AbsoluteExpirationAt > nowTick)
                        && (s.SlidingExpirationAt == null || s.SlidingExpirationAt > nowTick));
                
                // Ordering by Id makes the 5000-row cut deterministic. The result is cached for
                // one second.
                var keys = await q.OrderBy(f => f.Id).Select(c => new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response.AppCacheKeyDescriptor() {
                    Id = c.Id,
                    Key = c.Key,
                }).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(1)).Take(5000).ToListAsync(cancellationToken);

                // HasMoreKeys is true whenever exactly 5000 rows came back, including when the
                // cache holds exactly 5000 live keys.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response {
                    IsSuccess = true,
                    Keys = keys,
                    HasMoreKeys = keys.Count == 5000
                };
            } catch (Exception e) {
                // Permission denials are expected and are not asserted. The message prefers the
                // inner exception's text, where the database error usually sits.
                if (e is not PermissionDeniedException)
                    DebugEx.Assert(e, "Unhandled exception");
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response {
                    IsSuccess = false,
                    IsPermissionDenied = e is PermissionDeniedException,
                    Message = e.InnerException?.Message ?? e.Message
                };
            }
        }


        /// <summary>
        /// Lists the job queues of this quantum space for a single scope. On request it also lists
        /// the distinct service names that own queues, and it attaches recent metrics samples per
        /// queue when MetricsSamples is positive.
        /// </summary>
        public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response> handle_qSpace_App_AppJobs_List(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.View);
                var _qSpaceId = qSpaceId;

                await using var db = Registry.DB_AppData.GetDB();

                // This normalized name is only used for the metadata lookup below. For a
                // space-scoped request ForService may be null, and then forService is null too.
                var forService = req.ForService?.Trim()?.ToLowerInvariant();

                if (qSpace.SlotId == null)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response { IsSuccess = false, Message = "No slot id for qspace" };
                var qSpaceSlotId = qSpace.SlotId.Value;

                var f = db.GetAppJobQueues(qSpaceSlotId);
                // Both supported scopes restrict results to this quantum space, and the Service
                // scope also matches on the normalized service name. Any other scope value is
                // rejected before querying.
                if (req.Scope == GlowAppScope.SingleQuantumSpace)
                    f = f.Where(c => c.Scope == GlowAppScope.SingleQuantumSpace && c.QuantumSpaceId == _qSpaceId);
                else if (req.Scope == GlowAppScope.Service)
                {
                    // A service-scoped request must name its service.
                    if (req.ForService == null)
                        return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response { IsSuccess = false, Message = "Invalid service name" };
                    var serviceNameNormalized = req.ForService.ToLowerInvariant();
                    f = f.Where(c => c.Scope == GlowAppScope.Service && c.QuantumSpaceId == _qSpaceId && c.ServiceNameNormalized == serviceNameNormalized);
                }
                else
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response { IsSuccess = false, Message = "Unsupported scope" };

                // Queue descriptors are cached for five seconds, so newly created or toggled
                // queues can take that long to appear.
                var queues = await f
                    .OrderBy(f => f.Id)
                    .Select(c => new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response.AppQueueDescriptor
                    {
                        Id = c.Id,
                        Name = c.Name,
                        Description = c.Description,
                        IsEnabled = c.IsEnabled,
                        IsPaused = c.IsPaused,
                        Scope = c.Scope,
                    })
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(5))
                    .ToListAsync(cancellationToken);

                List<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response.ServiceInfoDescriptor>? services = null;

                // Queues are grouped by normalized name, so "Mailer" and "mailer" produce one
                // entry. The display name is the ServiceName of one row in the group. This list is
                // cached for ten seconds.
                if (req.GetAvailableServices)
                    services = await db.GetAppJobQueues(qSpaceSlotId).Where(c => c.QuantumSpaceId == _qSpaceId && c.Scope == GlowAppScope.Service && c.ServiceNameNormalized != null)
                        .OrderBy(f => f.Id)
                        .GroupBy(c => c.ServiceNameNormalized!)
                        .Select(c => new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response.ServiceInfoDescriptor
                        {
                            Name = c.FirstOrDefault()!.ServiceName,
                        })
                        .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(10))
                        .ToListAsync(cancellationToken);

                // Metadata is fetched once per queue, one call after another. Queues whose name
                // starts with "$sys$-" are skipped and keep no MetricsLog.
                if (req.MetricsSamples > 0)
                    foreach (var queue in queues)
                    {
                        if (queue.Name.StartsWith("$sys$-")) continue;
                        // The lookup uses qSpaceId, the request's service name and the queue name.
                        // When it returns null, the queue is left without metrics.
                        var m = await Registry.AppDistributedJobs.GetQueueMetadata(qSpaceId, forService, queue.Name, cancellationToken);
                        if (m != null)
                        {
                            // A request for exactly one sample copies only the sample that
                            // FrontOrDefault returns.
                            if (req.MetricsSamples == 1)
                            {
                                var p = m.MetricsLog.FrontOrDefault();
                                queue.MetricsLog = new List<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response.AppQueueDescriptor.MetricsSample>(1) {
                                    new() {
                                        Timestamp = p.Timestamp,
                                        Enqueues = p.Enqueues,
                                        Dequeues = p.Dequeues,
                                        DataWrite = p.DataWrite,
                                        DataRead = p.DataRead,
                                    }
                                };
                            }
                            else
                            {
                                // For larger requests the last N samples are kept, with N clamped
                                // to 1..200. A request for 500 yields at most the last 200, and a
                                // log shorter than N is returned whole.
                                queue.MetricsLog = m.MetricsLog.Select(sample => {
                                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response.AppQueueDescriptor.MetricsSample
                                    {
                                        Timestamp = sample.Timestamp,
                                        Enqueues = sample.Enqueues,
                                        Dequeues = sample.Dequeues,
                                        DataWrite = sample.DataWrite,
                                        DataRead = sample.DataRead,
                                    };
                                })
                                .TakeLast(Welbelio.Extensions.Clamp(req.MetricsSamples, 1, 200)).ToList();
                            }
                        }
                    }

                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response
                {
                    IsSuccess = true,
                    Queues = queues,
                    Services = services,
                };
            }
            catch (Exception e)
            {
                if (e is not PermissionDeniedException)
                    DebugEx.Assert(e, "Unhandled exception");
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Response
                {
                    IsSuccess = false,
                    IsPermissionDenied = e is PermissionDeniedException,
                    Message = e.InnerException?.Message ?? e.Message
                };
            }
        }


        /// <summary>
        /// Deletes jobs from the single queue in QueueId or from every queue in QueueIds, with the
        /// per-queue work done by DeleteAppJobsInQueue.
        /// </summary>
        public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response> handle_qSpace_App_AppJobs_Delete(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Request req, CancellationToken cancellationToken) {
            try {
                await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.Edit);

                await using var db = Registry.DB_AppData.GetDB();

                // The slot id is checked here, but the qSpace itself is passed on to
                // DeleteAppJobsInQueue.
                if (qSpace.SlotId == null)
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response { IsSuccess = false, Message = "No slot id for qspace" };

                // QueueIds takes precedence whenever it is non-null, and QueueId is then ignored.
                if (req.QueueIds == null) {
                    return await DeleteAppJobsInQueue(qSpace, User, db, req.QueueId, cancellationToken);
                } else {
                    // Queues are processed in list order. The first failure is returned at once
                    // and the remaining ids are not attempted. An empty list returns success
                    // without deleting anything.
                    foreach (var queueId in req.QueueIds) {
                        var result = await DeleteAppJobsInQueue(qSpace, User, db, queueId, cancellationToken);
                        if (!result.IsSuccess) return result;
                    }
                    return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response { IsSuccess = true };
                }
            } catch (Exception e) {
                // Failures map to a response the same way as in the other handlers.
                if (e is not PermissionDeniedException)
                    DebugEx.Assert(e, "Unhandled exception");
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response {
                    IsSuccess = false,
                    IsPermissionDenied = e is PermissionDeniedException,
                    Message = e.InnerException?.Message ?? e.Message
                };
            }
        }
    }
}

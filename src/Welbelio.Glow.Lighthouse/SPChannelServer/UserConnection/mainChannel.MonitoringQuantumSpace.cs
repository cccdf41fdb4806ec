using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QSpaceMetricsData = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth.QSpaceMetricsData;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    sealed partial class mainChannel : IDisposable
    {

        /// <summary>
        /// Each handler lets admins through and otherwise requires HasBasicAccessAsync for the
        /// requested space.
        /// </summary>
        /// <summary>
        /// Retrieves monitoring health data for one or more quantum spaces, including metrics history.
        /// Allows retrieval by date range or by specifying a limited number of recent data points.
        /// </summary>
        /// <param name="req">Request containing quantum space IDs, optional date range, and data point limit.</param>
        /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
        /// <returns>Response containing metrics data grouped by quantum space, or error message if operation fails.</returns>
        private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth.Response> handle_Monitoring_QuantumSpace_GetHealth(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // rsp.QuantumSpaces.Add below is keyed by id, so each id may appear only once
                // here. A null id list gives a successful response with no entries.
                var targetQSpaces = req.QuantumSpaces?.ToHashSetOrNull();
                // DataPoints of 0 or less becomes 1, and anything above 1000 becomes 1000. A
                // result of 1 sends the in-memory branch down the single-sample path.
                int pointCount = req.DataPoints.Clamp(1, 1000);
                // The stored-history query needs both dates. A request with only one of them is
                // served from the in-memory log.
                bool viewingHistoricalData = req.StartDate.HasValue && req.EndDate.HasValue;

                // Prepare response dictionary to map QuantumSpace IDs to their historical metrics
                var rsp = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth.Response()
                {
                    IsSuccess = true,
                    QuantumSpaces = new()
                };

                // Collect metrics only for the requested quantum spaces
                if (targetQSpaces != null)
                {
                    foreach (long qsId in targetQSpaces)
                    {
                        // Unknown ids and spaces without a MetricsLog are skipped without an error
                        // entry.
                        if (Registry.QuantumSpaces.TryGetValue(qsId, out var qs) && qs.MetricsLog != null)
                        {
                            // Only include quantum spaces the user is allowed to view
                            if ((!user.IsAdmin) && (!(await HasBasicAccessAsync(user, qsId))))
                            {
                                // A space the user may not view is dropped silently, and the
                                // request still succeeds. The caller cannot tell denied ids from
                                // unknown ones.
                                continue;
                            }

                            var points = new List<QSpaceMetricsData>();

                            // Choose between historical date range query or recent in-memory data
                            if (viewingHistoricalData)
                            {
                                // Queries MetricsManager directly by date range and sample count.
                                DateTime fromDate = req.StartDate.Value;
                                DateTime toDate = req.EndDate.Value;
                                // pointCount caps the query. TakeLast then keeps at most that many
                                // items from the end of whatever is returned. Unlike the in-memory
                                // branches, this branch does not copy EntityTypes.
                                var historicalSamples = await Registry.MetricsManager.GetEntitySamples(qs.Id, null, null, null, null, fromDate, toDate, pointCount, cancellationToken);

                                foreach (var ss in historicalSamples.TakeLast(pointCount))
                                {
                                    points.Add(new QSpaceMetricsData()
                                    {
                                        Health = ss.Health,
                                        Timestamp = ss.Timestamp,
                                        CPU_Usage = ss.CPU_Usage,
                                        Memory_Usage = ss.Memory_Usage,
                                        MemoryUsed_MB = ss.Memory_Used_MB,
                                        Disk_Free = ss.Disk_Free,
                                        Disk_Usage = ss.Disk_Usage,
                                        RequestCount = ss.RequestCount,
                                        IncomingRequestCount = ss.IncomingRequestCount,
                                        BlockedRequestCount = ss.BlockedRequestCount,
                                        RequestDuration = ss.RequestDuration,
                                        ResponseStatusCodes_000 = ss.ResponseStatusCodes_000,
                                        ResponseStatusCodes_2xx = ss.ResponseStatusCodes_2xx,
                                        ResponseStatusCodes_4xx = ss.ResponseStatusCodes_4xx,
                                        ResponseStatusCodes_5xx = ss.ResponseStatusCodes_5xx,
                                        DBQueryDuration = ss.DBQueryDuration,
                                        NetworkTx = ss.NetworkTx,
                                        NetworkRx = ss.NetworkRx,
                                        ConnectedClients = ss.ConnectedClients,
                                        ConnectedPushHubClients = ss.ConnectedPushHubClients
                                    });
                                }
                            }
                            else
                            {
                                if (pointCount == 1)
                                {
                                    // Retrieve most recent metrics sample only
                                    var n = qs.MetricsLog?.FrontOrDefault() ?? default;

                                    points.Add(new QSpaceMetricsData()
                                    {
                                        Health = n.Health,
                                        Timestamp = n.Timestamp,
                                        CPU_Usage = n.CPU_Usage,
                                        Memory_Usage = n.Memory_Usage,
                                        MemoryUsed_MB = n.Memory_Used_MB,
                                        Disk_Free = n.Disk_Free,
                                        Disk_Usage = n.Disk_Usage,
                                        RequestCount = n.RequestCount,
                                        IncomingRequestCount = n.IncomingRequestCount,
                                        BlockedRequestCount = n.BlockedRequestCount,
                                        RequestDuration = n.RequestDuration,
                                        ResponseStatusCodes_000 = n.ResponseStatusCodes_000,
                                        ResponseStatusCodes_2xx = n.ResponseStatusCodes_2xx,
                                        ResponseStatusCodes_4xx = n.ResponseStatusCodes_4xx,
                                        ResponseStatusCodes_5xx = n.ResponseStatusCodes_5xx,
                                        DBQueryDuration = n.DBQueryDuration,
                                        NetworkTx = n.NetworkTx,
                                        NetworkRx = n.NetworkRx,
                                        ConnectedClients = n.ConnectedClients,
                                        ConnectedPushHubClients = n.ConnectedPushHubClients,
                                        EntityTypes = n.EntityTypes
                                    });
                                }
                                else
                                {
                                    // Retrieve multiple recent metrics samples from in-memory log
                                    foreach (var ss in qs.MetricsLog.TakeLast(pointCount))
                                    {
                                        points.Add(new QSpaceMetricsData()
                                        {
                                            Health = ss.Health,
                                            Timestamp = ss.Timestamp,
                                            CPU_Usage = ss.CPU_Usage,
                                            Memory_Usage = ss.Memory_Usage,
                                            MemoryUsed_MB = ss.Memory_Used_MB,
                                            Disk_Free = ss.Disk_Free,
                                            Disk_Usage = ss.Disk_Usage,
                                            RequestCount = ss.RequestCount,
                                            IncomingRequestCount = ss.IncomingRequestCount,
                                            BlockedRequestCount = ss.BlockedRequestCount,
                                            RequestDuration = ss.RequestDuration,
                                            ResponseStatusCodes_000 = ss.ResponseStatusCodes_000,
                                            ResponseStatusCodes_2xx = ss.ResponseStatusCodes_2xx,
                                            ResponseStatusCodes_4xx = ss.ResponseStatusCodes_4xx,
                                            ResponseStatusCodes_5xx = ss.ResponseStatusCodes_5xx,
                                            DBQueryDuration = ss.DBQueryDuration,
                                            NetworkTx = ss.NetworkTx,
                                            NetworkRx = ss.NetworkRx,
                                            ConnectedClients = ss.ConnectedClients,
                                            ConnectedPushHubClients = ss.ConnectedPushHubClients,
                                            EntityTypes = ss.EntityTypes
                                        });
                                    }
                                }
                            }

                            // Every space that passes the checks above gets an entry here, even
                            // when its list is empty.
                            rsp.QuantumSpaces.Add(qs.Id, points);
                        }
                    }
                }

                // Success is returned even when no requested space produced any data.
                return rsp;

            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception in handle_Monitoring_QuantumSpace_GetHealth");
                // Only one level of InnerException is unwrapped. Any failure becomes an
                // unsuccessful response instead of propagating to the caller.
                return new() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
            }
        }

        /// <summary>
        /// Retrieves aggregated monitoring data for the Heads-Up Display (HUD) of a quantum space.
        /// Calculates HUD sample summaries such as log counts, service metrics, incident counts, 
        /// firefly count, and prism count.
        /// </summary>
        /// <param name="req">Request containing the quantum space ID to retrieve HUD data for.</param>
        /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
        /// <returns>Response containing aggregated HUD metrics and statistics, or an error message if operation fails.</returns>
        private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHUD.Response> handle_Monitoring_QuantumSpace_GetHUD(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHUD.Request req, CancellationToken cancellationToken)
        {
            try
            {
                long targetQSpace = req.QuantumSpace;

                // Verify quantum space exists and has metrics data
                if (!Registry.QuantumSpaces.TryGetValue(targetQSpace, out QuantumSpaceInfo? qs) || qs.MetricsLog == null)
                {
                    return new()
                    {
                        IsSuccess = false,
                        Message = $"Qspace not found"
                    };
                }

                if (((!user.IsAdmin) && (!(await HasBasicAccessAsync(user, targetQSpace)))))
                {
                    return new()
                    {
                        IsSuccess = false,
                        Message = $"Access Denied. You are not authorized to perform this operation"
                    };
                }


                var rsp = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHUD.Response() { IsSuccess = true };

                // Get most recent metrics sample and HUD samples
                var ms = qs.MetricsLog?.FrontOrDefault() ?? default;
                var hudms = qs.HUDSamples.GetItems();

                // Calculate total memory usage across all services on this space
                uint memoryUsedTotal = 0;
                if (qs.ServiceMetricsLog.Count > 0)
                {
                    // The total across all services is narrowed to uint.
                    memoryUsedTotal = (uint)qs.ServiceMetricsLog.Sum(v => (long)v.Value.MetricsLog.FrontOrDefault().Memory_Used_MB.P100);
                }

                // Populate metrics data from latest sample
                rsp.IsDisabled = !qs.IsEnabled;
                // With no services, Health is a fixed value built from 1, and the latest sample's
                // health is ignored.
                rsp.Health = qs.Services.Count == 0 ? new(1) : ms.Health;
                rsp.Timestamp = ms.Timestamp;
                rsp.CPU_Usage = ms.CPU_Usage;
                rsp.Memory_Usage = ms.Memory_Usage;
                rsp.MemoryUsed_MB = ms.Memory_Used_MB;
                rsp.MemoryUsedTotal_MB = memoryUsedTotal;
                rsp.Disk_Free = ms.Disk_Free;
                rsp.Disk_Usage = ms.Disk_Usage;
                rsp.RequestCount = ms.RequestCount;
                rsp.IncomingRequestCount = ms.IncomingRequestCount;
                rsp.ConnectedClients = ms.ConnectedClients;
                rsp.ConnectedPushHubClients = ms.ConnectedPushHubClients;
                rsp.RequestDuration = ms.RequestDuration;
                rsp.ResponseStatusCodes_000 = ms.ResponseStatusCodes_000;
                rsp.ResponseStatusCodes_2xx = ms.ResponseStatusCodes_2xx;
                rsp.ResponseStatusCodes_4xx = ms.ResponseStatusCodes_4xx;
                rsp.ResponseStatusCodes_5xx = ms.ResponseStatusCodes_5xx;
                rsp.DBQueryDuration = ms.DBQueryDuration;
                rsp.NetworkTx = ms.NetworkTx;
                rsp.NetworkRx = ms.NetworkRx;
                rsp.EntityTypes = ms.EntityTypes;
                // ServiceCount comes from Hologram, not from the qs.Services used for Health
                // above, so the two counts can disagree.
                rsp.ServiceCount = qs.Hologram?.Services?.Count ?? 0;

                // Query database for unsolved incidents affecting this quantum space
                rsp.IncidentsCount = await Registry.DB_Master.ExecuteQueryAsync(async (dbSchema) =>
                {
                    // Only active incidents count as unsolved.
                    return await (dbSchema.Incidents
                        .AsNoTracking()
                        .Where(a => a.QuantumSpaceId == targetQSpace && a.State == IncidentStates.Active)
                        .CountAsync());
                });

                // Aggregate log counts across all HUD samples (information, warnings, errors)
                rsp.Logs_Information = hudms.SumEx<QuantumSpaceInfo.HUDSampleInfo>(static (HUDSampleInfo) => HUDSampleInfo.Log_Info, true);
                rsp.Logs_Warnings = hudms.SumEx<QuantumSpaceInfo.HUDSampleInfo>(static (HUDSampleInfo) => HUDSampleInfo.Log_Warnings, true);
                rsp.Logs_Errors = hudms.SumEx<QuantumSpaceInfo.HUDSampleInfo>(static (HUDSampleInfo) => HUDSampleInfo.Log_Errors, true);

                // Query Master database for entities and count the fireflies and prisms running on this quantum space
                var entities = await Registry.DB_Master.ExecuteQueryAsync(async (dbSchema) =>
                {
                    // The whole Entities table is loaded here. Which entities run on this space is
                    // decided in memory against EntityManager.
                    return await (dbSchema.Entities
                        .AsNoTracking()
                        .ToListAsync());
                });
                foreach (var entity in entities)
                {
                    var entityType = API.Internal.EntityNames.ToSdk(entity.Type);
                    // Boards and untyped entities are skipped. Other types pass the checks below
                    // but are counted only if they are a firefly or a prism.
                    if (entityType == EntityTypes.ENTITY_TYPE_BOARD || entityType == EntityTypes.ENTITY_TYPE_NONE)
                    {
                        continue;
                    }

                    var entityData = Registry.EntityManager.Entities.TryGetOrDefault(entity.Id);
                    // Entities that exist in the database but are absent from EntityManager are
                    // not counted.
                    if (entityData == null)
                    {
                        continue;
                    }

                    // Check if this entity is running on the target quantum space
                    if (!entityData.QuantumSpaces.ContainsKey(qs.Id))
                    {
                        continue;
                    }

                    if (entityType == EntityTypes.ENTITY_TYPE_FIREFLY)
                    {
                        rsp.FireflyCount++;
                    }
                    else if (entityType == EntityTypes.ENTITY_TYPE_PRISM)
                    {
                        rsp.PrismCount++;
                    }
                }

                return rsp;
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception in handle_Monitoring_QuantumSpace_GetHUD");
                return new() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
            }
        }

        /// <summary>
        /// Retrieves log graph data for a quantum space, returning daily aggregated log counts
        /// for the past 30 days, filtered optionally by service name. Each day contains information,
        /// warnings, and error log counts.
        /// </summary>
        /// <param name="req">Request containing quantum space ID and optional service name filter.</param>
        /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
        /// <returns>Response containing 30-day log metrics ordered from most recent to oldest, with daily aggregations of information, warnings, and error counts.</returns>
        private async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetLogGraph.Response> handle_Monitoring_QuantumSpace_GetLogGraph(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetLogGraph.Request req, CancellationToken cancellationToken)
        {
            try
            {
                long QsId = req.QuantumSpace;
                // This key also tags the per-day cache entries, so each service filter keeps its
                // own cached counts. A null ServiceName gives "/", since concatenating null adds
                // nothing before the slash.
                string cacheKey_routeKey = (req.ServiceName + "/").ToLowerInvariant();

                // Verify quantum space exists and has metrics data
                if (!Registry.QuantumSpaces.TryGetValue(QsId, out QuantumSpaceInfo? qs) || qs.MetricsLog == null)
                {
                    return new()
                    {
                        IsSuccess = false,
                        Message = $"Qspace not found"
                    };
                }


                if (((!user.IsAdmin) && (!(await HasBasicAccessAsync(user, QsId)))))
                {
                    return new()
                    {
                        IsSuccess = false,
                        Message = $"Access Denied. You are not authorized to perform this operation"
                    };
                }

                // Verify a logging slot has been assigned to this qspace (required for log storage)
                if (!qs.SlotId.HasValue)
                {
                    return new()
                    {
                        IsSuccess = false,
                        Message = $"No logging slot assigned to qspace"
                    };
                }

                int Slot_id = (qs.SlotId.Value);

                // Array to store daily aggregated log counts for the past 30 days
                var graphData = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetLogGraph.Response.GraphDataDesc[30];
                // Buckets are UTC calendar days, not local ones.
                DateTime today = DateTime.UtcNow.Date;

                // Pre-process RouteKeys if ServiceName filter is applied
                List<int>? RouteLookups = null;
                // A null, empty or whitespace ServiceName leaves RouteLookups null.
                if (!string.IsNullOrWhiteSpace(req.ServiceName))
                {
                    // The trailing slash makes the prefix match whole segments. ServiceName "Api"
                    // becomes "api/", which matches "api/orders" but not "apiv2/orders". The
                    // matching route ids are cached for 30 s per space and prefix.
                    string routeKeyLookup = req.ServiceName.ToLowerInvariant() + "/";
                    RouteLookups = await Registry.DB_Logging.ExecuteQueryCachedAsync((QsId, routeKeyLookup), TimespanEx.FromSeconds(30),
                    async (db) =>
                    {
                        return await db.StringsRouteLookup
                            .Where(s => s.String.StartsWith(routeKeyLookup))
                            .Select(s => s.Id)
                            .ToListAsync();
                    });
                }

                // Execute queries against LoggingDatabase to aggregate log counts by day
                {
                    // Process today's logs separately (from midnight to now)
                    var todayStartTicks = today.Ticks;
                    // The await using is scoped to this block, so this context is disposed before
                    // the per-day queries start. Those queries go through ExecuteQueryCachedAsync
                    // instead.
                    await using var logdb = Registry.DB_Logging.GetDB_NoTracking();

                    var rays = logdb.GetLogRays(Slot_id); // -> instance IQueryable<LogRay> for this slot
                    // GetLogRays can return null for a slot. That case reports the same message as
                    // a missing slot id.
                    if (rays == null)
                    {
                        return new()
                        {
                            IsSuccess = false,
                            Message = $"No logging slot assigned to qspace"
                        };
                    }
                    rays = rays.AsNoTracking();


                    // Today's counts skip the cache and are queried on every call. The past days
                    // below are cached.
                    graphData[0].Timestamp = today;
                    graphData[0].Information = await CountInfoLogEntriesAsync(FilterRaysByRouteLookups(rays.Where(r => r.TimestampTicks > todayStartTicks), RouteLookups)); // Logs from today's midnight until now (includes future dates)
                    graphData[0].Warnings = await CountWarningLogEntriesAsync(FilterRaysByRouteLookups(rays.Where(r => r.TimestampTicks > todayStartTicks), RouteLookups));
                    graphData[0].Errors = await CountErrorLogEntriesAsync(FilterRaysByRouteLookups(rays.Where(r => r.TimestampTicks > todayStartTicks), RouteLookups));
                }

                // Process previous 29 days (n=1 to n=29) sequentially to avoid DB connection exhaustion
                await ParallelEx.AsyncConsumption(29.EnumerateToValue(1), 12, async n =>
                {
                    // Cache lifetime grows with the square of the day's age: n=1 gives 60 s, n=2
                    // gives 240 s and n=29 gives 50460 s, so older days are recomputed less often
                    // than recent ones.
                    TimespanEx myTimeSpan = TimespanEx.FromSeconds(60 * n * n);
                    DateTime fromDate = today.AddDays(-n);
                    DateTime toDate = fromDate.AddDays(1);
                    long fromDateTicks = fromDate.Ticks;
                    long toDateTicks = toDate.Ticks;

                    // Each past day is the span between its own midnight and the next, with both
                    // bounds exclusive. The three counts are all started before any is awaited, so
                    // they can run side by side.
                    var countTask = Registry.DB_Logging.ExecuteQueryCachedAsync((QsId, fromDate, cacheKey_routeKey), myTimeSpan, db => CountInfoLogEntriesAsync(FilterRaysByRouteLookups(db.GetLogRays(Slot_id).AsNoTracking().Where(r => r.TimestampTicks > fromDateTicks && r.TimestampTicks < toDateTicks), RouteLookups)));
                    var countTask_Warnings = Registry.DB_Logging.ExecuteQueryCachedAsync((QsId, fromDate, cacheKey_routeKey), myTimeSpan, db => CountWarningLogEntriesAsync(FilterRaysByRouteLookups(db.GetLogRays(Slot_id).AsNoTracking().Where(r => r.TimestampTicks > fromDateTicks && r.TimestampTicks < toDateTicks), RouteLookups)));
                    var countTask_Errors = Registry.DB_Logging.ExecuteQueryCachedAsync((QsId, fromDate, cacheKey_routeKey), myTimeSpan, db => CountErrorLogEntriesAsync(FilterRaysByRouteLookups(db.GetLogRays(Slot_id).AsNoTracking().Where(r => r.TimestampTicks > fromDateTicks && r.TimestampTicks < toDateTicks), RouteLookups)));


                    // Each bucket is stamped with the UTC midnight that starts its day.
                    graphData[n].Timestamp = fromDate; // Set timestamp for this day (midnight)
                    graphData[n].Information = await countTask;
                    graphData[n].Warnings = (await countTask_Warnings);
                    graphData[n].Errors = (await countTask_Errors);

                }, true);

                return new() { IsSuccess = true, GraphData = graphData };

            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception in handle_Monitoring_QuantumSpace_GetLogGraph");
                return new() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
            }
        }
    }

}

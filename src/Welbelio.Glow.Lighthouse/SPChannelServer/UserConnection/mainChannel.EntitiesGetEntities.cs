/*
 * Answers a GetEntities request on the main channel. Entity rows are read from the master
 * database, optionally filtered by type and id sets, and only entities the runtime entity manager
 * knows are kept; when a quantum space is requested, each must also be configured for that space.
 * Each kept entity becomes a descriptor holding flags, deployment id, ping age and host memory.
 * Entity metrics and per-service metrics can be attached, taken either from stored samples over a
 * date range or from in-memory logs. Service-group names are then filled in parallel through a
 * 15-second query cache, and any exception becomes a failed response.
 */
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.Glow.SDK;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;

internal sealed partial class mainChannel : IDisposable
{
    #region message handlers : Entities/GetEntities

    /// <summary>
    /// Retrieval of entities and convert them to a GetEntityResponse
    /// </summary>
    private async Task<GetEntities.Response> handle_Entities_GetEntities(GetEntities.Request req, CancellationToken cancellationToken)
    {
        // Everything below runs inside this try: database reads, metric lookups and the parallel
        // service-group step. A failure in any of them ends in the catch and returns a failed
        // response instead of throwing to the caller.
        try
        {
            // A null set means that dimension is not filtered. The sets are used with Contains
            // inside the query branches below.
            var filterTypes = req.EntityTypes?.ToHashSetOrNull();
            var filterIds = req.EntityIds?.ToHashSetOrNull();
            // When this flag is clear, the projection below returns null for the hardware JSON, so
            // that column's value is not sent.
            var reqGetHardwareInfo = req.Flags.HasFlag(GetEntities.Request.eFlags.GetHardwareInfo);
            // Stored samples are used only when both dates are present. With just one date, or
            // none, metrics come from the in-memory logs instead.
            bool hasDates = req.StartDate != null && req.EndDate != null;
            // A missing QuantumSpace collapses to the default id. For example, a null value gives
            // default, hasQSpace is false, and no entity is dropped for lacking a space.
            var qSpaceId = req.QuantumSpace.GetValueOrDefault();
            bool hasQSpace = qSpaceId != default;
            // This is a no-tracking context used only for the read-only projection. It is disposed
            // asynchronously when the method exits.
            await using var db = Registry.DB_Master.GetDB_NoTracking();

            IQueryable<Entity> entityQuery;

            // The four branches cover every null/non-null pairing of the two filters. With both
            // filters, an entity must match a listed type and a listed id.
            if (filterTypes == null && filterIds == null)
                entityQuery = db.Entities;
            else if (filterTypes != null && filterIds == null)
                entityQuery = db.Entities.Where(e => filterTypes.Contains(e.Type));
            else if (filterTypes == null && filterIds != null)
                entityQuery = db.Entities.Where(e => filterIds.Contains(e.Id));
            else if (filterTypes != null && filterIds != null)
                entityQuery = db.Entities.Where(e => filterTypes.Contains(e.Type) && filterIds.Contains(e.Id));
            else entityQuery = db.Entities;

            // Only the needed columns are projected. The result is cached by the second-level
            // cache interceptor with a one-second absolute expiry, so repeated requests within
            // that window can reuse the same list.
            var entitiesQ = await entityQuery.Select(e => new
            {
                e.Name,
                e.MachineName,
                e.Id,
                e.Type,
                e.SdkType,
                e.IsEphemeral,
                e.EntityFlags,
                HadwareInfoJson = reqGetHardwareInfo ? e.HadwareInfoJson : null,
            })
                .Cacheable(expirationMode: CacheExpirationMode.Absolute, timeout: TimeSpan.FromSeconds(1))
                .ToListAsync();

            // A null list gives a failed response without building any descriptors.
            if (entitiesQ == null)
            {
                return new GetEntities.Response()
                {
                    IsSuccess = false,
                    Message = $"Could not get entities from db",
                };
            }

            // One timestamp is taken for the whole loop, so every entity's ping age is measured
            // against the same instant.
            var nNow = TimespanEx.GetTimeStamp();
            var response = new GetEntities.Response()
            {
                IsSuccess = true,
                Entities = new()
            };

            // Descriptors are appended in the order the query returned the rows. Rows skipped by a
            // continue leave no entry.
            foreach (var e in entitiesQ)
            {
                TimespanEx lastPingTimestamp;

                // Runtime state comes from the entity manager and not from the database. An entity
                // that exists in the table but is unknown there is skipped just below.
                var entityInfo = Registry.EntityManager.Entities.TryGetOrDefault(e.Id);
                // The ping age is now minus the entity's last ping. For example, a now of 1000 s
                // and a last ping of 990 s report 10. For an unknown entity, the one-hour fallback
                // is computed but thrown away by the continue.
                lastPingTimestamp = nNow - (entityInfo?.LastPingTimestamp ?? TimespanEx.OneHour);

                //if entity is not known, do not send data
                if (entityInfo == null) continue;

                // Stays null when no space was requested, so DeploymentId later falls back to -1.
                EntityManager.EntityQuantumSpaceRuntimeInfo? qsInfo = null;
                if (hasQSpace)
                {
                    // Looks up the requested space in this entity's own spaces. A miss removes the
                    // entity from the response.
                    qsInfo = entityInfo.QuantumSpaces.TryGetOrDefault(qSpaceId);

                    // do not send data if qSpaceRequested and NOT configured for this entity
                    if (qsInfo == null)
                    {
                        continue;
                    }
                }

                // Flags start empty and are OR-ed together, so any number of the checks below can
                // apply at once.
                GetEntities.EntityDescriptor.eFlags eflags = 0;
                if (e.IsEphemeral)
                {
                    eflags |= GetEntities.EntityDescriptor.eFlags.IsEphemeral;
                }
                // Online status comes from the runtime info and not from the database row.
                if (entityInfo?.IsOnline == true)
                {
                    eflags |= GetEntities.EntityDescriptor.eFlags.IsOnline;
                }

                // IsSecondaryMode is set for WebUI entities whose WebUI_RunMigrations flag is not
                // set (only the primary WebUI runs the migrations).
                if (e != null && e.SdkType == EntityTypes.LighthouseWebUI && !e.EntityFlags.HasFlag(EntityFlags.WebUI_RunMigrations))
                {
                    eflags |= GetEntities.EntityDescriptor.eFlags.IsSecondaryMode;
                }

                // This check uses the runtime entity type, not the database SdkType. It only
                // concerns QuantumSpace-type entities when a space was requested.
                if (entityInfo.Type == EntityTypes.QuantumSpace && hasQSpace && qsInfo == null)
                {
                    eflags |= GetEntities.EntityDescriptor.eFlags.DoesNotServeSpecifiedQuantumSpace;
                }

                // Without a selected space, DeploymentId is -1. Missing runtime memory reports 0
                // and a missing name the machine's name (as the space channel's GetEntities), else
                // "unnamed".
                var eid = new GetEntities.EntityDescriptor()
                {
                    Id = e.Id,
                    Name = e.Name ?? e.MachineName ?? "unnamed",
                    Type = e.Type,
                    Flags = eflags,
                    DeploymentId = qsInfo?.DeploymentId ?? -1,
                    LastPingTimestamp = lastPingTimestamp.SecondsI,
                    HostMachine_TotalPhysicalMemory_MB = entityInfo?.HostMachine_TotalPhysicalMemory_MB ?? 0u,
                    HadwareInfoJson = e.HadwareInfoJson,
                };

                // Entity metrics are attached only on request. hasDates decides between stored
                // samples and the in-memory log.
                if (req.Flags.HasFlag(GetEntities.Request.eFlags.GetEntityMetrics))
                {
                    if (hasDates)
                    {
                        // compute metrics from samples
                        GetEntities.EntityDescriptor fsm = eid;

                        // Passes null for the space and service arguments, which the per-service
                        // call below fills with the space id and service name. The requested count
                        // is passed through as well.
                        var metricsSamples = await Registry.MetricsManager.GetEntitySamples(null, e.Id, null, null, null, req.StartDate.Value, req.EndDate.Value, req.MetricsLogCount, cancellationToken);

                        // TakeLast keeps the last N samples, with N clamped to 0..1000. A request
                        // for 5000 gets at most 1000, and a negative count gets an empty list.
                        // Null samples leave MetricsLog null. Health and free disk read the P0
                        // aggregate, while the usage figures read P100.
                        fsm.MetricsLog = metricsSamples?
                            .TakeLast(req.MetricsLogCount.Clamp(0, 1000))
                            .Select(m => new GetEntities.MetricsData()
                            {
                                IsValid = m.IsValid,
                                Timestamp = m.Timestamp,
                                Health = m.Health.P0,
                                Entity_CPU_Usage = m.CPU_Usage.P100,
                                Entity_Memory_Usage = m.Memory_Usage.P100,
                                Entity_MemoryUsed_MB = m.Memory_Used_MB.P100,
                                Entity_Disk_Free = m.Disk_Free.P0,
                                Entity_Disk_Usage = m.Disk_Usage.P100,
                                RequestCount = m.RequestCount,
                                RequestDuration = m.RequestDuration,
                                ResponseStatusCodes_000 = m.ResponseStatusCodes_000,
                                ResponseStatusCodes_2xx = m.ResponseStatusCodes_2xx,
                                ResponseStatusCodes_4xx = m.ResponseStatusCodes_4xx,
                                ResponseStatusCodes_5xx = m.ResponseStatusCodes_5xx,
                                DBQueryDuration = m.DBQueryDuration,
                                NetworkTx = m.NetworkTx,
                                NetworkRx = m.NetworkRx,
                                ConnectedClients = m.ConnectedClients,
                                ConnectedPushHubClients = m.ConnectedPushHubClients,
                            })
                            .ToList();
                    }
                    else
                    {
                        //send the log file
                        eid.MetricsLog = (
                            hasQSpace
                                ? qsInfo.MetricsLogWithEntity
                                : entityInfo.MetricsLogGlobal
                            )?
                            .TakeLast(req.MetricsLogCount.Clamp(0, 1000))
                            .Select(m => new GetEntities.MetricsData()
                            {
                                IsValid = m.Entity.IsValid,
                                Timestamp = m.Entity.Timestamp,
                                Health = m.Entity.Health,
                                Entity_CPU_Usage = m.Entity.CPU_Usage,
                                Entity_Memory_Usage = m.Entity.Memory_Usage,
                                Entity_MemoryUsed_MB = m.Entity.Memory_Used_MB,
                                Entity_Disk_Free = m.Entity.Disk_Free,
                                Entity_Disk_Usage = m.Entity.Disk_Usage,

                                HostMachine_CPU_Usage = m.System.CPU_Usage,
                                HostMachine_Memory_Usage = m.System.Memory_Usage,
                                HostMachine_MemoryUsed_MB = m.System.Memory_Used_MB,

                                RequestCount = (ulong)m.Entity.RequestCount,
                                RequestDuration = m.Entity.RequestDuration,
                                ResponseStatusCodes_000 = (ulong)m.Entity.ResponseStatusCodes_000,
                                ResponseStatusCodes_2xx = (ulong)m.Entity.ResponseStatusCodes_2xx,
                                ResponseStatusCodes_4xx = (ulong)m.Entity.ResponseStatusCodes_4xx,
                                ResponseStatusCodes_5xx = (ulong)m.Entity.ResponseStatusCodes_5xx,
                                DBQueryDuration = m.Entity.DBQueryDuration,

                                NetworkTx = (ulong)m.Entity.NetworkTx,
                                NetworkRx = (ulong)m.Entity.NetworkRx,
                                ConnectedClients = (ulong)m.Entity.ConnectedClients,
                                ConnectedPushHubClients = (ulong)m.Entity.ConnectedPushHubClients,
                            })
                            .ToList();
                    }
                }

                // Service metrics need a requested space, because services are listed per space in
                // qsInfo.
                if (hasQSpace && req.Flags.HasFlag(GetEntities.Request.eFlags.GetServiceMetrics))
                {
                    // Date-range requests fetch one stored-sample series per service. Otherwise
                    // only each service's first in-memory log entry is sent.
                    if (hasDates)
                    {
                        // Stored samples of each service, mapped as the entity's date-range
                        // metrics above.
                        GetEntities.EntityDescriptor tag = eid;

                        // A fresh dictionary is built for each entity. Every service key gets an
                        // entry, even when it has no samples.
                        tag.Services = new Dictionary<string?, List<GetEntities.ServiceMetricsData>?>();
                        // The keys are copied to a list first, so the loop, which awaits between
                        // iterations, does not enumerate the live collection.
                        foreach (var serviceName in qsInfo.Services.Keys.ToList())
                        {
                            // Unlike the entity-wide call above, this call passes the space id and
                            // the service name, so the samples are scoped to one service in one
                            // space.
                            var serviceSamples = await Registry.MetricsManager.GetEntitySamples(qSpaceId, e.Id, serviceName, null, null, req.StartDate.Value, req.EndDate.Value, req.MetricsLogCount, cancellationToken);
                            // The same count clamp and P0/P100 choices apply as for entity
                            // metrics. A null result stores a null list under that service name.
                            tag.Services[serviceName] = serviceSamples?
                                .TakeLast(req.MetricsLogCount.Clamp(0, 1000))
                                .Select(m => new GetEntities.ServiceMetricsData()
                                {
                                    IsValid = m.IsValid,
                                    Timestamp = m.Timestamp,
                                    Health = m.Health.P0,
                                    CPU_Usage = m.CPU_Usage.P100,
                                    Memory_Usage = m.Memory_Usage.P100,
                                    MemoryUsed_MB = m.Memory_Used_MB.P100,
                                    Disk_Free = m.Disk_Free.P0,
                                    Disk_Usage = m.Disk_Usage.P100,
                                    RequestCount = m.RequestCount,
                                    RequestDuration = m.RequestDuration,
                                    ResponseStatusCodes_000 = m.ResponseStatusCodes_000,
                                    ResponseStatusCodes_2xx = m.ResponseStatusCodes_2xx,
                                    ResponseStatusCodes_4xx = m.ResponseStatusCodes_4xx,
                                    ResponseStatusCodes_5xx = m.ResponseStatusCodes_5xx,
                                    DBQueryDuration = m.DBQueryDuration,
                                    NetworkTx = m.NetworkTx,
                                    NetworkRx = m.NetworkRx,
                                    ConnectedClients = m.ConnectedClients,
                                    ConnectedPushHubClients = m.ConnectedPushHubClients,
                                })
                                .ToList();
                        }
                    }
                    else
                    {
                        // Each service maps to a single-element list, so clients read the same
                        // shape as in the date-range case.
                        eid.Services = qsInfo.Services.ToDictionaryEx(kv => kv.Key, kv =>
                        {
                            // Only the entry FrontOrDefault returns is used, so each service
                            // reports one point rather than a history.
                            var m = kv.Value.MetricsLog.FrontOrDefault();
                            return new List<GetEntities.ServiceMetricsData>()
                            {
                                new GetEntities.ServiceMetricsData()
                                {
                                    // IsValid is set to true here and not copied from the log
                                    // entry, unlike the sample-based branches.
                                    IsValid = true,
                                    Timestamp = m.Timestamp,
                                    Health = m.Health,
                                    CPU_Usage = m.CPU_Usage,
                                    Memory_Usage = m.Memory_Usage,
                                    MemoryUsed_MB = m.Memory_Used_MB,
                                    Disk_Usage = m.Disk_Usage,
                                    Disk_Free = m.Disk_Free,

                                    NetworkRx = m.NetworkRx,
                                    NetworkTx = m.NetworkTx,
                                    RequestCount = m.RequestCount,
                                    RequestDuration = m.RequestDuration,
                                    DBQueryDuration = m.DBQueryDuration,
                                    ConnectedClients = m.ConnectedClients,
                                    ConnectedPushHubClients = m.ConnectedPushHubClients,
                                    ResponseStatusCodes_2xx = m.ResponseStatusCodes_2xx,
                                    ResponseStatusCodes_4xx = m.ResponseStatusCodes_4xx,
                                    ResponseStatusCodes_5xx = m.ResponseStatusCodes_5xx,
                                    ResponseStatusCodes_000 = m.ResponseStatusCodes_000,
                                },
                            };
                        });
                    }
                }

                // The descriptor is added only after all requested metrics are attached. Service
                // groups are filled later, on this same object.
                response.Entities.Add(eid);
            }

            // Service groups are resolved after the loop, so the lookups run in parallel over the
            // finished list.
            if (req.Flags.HasFlag(GetEntities.Request.eFlags.GetServiceGroups))
            {
                // 16 is passed as the parallelism argument. Each callback writes only to its own
                // descriptor.
                await Welbelio.ParallelEx.AsyncConsumption(response.Entities, 16, async e =>
                {
#pragma warning disable CS8619 // Nullability of reference types in value doesn't match target type.
                    // The result is cached per entity id for 15 seconds. The query runs on the db
                    // handed to the lambda, not on the handler's context.
                    e.ServiceGroups = await Registry.DB_Master.ExecuteQueryCachedAsync(e.Id, TimespanEx.FromSeconds(15), async (db) =>
                    {
                        // The service groups the entity belongs to (ServiceGroup.Entities), by
                        // name.
                        return await db.ServiceGroups
                            .Where(sg => sg.Entities!.Any(x => x.Id == e.Id))
                            .Select(sg => sg.Name)
                            .Distinct()
                            .ToListAsync();
                    });

                    // An empty list is turned into null, so entities without groups carry no list.
                    // A null result stays null.
                    if (e.ServiceGroups?.Count == 0)
                        e.ServiceGroups = null;
#pragma warning restore CS8619 // Nullability of reference types in value doesn't match target type.
                });
            }

            // Reached only when nothing threw. IsSuccess stays true even when every entity was
            // filtered out.
            return response;
        }
        catch (Exception ex)
        {
            // Reported through the debug assert, then returned as a failed response. The message
            // is the inner exception's message when there is one, otherwise the exception's own.
            DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_GetEntities");
            return new GetEntities.Response()
            {
                IsSuccess = false,
                Message = ex.InnerException?.Message ?? ex.Message
            };
        }
    }
    #endregion message handlers : Entities/GetEntities
}

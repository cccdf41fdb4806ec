/*
 * Records one ping from a monitored entity into the entity manager's in-memory metric histories
 * and forwards the same figures to the registry's metrics manager. UpdateEntity resolves or
 * creates the entity record and appends an entity-level sample. It then walks the ping's quantum
 * spaces, their services, modules and actions, creating a record at each level on demand and
 * appending a sample to it. Entity, space, service and action samples are also published through
 * Registry.MetricsManager. Spaces registered in Registry.QuantumSpaces can receive further copies
 * in their shared per-space, per-service and per-action logs. One monotonic timestamp and one UTC
 * time are read per ping and used for every time value the ping writes.
 */
using static Welbelio.Extensions;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Lighthouse
{
    // --- Definition ---
    internal sealed partial class EntityManager
    {
        /// <summary>
        /// Evaluates to "Lighthouse.EntityManager", since nameof yields the simple names; both
        /// parts are compile-time constants, so the interpolated string can itself be a const.
        /// </summary>
        private const string IncidentCategory = $"{nameof(Lighthouse)}.{nameof(EntityManager)}";

        /// <summary>
        /// A negative initial value: a counter starting here would need 17 increments to reach
        /// MaxConsecutiveMissedSamples (7).
        /// </summary>
        private const int DefaultConsecutiveMissedSamplesInit = -10;
        private const int MaxConsecutiveMissedSamples = 7;

        /// <summary>
        /// Reciprocals precomputed so a caller can multiply instead of divide: 1/7 is about
        /// 0.142857 and 1/255 about 0.003922. Both operands are constants, so the division happens
        /// at compile time.
        /// </summary>
        private const float invMaxConsecutiveMissedSamples = 1f / MaxConsecutiveMissedSamples;
        private const float invByteMax = 1f / byte.MaxValue;

        /// <summary>
        /// Worker references held by the manager; UpdateEntity does not touch either of them.
        /// </summary>
        private PeriodicWorker ephemeralEntityTimeoutMonitor;
        private PeriodicWorker metricSnaphostPeriodicWorker;

        /// <summary>
        /// Ingests one ping. All three arguments must be non-null and the entity record must
        /// resolve, otherwise the method returns before anything below runs. Entity data is
        /// recorded before any quantum space is examined, so unknown or empty spaces later in the
        /// request never stop the entity-level update.
        /// </summary>
        public void UpdateEntity(string entityId, string type, FiberMessages.Ping.Request req)
        {
            if (entityId == null || type == null || req == null) return;

            // A null result here ends the call before any sample is written.
            var ei = getOrCreateEntityInfo(entityId, type);
            if (ei == null) return;

            // sdkType comes from the stored record's TypeStr rather than from the type argument.
            // It is stamped on every published and shared-log sample below.
            var sdkType = EntityNames.ToSdk(ei.TypeStr);
            // Both clocks are read once, before any nesting. Every sample and ping time written
            // for this request therefore shares the same instant, however many spaces, services
            // and actions the ping holds.
            var timestamp = TimespanEx.GetTimeStamp();
            var now = DateTime.UtcNow;

            // Memory ratios are used/total, passed through Saturate, with 0 when the host reports
            // a total of 0 MB so that no division by zero occurs. Example: Entity_MemoryUsed_MB
            // 2048 with a total of 8192 gives memUsage 0.25, and HostMachine_MemoryUsed_MB 6144
            // gives memUsageTotal 0.75. The float cast keeps the division fractional.
            var memUsage = req.HostMachine_TotalPhysicalMemory_MB == 0 ? 0f : ((float)req.Entity_MemoryUsed_MB / req.HostMachine_TotalPhysicalMemory_MB).Saturate();
            var memUsageTotal = req.HostMachine_TotalPhysicalMemory_MB == 0 ? 0f : ((float)req.HostMachine_MemoryUsed_MB / req.HostMachine_TotalPhysicalMemory_MB).Saturate();
            // Recomputed from the flags on each ping, so the record reflects the latest request
            // only.
            ei.IsEphemeral = req.Flags.HasFlag(FiberMessages.Ping.Request.eFlags.EphemeralEntity);

            // Two forms of the ping time are kept side by side: the TimespanEx timestamp and the
            // UTC DateTime.
            ei.LastPingTimestamp = timestamp;
            ei.LastPingTimestamp2 = now;

            ei.HostMachine_TotalPhysicalMemory_MB = req.HostMachine_TotalPhysicalMemory_MB;

            //Tracking new metrcis

            var machineMetricSamples = ei.AccumulatedPeriodSamples;

            // The entity's own history gets one sample that pairs host-wide figures (System) with
            // the entity's figures (Entity); only the Entity part carries the Timestamp.
            // Normalized values go through unwrapNorm and then Saturate. MB counts, request
            // counters, status-code buckets and network counters are copied unchanged.
            machineMetricSamples.Add(new()
            {
                System = new()
                {
                    CPU_Usage = unwrapNorm(req.HostMachine_CPU_Usage).Saturate(),
                    Memory_Usage = memUsageTotal,
                    Memory_Used_MB = req.HostMachine_MemoryUsed_MB
                },
                Entity = new()
                {
                    Timestamp = now,
                    Health = unwrapNorm(req.Health).Saturate(),
                    CPU_Usage = unwrapNorm(req.Entity_CPU_Usage).Saturate(),
                    Memory_Usage = memUsage,
                    Memory_Used_MB = req.Entity_MemoryUsed_MB,
                    Disk_Free = unwrapNorm(req.Entity_Disk_Free).Saturate(),
                    Disk_Usage = unwrapNorm(req.Entity_Disk_Usage).Saturate(),
                    RequestCount = req.RequestCount,
                    RequestDuration = req.RequestDuration,
                    ResponseStatusCodes_000 = req.ResponseStatusCodes_000,
                    ResponseStatusCodes_2xx = req.ResponseStatusCodes_2xx,
                    ResponseStatusCodes_4xx = req.ResponseStatusCodes_4xx,
                    ResponseStatusCodes_5xx = req.ResponseStatusCodes_5xx,
                    NetworkTx = req.NetworkTx,
                    NetworkRx = req.NetworkRx,
                }
            });

            // The published sample repeats the Entity half without Timestamp or host-wide figures,
            // and adds sdkType and the caller's entityId. The record's Type and Id are passed as
            // the keys.
            var metricsPublisher = Registry.MetricsManager;
            var entityType = ei.Type;
            var eid = ei.Id;

            metricsPublisher.AddEntitySample(entityType, eid, new()
            {
                Health = unwrapNorm(req.Health).Saturate(),
                CPU_Usage = unwrapNorm(req.Entity_CPU_Usage).Saturate(),
                Memory_Usage = memUsage,
                Memory_Used_MB = req.Entity_MemoryUsed_MB,
                Disk_Free = unwrapNorm(req.Entity_Disk_Free).Saturate(),
                Disk_Usage = unwrapNorm(req.Entity_Disk_Usage).Saturate(),
                RequestCount = req.RequestCount,
                RequestDuration = req.RequestDuration,
                ResponseStatusCodes_000 = req.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = req.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = req.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = req.ResponseStatusCodes_5xx,
                NetworkTx = req.NetworkTx,
                NetworkRx = req.NetworkRx,

                EntityType = sdkType,
                EntityId = entityId
            });

            // A null space list skips the whole nested walk, and null entries in it are passed
            // over.
            if(req.QuantumSpaces != null)
            {
                foreach(var qsd in req.QuantumSpaces)
                {
                    if(qsd != null)
                    {
                        var qsi = getOrCreateEntityQuantumSpaceInfo(ei, qsd.Id);
                        if(qsi != null)
                        {
                            // The space must also be registered in Registry.QuantumSpaces. If the
                            // registry or the entry is missing, qss is null and nothing is written
                            // for this space, not even its ping times, although qsi may already
                            // exist from the call above.
                            var qss = Registry.QuantumSpaces?.TryGetOrDefault(qsd.Id);

                            if(qss != null)
                            {
                                // DeploymentId is overwritten with each ping's value.
                                qsi.DeploymentId = qsd.DeploymentId;
                                qsi.LastPingTimestamp = timestamp;
                                qsi.LastPingTimestamp2 = now;

                                // This is the per-entity view of the space. Its sample has the
                                // timestamp and client counts but, unlike the two copies below, no
                                // BlockedRequestCount.
                                var metricSamples2 = qsi.AccumulatedPeriodSamples;

                                metricSamples2.Add(new()
                                {
                                    Timestamp = now,
                                    Health = unwrapNorm(qsd.Health).Saturate(),

                                    RequestCount = qsd.RequestCount,
                                    RequestDuration = qsd.RequestDuration,
                                    ResponseStatusCodes_000 = qsd.ResponseStatusCodes_000,
                                    ResponseStatusCodes_2xx = qsd.ResponseStatusCodes_2xx,
                                    ResponseStatusCodes_4xx = qsd.ResponseStatusCodes_4xx,
                                    ResponseStatusCodes_5xx = qsd.ResponseStatusCodes_5xx,
                                    NetworkTx = qsd.NetworkTx,
                                    NetworkRx = qsd.NetworkRx,
                                    ConnectedClients = qsd.ConnectedClients,
                                    ConnectedPushHubClients = qsd.ConnectedPushHubClients,
                                });

                                var metricsPublisher2 = Registry.MetricsManager;
                                // quantumSpaceId is reused as the key for the service and endpoint
                                // samples published below.
                                var quantumSpaceId = qsd.Id;

                                metricsPublisher2.AddQuantumSpaceSample(quantumSpaceId, entityType, eid, new()
                                {
                                    Health = unwrapNorm(qsd.Health).Saturate(),
                                    RequestCount = qsd.RequestCount,
                                    BlockedRequestCount = qsd.BlockedRequestCount,
                                    RequestDuration = qsd.RequestDuration,
                                    ResponseStatusCodes_000 = qsd.ResponseStatusCodes_000,
                                    ResponseStatusCodes_2xx = qsd.ResponseStatusCodes_2xx,
                                    ResponseStatusCodes_4xx = qsd.ResponseStatusCodes_4xx,
                                    ResponseStatusCodes_5xx = qsd.ResponseStatusCodes_5xx,
                                    NetworkTx = qsd.NetworkTx,
                                    NetworkRx = qsd.NetworkRx,
                                    ConnectedClients = qsd.ConnectedClients,
                                    ConnectedPushHubClients = qsd.ConnectedPushHubClients,

                                    EntityType = sdkType,
                                    EntityId = entityId
                                });

                                // qss is fetched from the registry by space id alone, so pings
                                // from every entity that reports this space add to the same list.
                                // EntityType and EntityId tell those samples apart.
                                var providerMetrricsSamples = qss.AccumulatedPeriodSamples;

                                providerMetrricsSamples.Add(new()
                                {
                                    Health = unwrapNorm(qsd.Health).Saturate(),
                                    RequestCount = qsd.RequestCount,
                                    BlockedRequestCount = qsd.BlockedRequestCount,
                                    RequestDuration = qsd.RequestDuration,
                                    ResponseStatusCodes_000 = qsd.ResponseStatusCodes_000,
                                    ResponseStatusCodes_2xx = qsd.ResponseStatusCodes_2xx,
                                    ResponseStatusCodes_4xx = qsd.ResponseStatusCodes_4xx,
                                    ResponseStatusCodes_5xx = qsd.ResponseStatusCodes_5xx,
                                    NetworkTx = qsd.NetworkTx,
                                    NetworkRx = qsd.NetworkRx,
                                    ConnectedClients = qsd.ConnectedClients,
                                    ConnectedPushHubClients = qsd.ConnectedPushHubClients,

                                    EntityType = sdkType,
                                    EntityId = entityId
                                });

                                // Service records sit under qsi. Each service adds a sample to its
                                // own history, publishes one, and, when the space keeps a
                                // ServiceMetricsLog, adds one to a shared per-service log.
                                if(qsd.Services != null)
                                {
                                    foreach(var svcDescr in qsd.Services)
                                    {
                                        var esi = getOrCreateEntityServiceInfo(qsi, svcDescr.Name);
                                        if(esi != null)
                                        {
                                            esi.LastPingTimestamp = timestamp;
                                            qsi.LastPingTimestamp2 = now;

                                            var metricSamples = esi.AccumulatedPeriodSamples;

                                            // mp keeps a reference to the stored sample so that
                                            // the shared per-service copy below is filled from it
                                            // rather than from svcDescr.
                                            MetricsSample mp;
                                            metricSamples.Add(mp = new()
                                            {
                                                Timestamp = now,
                                                Health = unwrapNorm(svcDescr.Health),

                                                RequestCount = svcDescr.RequestCount,
                                                RequestDuration = svcDescr.RequestDuration,
                                                ResponseStatusCodes_000 = svcDescr.ResponseStatusCodes_000,
                                                ResponseStatusCodes_2xx = svcDescr.ResponseStatusCodes_2xx,
                                                ResponseStatusCodes_4xx = svcDescr.ResponseStatusCodes_4xx,
                                                ResponseStatusCodes_5xx = svcDescr.ResponseStatusCodes_5xx,
                                                NetworkTx = svcDescr.NetworkTx,
                                                NetworkRx = svcDescr.NetworkRx
                                            });

                                            var metricsPublisher3 = Registry.MetricsManager;

                                            metricsPublisher3.AddServiceSample(quantumSpaceId, entityType, eid, svcDescr.Name, new()
                                            {
                                                Health = unwrapNorm(svcDescr.Health).Saturate(),
                                                RequestCount = svcDescr.RequestCount,
                                                RequestDuration = svcDescr.RequestDuration,
                                                ResponseStatusCodes_000 = svcDescr.ResponseStatusCodes_000,
                                                ResponseStatusCodes_2xx = svcDescr.ResponseStatusCodes_2xx,
                                                ResponseStatusCodes_4xx = svcDescr.ResponseStatusCodes_4xx,
                                                ResponseStatusCodes_5xx = svcDescr.ResponseStatusCodes_5xx,
                                                NetworkTx = svcDescr.NetworkTx,
                                                NetworkRx = svcDescr.NetworkRx,

                                                EntityType = sdkType,
                                                EntityId = entityId
                                            });

                                            // Stays null when the space has no ServiceMetricsLog.
                                            // That also disables the per-module and per-action
                                            // shared logs further down.
                                            QuantumSpaceInfo.ServiceMetricsInfo? svcProvider = null;

                                            // Per-service accumulated samples
                                            if(qss?.ServiceMetricsLog != null)
                                            {
                                                // The lookup runs without a lock first. Only on a
                                                // miss is the dictionary locked and checked again
                                                // with TryGetValue, so callers that miss together
                                                // store one provider per service name. Example: two
                                                // pings for a new service both miss; the first
                                                // inserts inside the lock, and the second finds that
                                                // entry and reuses it. Other writers must lock the
                                                // same dictionary object for this to hold.
                                                svcProvider = qss.ServiceMetricsLog.TryGetOrDefault(svcDescr.Name);
                                                if(svcProvider == null)
                                                {
                                                    lock(qss.ServiceMetricsLog)
                                                    {
                                                        if(!qss.ServiceMetricsLog.TryGetValue(svcDescr.Name, out svcProvider))
                                                            qss.ServiceMetricsLog[svcDescr.Name] = svcProvider = new();
                                                    }
                                                }

                                                // svcProvider is non-null here, either found or
                                                // created in the lock above. The copy takes
                                                // Disk_Free and Disk_Usage from the entity-level
                                                // request and every other metric from mp.
                                                var psp = svcProvider.AccumulatedPeriodSamples;

                                                psp.Add(new()
                                                {
                                                    Health = mp.Health,
                                                    CPU_Usage = mp.CPU_Usage,
                                                    Memory_Usage = mp.Memory_Usage,
                                                    Memory_Used_MB = mp.Memory_Used_MB,
                                                    Disk_Free = unwrapNorm(req.Entity_Disk_Free).Saturate(),
                                                    Disk_Usage = unwrapNorm(req.Entity_Disk_Usage).Saturate(),
                                                    RequestCount = mp.RequestCount,
                                                    RequestDuration = mp.RequestDuration,
                                                    ResponseStatusCodes_000 = mp.ResponseStatusCodes_000,
                                                    ResponseStatusCodes_2xx = mp.ResponseStatusCodes_2xx,
                                                    ResponseStatusCodes_4xx = mp.ResponseStatusCodes_4xx,
                                                    ResponseStatusCodes_5xx = mp.ResponseStatusCodes_5xx,
                                                    NetworkTx = mp.NetworkTx,
                                                    NetworkRx = mp.NetworkRx,

                                                    EntityType = sdkType,
                                                    EntityId = entityId
                                                });
                                            }

                                            if(svcDescr.Modules != null)
                                            {
                                                foreach(var mdDescr in svcDescr.Modules)
                                                {
                                                    // Module records are created under the service
                                                    // record. A module gets no sample of its own; only
                                                    // its actions do.
                                                    var msi = getOrCreateEntityServiceModuleInfo(esi, mdDescr.Name);
                                                    if(msi != null)
                                                    {
                                                        //Per-module accumulated samples
                                                        QuantumSpaceInfo.ServiceModuleMetricsInfo? moduleProvider = null;
                                                        // This uses the same double-checked creation as for
                                                        // services, but the lock is taken on svcProvider
                                                        // itself rather than on its Modules dictionary. When
                                                        // svcProvider is null, moduleProvider stays null and
                                                        // no per-action shared samples are written.
                                                        if(qss != null)
                                                        {
                                                            moduleProvider = svcProvider?.Modules?.TryGetOrDefault(mdDescr.Name);
                                                            if(moduleProvider == null && svcProvider != null)
                                                            {
                                                                lock(svcProvider)
                                                                {
                                                                    if(!svcProvider.Modules.TryGetValue(mdDescr.Name, out moduleProvider))
                                                                        svcProvider.Modules[mdDescr.Name] = moduleProvider = new();
                                                                }
                                                            }
                                                        }

                                                        if(mdDescr.Actions != null)
                                                        {
                                                            foreach(var actDescr in mdDescr.Actions)
                                                            {
                                                                // Endpoint records sit under the module record,
                                                                // keyed by action name.
                                                                var esd = getOrCreateEntityServiceModuleEndpointInfo(msi, actDescr.Name);
                                                                if(esd != null)
                                                                {
                                                                    var metricSamples3 = esd.AccumulatedPeriodSamples;

                                                                    // Endpoint samples carry only the request count,
                                                                    // duration and status-code buckets, with no health
                                                                    // or network figures.
                                                                    var ep = new EndpointMetricsSample()
                                                                    {
                                                                        Timestamp = now,
                                                                        RequestCount = actDescr.RequestCount,
                                                                        RequestDuration = actDescr.RequestDuration,
                                                                        ResponseStatusCodes_000 = actDescr.ResponseStatusCodes_000,
                                                                        ResponseStatusCodes_2xx = actDescr.ResponseStatusCodes_2xx,
                                                                        ResponseStatusCodes_4xx = actDescr.ResponseStatusCodes_4xx,
                                                                        ResponseStatusCodes_5xx = actDescr.ResponseStatusCodes_5xx,
                                                                    };
                                                                    metricSamples3.Add(ep);

                                                                    var metricsPublisher4 = Registry.MetricsManager;

                                                                    // Published with the full path: space, entity type
                                                                    // and id, service, module and action name.
                                                                    metricsPublisher4.AddEndpointSample(quantumSpaceId, entityType, eid, svcDescr.Name, mdDescr.Name, actDescr.Name, new()
                                                                    {
                                                                        RequestCount = actDescr.RequestCount,
                                                                        RequestDuration = actDescr.RequestDuration,
                                                                        ResponseStatusCodes_000 = actDescr.ResponseStatusCodes_000,
                                                                        ResponseStatusCodes_2xx = actDescr.ResponseStatusCodes_2xx,
                                                                        ResponseStatusCodes_4xx = actDescr.ResponseStatusCodes_4xx,
                                                                        ResponseStatusCodes_5xx = actDescr.ResponseStatusCodes_5xx,

                                                                        EntityType = sdkType,
                                                                        EntityId = entityId
                                                                    });

                                                                    // The per-action shared log is created on demand
                                                                    // under a lock on moduleProvider, with the same
                                                                    // re-check as above. Its sample copies ep but has no
                                                                    // Timestamp and no EntityId.
                                                                    if(moduleProvider != null)
                                                                    {
                                                                        // Per-action accumulated samples
                                                                        var action = moduleProvider.Endpoints.TryGetOrDefault(actDescr.Name);
                                                                        if(action == null)
                                                                        {
                                                                            lock(moduleProvider)
                                                                            {
                                                                                if(!moduleProvider.Endpoints.TryGetValue(actDescr.Name, out action))
                                                                                    moduleProvider.Endpoints[actDescr.Name] = action = new();
                                                                            }
                                                                        }

                                                                        action.AccumulatedPeriodSamples.Add(new()
                                                                        {
                                                                            RequestCount = ep.RequestCount,
                                                                            RequestDuration = ep.RequestDuration,
                                                                            ResponseStatusCodes_000 = ep.ResponseStatusCodes_000,
                                                                            ResponseStatusCodes_2xx = ep.ResponseStatusCodes_2xx,
                                                                            ResponseStatusCodes_4xx = ep.ResponseStatusCodes_4xx,
                                                                            ResponseStatusCodes_5xx = ep.ResponseStatusCodes_5xx,

                                                                            EntityType = sdkType
                                                                        });
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

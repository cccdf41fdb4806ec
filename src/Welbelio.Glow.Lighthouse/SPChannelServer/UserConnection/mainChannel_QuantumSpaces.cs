/*
 * Serves quantum-space views by joining database rows for quantum spaces, their bound host
 * entities and their monitoring entity with live state from EntityManager.Instance. That live
 * state includes entity status from GetEntitiesAsync, per-entity HUD records from GetHUDInfo, and
 * the metrics logs in Entities. The list handler summarizes every space, while HUDInfo and Details
 * each describe the one space named by the request's QSpaceId. Any failed lookup is answered with
 * that handler's Fail response and InternalError.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.VFSharp;


namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    partial class mainChannel
    {
        /// <summary>
        /// Summarizes every quantum space with counts drawn from the live entity status. It counts
        /// stalled entities and sums the errors and warnings of entities whose QuantumSpaceId
        /// matches the space.
        /// </summary>
        private async Task HandleRequest_QuantumSpaces_List(string actionUri, ValueMap valueMap)
        {
            Dictionary<string, QuantumSpaceInfo.ServiceMetricsInfo> entities;
            // Live status is read before the database query. A failure here ends the request
            // before the database is touched.
            var res_db_metrics = await EntityManager.Instance.GetEntitiesAsync();
            if (res_db_metrics.TryGetValue(out entities) == false)
            {
                await SendResponse(new Response_QuantumSpaces_List_Fail() { Exception = res_db_metrics.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            var res_db_master = await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                var quantumSpaces = await db.QuantumSpaces
                                            .Include(e => e.QuantumSpaceEntities)
                                            .Include(e => e.MonitoringEntity).ThenInclude(e => e.HostMachine)
                                            .ToListAsync();

                return quantumSpaces;
            });
            if (res_db_master.TryGetValue(out var quantumSpaces) == false)
            {
                await SendResponse(new Response_QuantumSpaces_List_Fail() { Exception = res_db_master.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            var response = new Response_QuantumSpaces_List_OK()
            {
                qSpaceDescriptors = [.. quantumSpaces.Select(q =>
                    {
                        // Example: E1 in space 3 is stalled with 2 errors, and E2 in space 3 has 1
                        // warning; space 3 then reports 1 hung container, 2 errors and 1 warning.
                        // The whole entity map is scanned once per space, so the cost is spaces
                        // times entities.
                        int numHungContainers = 0;
                        int numContainerErrors = 0;
                        int numContainerWarnings = 0;
                        foreach (var e in entities)
                        {
                            if (e.Value.IsStalled && q.Id == e.Value.QuantumSpaceId)
                                numHungContainers++;
                            if (e.Value.LastError?.Count > 0 && q.Id == e.Value.QuantumSpaceId)
                                numContainerErrors += e.Value.LastError.Count;
                            if (e.Value.LastWarning?.Count > 0 && q.Id == e.Value.QuantumSpaceId)
                                numContainerWarnings += e.Value.LastWarning.Count;
                        }
                        return new QSpaceDescriptor(q)
                        {
                            NumHungContainers = numHungContainers,
                            NumContainerErrors = numContainerErrors,
                            NumContainerWarnings = numContainerWarnings,
                        };
                    })]
            };

            await SendResponse(response);
        }

        /// <summary>
        /// Builds the HUD view of one quantum space. It holds a summary, the monitoring entity's
        /// HUD record, and one HUD record per bound host entity.
        /// </summary>
        private async Task HandleRequest_QuantumSpaces_HUDInfo(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<Request>();
            var invalidReq = result.Exception;
            if (result.ReferencedValue is null || invalidReq is not null)
            {
                await Send.ServerRequestAsync(_connId, new Response_QuantumSpaces_HUDInfo_Fail() { Exception = "Invalid request format.", ReasonCode = ResponseCode.InternalError, Description = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;

            Dictionary<string, QuantumSpaceInfo.ServiceMetricsInfo> entities;
            var res_db_metrics = await EntityManager.Instance.GetEntitiesAsync();
            if (res_db_metrics.TryGetValue(out entities) == false)
            {
                await SendResponse(new Response_QuantumSpaces_HUDInfo_Fail() { Exception = res_db_metrics.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            var result_db_master = await Registry.DB_Master.ExecuteQueryAsync(db =>
            {
                // FirstOrDefault yields null for an unknown id. That case is answered by the
                // MonitoringEntity check below, which also rejects a space that has no monitoring
                // entity.
                var qs = db.QuantumSpaces.Where(e => e.Id == req.QSpaceId)
                                        .Include(e => e.MonitoringEntity)
                                        .Include(e => e.QuantumSpaceEntities)
                                            .ThenInclude(e => e.HostEntity)
                                            .ThenInclude(e => e.HostMachine)
                                        .FirstOrDefault();

                return qs;
            });

            if (result_db_master.TryGetValue(out var qSpace) == false)
            {
                await SendResponse(new Response_QuantumSpaces_HUDInfo_Fail() { Exception = result_db_master.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            // dhudInfo maps entity ids to HUD records for the requested space and is looked up by
            // entity id below.
            var dhudInfo = EntityManager.Instance.GetHUDInfo(req.QSpaceId);

            if (qSpace?.MonitoringEntity is not { } me)
            {
                await SendResponse(new Response_QuantumSpaces_HUDInfo_Fail() { Exception = "Database entity information is null.", ReasonCode = ResponseCode.InternalError });
                return;
            }

            // The monitoring entity falls back to a new default HUDRecord when it has no entry.
            var hudInfo = dhudInfo.GetValueOrDefault(me.Id, new());
            UInt32 maxMem = 0;
            UInt32 maxMem_Used = 0;
            UInt32 numInvalidEntries = 0;
            UInt32 numEntries = 0;
            UInt32 numIncomplete = 0;
            DateTime? lastUpdated = null;

            FrameHUDSampleInfo monitoringEntity = new()
            {
                Id = me.Id,
                Host = me.HostMachine?.Hostname,
                Stalled = hudInfo.IsStalled,
                IsOld = hudInfo.IsOld,
                LogInfoCount = hudInfo.Counters_Log_Info,
                LogWarningCount = hudInfo.Counters_Log_Warning,
                LogErrorCount = hudInfo.Counters_Log_Error,
                TotalMemory = hudInfo.MemoryStats_Total,
                MemoryUsed = hudInfo.MemoryStats_Used,
                MemoryAvailable = hudInfo.MemoryStats_Available,     
            };

            // The summary counters look only at live entities that are bound to this space, and
            // they exclude the monitoring entity. Bound hosts with no live status are never
            // visited here.
            foreach (var kv in entities)
            {
                var k = kv.Key;
                var val = kv.Value;

                if (k == me.Id || !qSpace.QuantumSpaceEntities.Any(qse => qse.HostEntity?.Id == k))
                    continue;

                // maxMem and maxMem_Used are the maxima, over those entities, of the front
                // sample's Memory_Used_MB.P100 and Memory_MB_Used. Both stay 0 when no entity has
                // a front sample.
                if (val.MetricsLog.FrontOrDefault() is { } front)
                {
                    maxMem = Math.Max(maxMem, front.Memory_Used_MB.P100);
                    maxMem_Used = Math.Max(maxMem_Used, front.Memory_MB_Used);
                }

                // An entity whose HUD entry has IsValid false is counted in NumQSpaceErrors and
                // skipped. Example: three bound live entities, one invalid and one stalled, give
                // NumQSpaceErrors 1 and Hung 1.
                var t = dhudInfo.GetValueOrDefault(k);
                if (t.IsValid == false)
                {
                    numInvalidEntries++;
                    continue;
                }

                // lastUpdated takes the monitoring entity's LastSeenAt once any valid bound entity
                // is found. With none it stays null, and LastModified is then sent as
                // DateTime.MinValue.
                lastUpdated = me.LastSeenAt;

                numEntries++;
                if (t.IsStalled)
                    numIncomplete++;
            }

            // The container list covers every binding, including hosts with no live status.
            // NumContainers is therefore the number of bindings, not the number of valid entities.
            var set = qSpace.QuantumSpaceEntities.Select(qse => new
            {
                Entity = qse.HostEntity,
                HostMachine = qse.HostEntity.HostMachine,
                HudInfo = (HUDRecord?)dhudInfo.GetValueOrDefault(qse.HostEntity.Id)
            }).ToList();

            List<FrameHUDSampleInfo> containers = [..set.Select(e => new FrameHUDSampleInfo()
            {
                Id = e.Entity.Id,
                Host = e.HostMachine?.Hostname,
                Stalled = e.HudInfo?.IsStalled ?? false,
                IsOld = e.HudInfo?.IsOld ?? false,
                LogInfoCount = e.HudInfo?.Counters_Log_Info ?? 0,
                LogWarningCount = e.HudInfo?.Counters_Log_Warning ?? 0,
                LogErrorCount = e.HudInfo?.Counters_Log_Error ?? 0,
                TotalMemory = e.HudInfo?.MemoryStats_Total ?? 0,
                MemoryUsed = e.HudInfo?.MemoryStats_Used ?? 0,
                MemoryAvailable = e.HudInfo?.MemoryStats_Available ?? 0,
            })];

            var response = new Response_QuantumSpaces_HUDInfo_OK()
            {
                QSpace = new()
                {
                    Id = qSpace.Id,
                    Name = qSpace.Name,
                    Comment = qSpace.Comment,
                    MaxMemory = maxMem,
                    MaxMemoryUsed = maxMem_Used,
                    NumContainers = (uint)set.Count,
                    NumQSpaceErrors = (uint)numInvalidEntries,
                    LastModified = lastUpdated ?? DateTime.MinValue,
                    Hung = numIncomplete
                },

                MonitoringEntity = monitoringEntity,

                Containers = containers,
            };

            await SendResponse(response);
        }

        /// <summary>
        /// Builds the detailed view of one quantum space. It includes a summary, the monitoring
        /// entity's HUD record, latest sample and history, and for each bound host its HUD record,
        /// latest metrics and HUD records.
        /// </summary>
        private async Task HandleRequest_QuantumSpaces_Details(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<Request>();
            var invalidReq = result.Exception;
            if (result.ReferencedValue is null || invalidReq is not null)
            {
                await Send.ServerRequestAsync(_connId, new Response_QuantumSpaces_Details_Fail() { Exception = "Invalid request format.", ReasonCode = ResponseCode.InternalError, Description = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;

            // HUD data is fetched before the query and placed into every projected row, so each
            // row carries the same dictionary.
            var dhudInfo = EntityManager.Instance.GetHUDInfo(req.QSpaceId);

            var result_db_master = await Registry.DB_Master.ExecuteQueryAsync(db =>
            {
                // The filter is on Id, so at most one row returns. The response takes
                // FirstOrDefault of the projected list, so an unknown id yields a null QSpaceInfo.
                var quantumSpaces = db.QuantumSpaces
                                        .Where(e => req.QSpaceId == e.Id)
                                        .Include(e => e.QuantumSpaceEntities)
                                            .ThenInclude(e => e.HostEntity)
                                            .ThenInclude(e => e.HostMachine)
                                            .ThenInclude(e => e.ServiceGroupEntities)
                                            .ThenInclude(e => e.ServiceGroup)
                                        .Include(e => e.MonitoringEntity)
                                            .ThenInclude(e => e.HostMachine)
                                            .ThenInclude(e => e.ServiceGroupEntities)
                                            .ThenInclude(e => e.ServiceGroup)
                                        .Select(qSpace => new
                                        {
                                            qSpace,
                                            HudInfo = dhudInfo,
                                            Entities = qSpace.QuantumSpaceEntities.Select(e => e.HostEntity),
                                        })
                                        .ToList();

                return quantumSpaces;
            });
            if (result_db_master.TryGetValue(out var quantumSpaces) == false)
            {
                await SendResponse(new Response_QuantumSpaces_Details_Fail() { Exception = result_db_master.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            // Maps each live entity id to three values: its latest full sample, up to
            // LogsBufferLength history samples from FilterFront, and the HUD record found for it
            // in each loaded space's HUD dictionary.
            Dictionary<string,
                    (
                        ServiceMetricsData LastOverallSample,
                        List<ServiceMetricsData> EntityFilteredMemoryLogs,
                        HUDRecord[] HUD_SampleLogsCounters
                    )
                > entities;

            // The live map is copied under a lock on the Entities object, and all later work reads
            // this snapshot.
            lock (EntityManager.Instance.Entities)
                entities = EntityManager.Instance.Entities.ToDictionary(
                    kv => kv.Key,
                    kv =>
                    {
                        // When there is no front sample, an empty ServiceMetricsData is used, with
                        // every field at its default.
                        ServiceMetricsData sms = kv.Value.MetricsLog.FrontOrDefault() is { } cms ? new()
                        {
                            IsValid = cms.IsValid,
                            Timestamp = cms.Timestamp,
                            Health = cms.Health.P0,

                            Entity_CPU_Usage = cms.CPU_Usage.P100,
                            Entity_Memory_Usage = cms.Memory_Usage.P100,
                            Entity_MemoryUsed_MB = cms.Memory_Used_MB.P100,
                            Entity_Disk_Free = cms.Disk_Free.P0,
                            Entity_Disk_Usage = cms.Disk_Usage.P100,

                            HostMachine_CPU_Usage = cms.System.CPU_Usage,
                            HostMachine_Memory_Usage = cms.System.Memory_Usage,
                            HostMachine_MemoryUsed_MB = cms.System.Memory_Used_MB,

                            RequestCount = (ulong)cms.RequestCount,
                            RequestDuration = cms.RequestDuration,
                            ResponseStatusCodes_000 = (ulong)cms.ResponseStatusCodes_000,
                            ResponseStatusCodes_2xx = (ulong)cms.ResponseStatusCodes_2xx,
                            ResponseStatusCodes_4xx = (ulong)cms.ResponseStatusCodes_4xx,
                            ResponseStatusCodes_5xx = (ulong)cms.ResponseStatusCodes_5xx,
                            DBQueryDuration = cms.DBQueryDuration,
                            NetworkTx = (ulong)cms.NetworkTx,
                            NetworkRx = (ulong)cms.NetworkRx,
                            ConnectedClients = (ulong)cms.ConnectedClients,
                            ConnectedPushHubClients = (ulong)cms.ConnectedPushHubClients
                        } : new();

                        // A null result from FilterFront becomes an empty list, so
                        // EntityFilteredMemoryLogs is never null for a live entity.
                        var entityFilteredLogs = kv.Value.MetricsLog.FilterFront(0, req.LogsBufferLength)
                        ?.Select(m => new ServiceMetricsData()
                        {
                            IsValid = m.IsValid,
                            Timestamp = m.Timestamp,
                            Health = m.Health.P0,

                            Entity_CPU_Usage = m.CPU_Usage.P100,
                            Entity_Memory_Usage = m.Memory_Usage.P100,
                            Entity_MemoryUsed_MB = m.Memory_Used_MB.P100,
                            Entity_Disk_Free = m.Disk_Free.P0,
                            Entity_Disk_Usage = m.Disk_Usage.P100,

                            HostMachine_CPU_Usage = m.System.CPU_Usage,
                            HostMachine_Memory_Usage = m.System.Memory_Usage,
                            HostMachine_MemoryUsed_MB = m.System.Memory_Used_MB,

                            RequestCount = (ulong)m.RequestCount,
                            RequestDuration = m.RequestDuration,
                            ResponseStatusCodes_000 = (ulong)m.ResponseStatusCodes_000,
                            ResponseStatusCodes_2xx = (ulong)m.ResponseStatusCodes_2xx,
                            ResponseStatusCodes_4xx = (ulong)m.ResponseStatusCodes_4xx,
                            ResponseStatusCodes_5xx = (ulong)m.ResponseStatusCodes_5xx,
                            DBQueryDuration = m.DBQueryDuration,
                            NetworkTx = (ulong)m.NetworkTx,
                            NetworkRx = (ulong)m.NetworkRx,
                            ConnectedClients = (ulong)m.ConnectedClients,
                            ConnectedPushHubClients = (ulong)m.ConnectedPushHubClients
                        }).ToList() ?? [];

                        // One HUD record is built per loaded quantum space. With the single
                        // matched space this is a one-element array.
                        var qspaceHudInfo = quantumSpaces
                            .Select(hud => hud.HudInfo.GetValueOrDefault(kv.Key))
                            .ToArray();

                        return (sms, entityFilteredLogs, qspaceHudInfo);
                    });

            EntityManager.Instance.Updated.Invoke();

            var response = new Response_QuantumSpaces_Details_OK()
            {
                QSpaceInfo = quantumSpaces.Select(e =>
                {
                    // The monitoring entity's metrics come from its host machine's
                    // LastSystemMetrics. MonitoringEntity and its HostMachine are dereferenced
                    // without null checks, so both must be present in the database.
                    var mesms = e.qSpace.MonitoringEntity.HostMachine.LastSystemMetrics is { } t ? new()
                    {
                        IsValid = t.IsValid,
                        Timestamp = t.Timestamp,
                        Health = t.Health.P0,

                        Entity_CPU_Usage = t.CPU_Usage.P100,
                        Entity_Memory_Usage = t.Memory_Usage.P100,
                        Entity_MemoryUsed_MB = t.Memory_Used_MB.P100,
                        Entity_Disk_Free = t.Disk_Free.P0,
                        Entity_Disk_Usage = t.Disk_Usage.P100,

                        HostMachine_CPU_Usage = t.CPU_Usage,
                        HostMachine_Memory_Usage = t.Memory_Usage,
                        HostMachine_MemoryUsed_MB = t.Memory_Used_MB
                    } : new ServiceMetricsData();

                    // mehgs is the default tuple when the monitoring entity has no live entry. Its
                    // list fields are then null, which the ?? [] below handles.
                    var mehgs = entities.GetValueOrDefault(e.qSpace.MonitoringEntity.Id);

                    var meami = e.HudInfo.GetValueOrDefault(e.qSpace.MonitoringEntity.Id);
                    UInt32 maxMem = mesms.Entity_MemoryUsed_MB;
                    UInt32 maxMem_Used = meami.MemoryStats_Used;

                    UInt32 num_qspace_entities = 0;
                    UInt32 num_qspace_incomplete_entities = 0;

                    // The loop visits every live entity. Hung counts stalled HUD records of all of
                    // them, maxMem is limited to the monitoring entity and bound hosts, and
                    // maxMem_Used and NumContainers are taken over all of them.
                    foreach (var entit in entities)
                    {
                        var entitHudInfo = entit.Value.HUD_SampleLogsCounters;
                        foreach (var hud in entitHudInfo)
                        {
                            if (hud.IsStalled)
                                num_qspace_incomplete_entities ++;
                        }
                        if (entit.Key == e.qSpace.MonitoringEntity.Id || e.Entities.Any(x => x.Id == entit.Key))
                            maxMem = Math.Max(maxMem, entit.Value.LastOverallSample.Entity_MemoryUsed_MB);
                        // Max requires a non-empty array. Each array holds one record per loaded
                        // space, which is at least one whenever this lambda runs.
                        UInt32 maxMem_used = entitHudInfo.Max(i => i.MemoryStats_Used);
                        maxMem_Used = Math.Max(maxMem_Used, maxMem_used);

                        // An entity counts toward NumContainers when any of its HUD records is
                        // valid.
                        if (entitHudInfo.Any(h => h.IsValid) == false)
                            continue;

                        num_qspace_entities++;
                    }

                    // For hosts with no live entry, LMTInfo is null and MetricsInfo falls back to
                    // an empty ServiceMetricsData.
                    var set = e.Entities.Select(qse => new
                    {
                        Entity = qse,
                        HostMachine = qse.HostMachine,
                        HudInfo = (HUDRecord?)e.HudInfo.GetValueOrDefault(qse.Id),
                        LMTInfo = entities.GetValueOrDefault(qse.Id).HUD_SampleLogsCounters,
                        MetricsInfo = entities.GetValueOrDefault(qse.Id).LastOverallSample ?? new()
                    }).ToList();

                    return new QuantumSpaceDetails()
                    {
                        QSpace = new()
                        {
                            Id = e.qSpace.Id,
                            Name = e.qSpace.Name,
                            Comment = e.qSpace.Comment,
                            MaxMemory = maxMem,
                            MaxMemoryUsed = maxMem_Used,
                            NumContainers = num_qspace_entities,
                            NumQSpaceErrors = 0,
                            LastModified = e.qSpace.MonitoringEntity.HostMachine.LastSeenAt,
                            Hung = num_qspace_incomplete_entities
                        },

                        MonitoringEntity = new()
                        {
                            Id = e.qSpace.MonitoringEntity.Id,
                            Host = e.qSpace.MonitoringEntity.HostMachine?.Hostname,
                            Stalled = meami.IsStalled,
                            IsOld = meami.IsOld,
                            LogInfoCount = meami.Counters_Log_Info,
                            LogWarningCount = meami.Counters_Log_Warning,
                            LogErrorCount = meami.Counters_Log_Error,
                            TotalMemory = meami.MemoryStats_Total,
                            MemoryUsed = meami.MemoryStats_Used,
                            MemoryAvailable = meami.MemoryStats_Available
                        },
                        MonitoringEntity_Metrics = mesms,
                        MonitoringEntity_LogMetrics = [.. mehgs.EntityFilteredMemoryLogs ?? []],
                        MonitoringEntity_HUDMetrics = [.. mehgs.HUD_SampleLogsCounters ?? []],

                        Containers = [..set.Select(e => new FrameHUDSampleInfo()
                        {
                            Id = e.Entity.Id,
                            Host = e.HostMachine?.Hostname,
                            Stalled = e.HudInfo?.IsStalled ?? false,
                            IsOld = e.HudInfo?.IsOld ?? false,
                            LogInfoCount = e.HudInfo?.Counters_Log_Info ?? 0,
                            LogWarningCount = e.HudInfo?.Counters_Log_Warning ?? 0,
                            LogErrorCount = e.HudInfo?.Counters_Log_Error ?? 0,
                            TotalMemory = e.HudInfo?.MemoryStats_Total ?? 0,
                            MemoryUsed = e.HudInfo?.MemoryStats_Used ?? 0,
                            MemoryAvailable = e.HudInfo?.MemoryStats_Available ?? 0
                        })],

                        Containers_Metrics = [..set.Select(e => e.MetricsInfo)],
                        Containers_LogMetrics = [..set.Select(e => e.LMTInfo)],
                        Containers_HUDMetrics = [..set.Select(e => e.HudInfo)],
                    };
                })
                .FirstOrDefault(),
            };

            await SendResponse(response);
        }
    }
}

/*
 * Answers main-channel client requests about monitored entities, entity groups and quantum spaces.
 * A handler that takes a request body decodes it from the ValueMap with AsEncodedObjectAsync and
 * sends a typed failure reply if that fails. It then reads or changes the master database through
 * Registry.DB_Master and unwraps each result with TryGetValue, sending a Fail response with the
 * exception text when a query fails. Live metrics come from the shared in-memory
 * EntityManager.Instance, whose Entities map holds each entity's metrics log. The group,
 * ignore-list and delete handlers invoke EntityManager.Instance.Updated after they change state.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;
using Welbelio.VFSharp;
using GetEntitiesRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Request;
using EntityDetailsRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.Details.Request;
using MetricsDetailsRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Metrics.Details.Request;
using ConfigureEntityGroupRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.ConfigureEntityGroup.Request;
using ConfigureQuantumSpaceRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.ConfigureQuantumSpace.Request;
using DisableMetricsCollectionRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.DisableMetricsCollection.Request;
using EnableMetricsCollectionRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.EnableMetricsCollection.Request;
using DeleteEntityRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.DeleteEntity.Request;
using DeleteEntityGroupRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.DeleteEntityGroup.Request;
using DeleteQuantumSpaceRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.DeleteQuantumSpace.Request;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    partial class mainChannel
    {
        /// <summary>
        /// Builds one reply holding two optional parts: live metrics for every entity EntityManager
        /// tracks (only when IncludeServices is set) and database descriptors for the entity ids
        /// listed in the request (only when EntityIds is non-empty). A part that was not asked for
        /// is sent as null. Both parts use the same decoded request, and the database part may end
        /// early with a Fail reply.
        /// </summary>
        private async Task HandleRequest_Entities_GetEntities(string actionUri, ValueMap valueMap, CancellationToken cancellationToken)
        {
            var result = await valueMap.AsEncodedObjectAsync<GetEntitiesRequest>();
            // The request counts as invalid either when decoding produced no object or when it
            // reported an exception. In the first case invalidReq is null, so Description is sent
            // as null.
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                // The failure reply is sent with CancellationToken.None rather than the handler's
                // token, so a cancelled request still gets its reply.
                await Send.ServerRequestAsync(_connId, new Response_GetEntities_Fail() { Exception = "Invalid request format.", ReasonCode = ResponseCode.InternalError, Description = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            // Maps a ComputedMetricsSample for the Basic field set. Each usage value takes the
            // component named P100, while Health and Disk_Free take P0. The host-machine fields of
            // MetricsData are left unset.
            Func<ComputedMetricsSample, MetricsData> squareMetricsSample_selector = m =>
            {
                return new MetricsData()
                {
                    IsValid = m.IsValid,
                    Timestamp = m.Timestamp,
                    Health =  m.Health.P0,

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
                    ConnectedPushHubClients = m.ConnectedPushHubClients
                };
            };
            // Maps a composite sample for any non-Basic field set. Entity values are copied whole,
            // and host-machine CPU and memory come from the System part. The counters are cast to
            // ulong, so they are expected to be non-negative.
            Func<EntityManager.CompositeMetricsSample, MetricsData> fullMetricsSample_selector = m =>
            {
                return new MetricsData()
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
                    ConnectedPushHubClients = (ulong)m.Entity.ConnectedPushHubClients
                };
            };

            // Picks, once per request, the function that turns one tracked entity into its list of
            // metric samples. The choice depends on HistoryBufferLength and Fields, so
            // ToDictionary below calls the same function for every entity.
            Func<KeyValuePair<string, EntityManager.EntityServiceRuntimeInfo>, List<ServiceMetricsData>> selector = null;
            // A history length above 1 takes up to that many samples from the front of the
            // entity's MetricsLog with FilterFront(0, n). For example, 10 asks for the first ten
            // entries. A length of 0 or 1 falls to the else branch and yields a one-element list.
            if (req.HistoryBufferLength > 1)
            {
                if (req.Fields is MetricsFields.Basic)
                    selector = (esri) => esri.Value.MetricsLog.FilterFront(0, req.HistoryBufferLength).Select(squareMetricsSample_selector).ToList<ServiceMetricsData>();
                else
                    selector = (esri) => esri.Value.MetricsLog.FilterFront(0, req.HistoryBufferLength).Select(fullMetricsSample_selector).ToList<ServiceMetricsData>();
            }
            else
            {
                // Both functions read the same front entry of the log, each typed as the sample
                // shape its mapper expects. On an empty log the mapper receives FrontOrDefault's
                // default value.
                Func<KeyValuePair<string, EntityManager.EntityServiceRuntimeInfo>, ComputedMetricsSample> squareLastMetricsFn = (esri) => esri.Value.MetricsLog.FrontOrDefault();
                Func<KeyValuePair<string, EntityManager.EntityServiceRuntimeInfo>, EntityManager.CompositeMetricsSample> fullLastMetricsFn = (esri) => esri.Value.MetricsLog.FrontOrDefault();

                // Only MetricsFields.Basic selects the reduced mapping. Every other Fields value
                // gets the full mapping with host-machine data.
                if (req.Fields is MetricsFields.Basic)
                    selector = esri => [squareMetricsSample_selector(squareLastMetricsFn(esri))];
                else
                    selector = esri => [fullMetricsSample_selector(fullLastMetricsFn(esri))];
            }

            Dictionary<string, List<ServiceMetricsData>> metrics = null;
            // The map covers every entity EntityManager tracks, keyed by its entity key. It is not
            // narrowed to req.EntityIds.
            if (req.IncludeServices)
                metrics = EntityManager.Instance.Entities.ToDictionary(kv => kv.Key, selector);

            //  Dynamically load entity info
            List<EntityDescriptor> entities = null;
            // Ids are looked up 100 at a time, so each database query filters on at most 100 ids.
            // Setting entities to an empty list first means EntitiesInfo is a list, possibly
            // empty, whenever ids were asked for, even if none of them exist.
            if (req.EntityIds is not null && req.EntityIds.Length > 0)
            {
                int entityChunkSize = 100;
                entities = [];
                for (int i = 0; i < req.EntityIds.Length;)
                {
                    IEnumerable<string> chunk = null;
                    // Slicing example with 250 ids: the slices are [0..100) and [100..200). Then
                    // 200 + 100 exceeds 250, so the rest [200..] of 50 ids is taken and i jumps to
                    // 250, which ends the loop. With exactly 200 ids the second slice reaches the
                    // end through the else branch.
                    if (i + entityChunkSize > req.EntityIds.Length)
                    {
                        chunk = req.EntityIds[i..];
                        i = req.EntityIds.Length;
                    }
                    else
                    {
                        chunk = req.EntityIds[i..(i + entityChunkSize)];
                        i += entityChunkSize;
                    }

                    // Loads each entity together with its group links, their groups and its host
                    // machine, so the EntityDescriptor constructor can read them. EF Core turns
                    // chunk.Contains into a membership test in SQL. Ids with no database row
                    // simply produce no descriptor.
                    var t = await Registry.DB_Master.ExecuteQueryAsync(db =>
                    {
                        return db.Entities
                        .Include(e => e.ServiceGroupEntities)
                            .ThenInclude(ge => ge.ServiceGroup)
                        .Include(e => e.HostMachine)
                        .Where(e => chunk.Contains(e.Id))
                        .Select(e => new EntityDescriptor(e))
                        .ToListAsync(cancellationToken);
                    });

                    // On success the chunk's descriptors are appended and the loop moves to the
                    // next chunk. On failure the event is audited and a Fail reply is sent, so
                    // descriptors gathered from earlier chunks are dropped.
                    if (t.TryGetValue(out var ets))
                    {
                        entities.AddRange(ets);
                        continue;
                    }

                    ReportDatabaseAuditInformation(Audit_UserLogs.Info, $"Request Entities: Unable to retrieve entities. Error:{t.Exception}");
                    await SendResponse(new Response_GetEntities_Fail() { Exception = "Unable to retrieve requested entities from the Lighthouse database. Please see the error message for more information.", ReasonCode = ResponseCode.InternalError, Description = t.Exception.ToString() });
                    return;
                }
            }

            // Fills in ServiceGroups for every descriptor at once. Each task writes only to its
            // own descriptor, so the tasks share no written state. Each lookup goes through
            // ExecuteQueryCachedAsync with the entity id as key and a 15-second span.
            if (entities is not null)
                await Task.WhenAll(entities.Select(async e =>
                {
                    var eid = e.Id;
                    var groupsGetter = await Registry.DB_Master.ExecuteQueryCachedAsync(eid,
                        TimespanEx.FromSeconds(15),
                        async db =>
                        {
                            // Reloads the entity with its group links and projects them to
                            // distinct group names. An entity that no longer exists yields null
                            // rather than a list.
                            var entity = await db.Entities.Include(e => e.ServiceGroupEntities).ThenInclude(ge => ge.ServiceGroup).FirstOrDefaultAsync(t => t.Id == eid);
                            var entityGroups = entity?.ServiceGroupEntities?.Select(e => e.ServiceGroup.Name).Distinct().ToList();

                            return entityGroups;
                        });

                    // An empty group list is turned into null, so the client sees either named
                    // groups or nothing. A null result stays null.
                    e.ServiceGroups = groupsGetter;
                    if (e.ServiceGroups?.Count == 0)
                        e.ServiceGroups = null;
                }));


            var response = new Response_GetEntities_OK()
            {
                Metrics = metrics,
                EntitiesInfo = entities
            };

            await SendResponse(response);
        }

        /// <summary>
        /// Sends every entity group in ascending Id order as three parallel arrays. Index i of
        /// Groups, AssociatedEntities and AssociatedQSpaces describes the same group. For example,
        /// if the second group is named "web", then AssociatedEntities[1] holds its member entity
        /// ids and AssociatedQSpaces[1] its quantum space ids.
        /// </summary>
        private async Task HandleRequest_Entities_GetEntityGroups(string actionUri, ValueMap valueMap)
        {
            var result = (await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                var serviceGroups = await
                    db.EntityGroups
                        .OrderBy(k => k.Id)
                        .Select(g =>
                            new
                            {
                                Group = g,
                                GroupEntities = g.Entities.Select(ge => ge.Id),
                                GroupQSpaces = g.QuantumSpaces.Select(ge => ge.Id)
                            })
                        .ToListAsync();

                return serviceGroups;
            }));

            if (result.TryGetValue(out var entityGroups))
            {
                await SendResponse(new Response_GetEntityGroups_OK()
                {
                    Groups = [.. entityGroups.Select(k => k.Group.Name)],
                    AssociatedEntities = [.. entityGroups.Select(k => k.GroupEntities)],
                    AssociatedQSpaces = [.. entityGroups.Select(k => k.GroupQSpaces)]
                });
                return;
            }

            // Only the exception message reaches the client here; the stack and inner exceptions
            // are not sent.
            await SendResponse(new Response_GetEntityGroups_Fail() { Exception = result.Exception.Message, ReasonCode = ResponseCode.InternalError });
            return;
        }

        /// <summary>
        /// Sends every entity row as two parallel arrays, so Entities[i] is an entity id and
        /// qSpaces[i] is that entity's QuantumSpace_Id. The whole table is loaded, with no filter
        /// or paging.
        /// </summary>
        private async Task HandleRequest_Entities_List(string actionUri, ValueMap valueMap)
        {
            var result = await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                var entities = await db.Entities.ToListAsync();

                return entities;
            });

            if (result.TryGetValue(out var entities) == false)
            {
                await SendResponse(new Response_Entities_List_Fail() { Exception = result.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            var response = new Response_Entities_List_OK()
            {
                Entities = [.. entities.Select(e => e.Id)],
                qSpaces = [.. entities.Select(e => e.QuantumSpace_Id)]
            };

            await SendResponse(response);
        }

        /// <summary>
        /// Lists the entities that currently report metrics in memory, each paired with its quantum
        /// space id from the database. An entity that EntityManager tracks but that has no database
        /// row gets quantum space 0. For example, tracked keys {a, x} with database rows {a→7} give
        /// MetricProviderEntities [a, x] and MetricProviderQSpaces [7, 0].
        /// </summary>
        private async Task HandleRequest_Entities_MetricsList(string actionUri, ValueMap valueMap)
        {
            var res_dbMaster = await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                var entities = await db.Entities.ToDictionaryAsync(e => e.Id, e => e.QuantumSpace_Id);

                return entities;
            });

            if (res_dbMaster.TryGetValue(out var _qspace_mapping) == false)
            {
                await SendResponse(new Response_Entities_MetricsList_Fail() { Exception = res_dbMaster.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            Dictionary<string, EntityManager.EntityServiceRuntimeInfo> entities;
            // The shared Entities dictionary is copied while its own lock is held, and the copy is
            // used afterwards. Other code that changes the dictionary must lock the same object
            // for this snapshot to be consistent.
            lock (EntityManager.Instance.Entities)
                entities = EntityManager.Instance.Entities.ToDictionary(k => k.Key, v => v.Value);

            var response = new Response_Entities_MetricsList_OK()
            {
                MetricProviderEntities = [.. entities.Select(kv => kv.Key)],
                MetricProviderQSpaces = [.. entities.Select(kv => _qspace_mapping.TryGetValue(kv.Key, out var v) ? v : 0)]
            };

            await SendResponse(response);
        }

        /// <summary>
        /// Returns one entity's database details, its quantum space and the latest basic metrics
        /// sample from memory. The entity id comes from the decoded request.
        /// </summary>
        private async Task HandleRequest_Entities_Details(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<EntityDetailsRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response_Entities_Details_Fail() { Exception = "Invalid request format.", ReasonCode = ResponseCode.InternalError, Description = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req_result = await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                // FirstAsync throws when no entity has the requested id. The projection fetches
                // the group names alongside the entity in the same query.
                var entity = await db.Entities.Where(e => e.Id == result.ReferencedValue.EntityId)
                                        .Include(e => e.QuantumSpace)
                                        .Include(e => e.HostMachine)
                                        .Include(e => e.ServiceGroupEntities).ThenInclude(e => e.ServiceGroup)
                                        .Select(t => new
                                        {
                                            entity = t,
                                            entityGroups = t.ServiceGroupEntities.Select(e => e.ServiceGroup.Name)
                                        })
                                        .FirstAsync();

                return entity;
            });

            if (req_result.TryGetValue(out var eInfo) == false)
            {
                await SendResponse(new Response_Entities_Details_Fail() { Exception = req_result.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            var entity = eInfo.entity;
            var sgs = eInfo.entityGroups;

            // GetMetricsLogLast gives the entity's most recent sample. With no sample an empty
            // ServiceMetricsData is sent instead of null. Only the basic resource fields are
            // copied here, using P100, or P0 for Health and Disk_Free.
            ServiceMetricsData metrics = EntityManager.Instance.GetMetricsLogLast(entity.Id, null) is { } _counters ? new()
            {
                IsValid = _counters.IsValid,
                Timestamp = _counters.Timestamp,
                Health = _counters.Health.P0,

                Entity_CPU_Usage = _counters.CPU_Usage.P100,
                Entity_Memory_Usage = _counters.Memory_Usage.P100,
                Entity_MemoryUsed_MB = _counters.Memory_Used_MB.P100,
                Entity_Disk_Free = _counters.Disk_Free.P0,
                Entity_Disk_Usage = _counters.Disk_Usage.P100
            } : new();

            // ServiceGroups is replaced with the names read in the query above. Unlike
            // GetEntities, these names are not deduplicated and are not turned into null when
            // empty.
            EntityDescriptor entityDescriptor = new(entity);
            entityDescriptor.ServiceGroups = sgs.ToList();
            // Name and Comment come from the QuantumSpace loaded by the Include, so the entity's
            // quantum space row must exist for this to succeed.
            var response = new Response_Entities_Details_OK()
            {
                QuantumSpaceInfo = new()
                {
                    Id = entity.QuantumSpace_Id,
                    Name = entity.QuantumSpace.Name,
                    Comment = entity.QuantumSpace.Comment
                },

                EntityInfo = entityDescriptor,
                EntityMetrics = metrics
            };

            await SendResponse(response);
        }

        /// <summary>
        /// Returns metrics for the entities of one quantum space, plus that space's folded log
        /// entries for a time range. It first reads the ids of the entities whose QuantumSpace_Id
        /// matches, then applies the same sample-selection rules as GetEntities to the in-memory
        /// entities with those ids.
        /// </summary>
        private async Task HandleRequest_Entities_MetricsDetails(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<MetricsDetailsRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response_MetricsDetails_Fail() { Exception = "Invalid request format.", ReasonCode = ResponseCode.InternalError, Description = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req_result = await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                // The projection to t.Id means only ids are fetched, whatever is included.
                var entity = await db.Entities.Where(e => e.QuantumSpace_Id == result.ReferencedValue.QuantumSpaceId)
                                        .Include(e => e.QuantumSpace)
                                        .Include(e => e.HostMachine)
                                        .Include(e => e.ServiceGroupEntities).ThenInclude(e => e.ServiceGroup)
                                        .Select(t => t.Id)
                                        .ToListAsync();

                return entity;
            });

            if (req_result.TryGetValue(out var entities) == false)
            {
                await SendResponse(new Response_MetricsDetails_Fail() { Exception = req_result.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }


            var req = result.ReferencedValue;

            Func<ComputedMetricsSample, MetricsData> squareMetricsSample_selector = m =>
            {
                return new MetricsData()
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
                    ConnectedPushHubClients = m.ConnectedPushHubClients
                };
            };
            Func<EntityManager.CompositeMetricsSample, MetricsData> fullMetricsSample_selector = m =>
            {
                return new MetricsData()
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
                    ConnectedPushHubClients = (ulong)m.Entity.ConnectedPushHubClients

                };
            };

            Func<KeyValuePair<string, EntityManager.EntityServiceRuntimeInfo>, List<ServiceMetricsData>> selector = null;
            // Same rule as in GetEntities: a HistoryBufferLength above 1 yields up to that many
            // front samples, and otherwise a single latest sample. Fields chooses between the
            // reduced (Basic) and the full mapping.
            if (req.HistoryBufferLength > 1)
            {
                if (req.Fields is MetricsFields.Basic)
                    selector = (esri) => esri.Value.MetricsLog.FilterFront(0, req.HistoryBufferLength).Select(squareMetricsSample_selector).ToList<ServiceMetricsData>();
                else
                    selector = (esri) => esri.Value.MetricsLog.FilterFront(0, req.HistoryBufferLength).Select(fullMetricsSample_selector).ToList<ServiceMetricsData>();
            }
            else
            {
                Func<KeyValuePair<string, EntityManager.EntityServiceRuntimeInfo>, ComputedMetricsSample> squareLastMetricsFn = (esri) => esri.Value.MetricsLog.FrontOrDefault();
                Func<KeyValuePair<string, EntityManager.EntityServiceRuntimeInfo>, EntityManager.CompositeMetricsSample> fullLastMetricsFn = (esri) => esri.Value.MetricsLog.FrontOrDefault();

                if (req.Fields is MetricsFields.Basic)
                    selector = esri => [squareMetricsSample_selector(squareLastMetricsFn(esri))];
                else
                    selector = esri => [fullMetricsSample_selector(fullLastMetricsFn(esri))];
            }

            // Only tracked entities whose key is among the quantum space's ids get an entry. Ids
            // that exist in the database but have no runtime info in EntityManager are absent from
            // Metrics rather than sent empty.
            var metrics = EntityManager.Instance.Entities.Where(k => entities.Contains(k.Key)).ToDictionary(kv => kv.Key, selector);

            // GetFoldLogEntries receives the quantum space id and the FromTimestamp–ToTimestamp
            // range. A null result is sent as an empty collection.
            var chunkedLogInfoTimestamps = EntityManager.Instance.GetFoldLogEntries(req.QuantumSpaceId, req.FromTimestamp, req.ToTimestamp);

            var response = new Response_MetricsDetails_OK()
            {
                Metrics = metrics,
                EntitiesLogInfo = chunkedLogInfoTimestamps ?? []
            };

            await SendResponse(response);
        }

        /// <summary>
        /// Creates or rewrites one entity group. Members come from explicit FIDs, or from entities
        /// whose properties match the names given in GroupEntities. An empty group name is replaced
        /// by one generated from the members' properties. The group's membership is then replaced
        /// as a whole, and Updated is invoked after a successful save.
        /// </summary>
        private async Task HandleRequest_Entities_ConfigureEntityGroup(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<ConfigureEntityGroupRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var groupEntities = req.GroupEntities;
            if (groupEntities != null)
            {
                // Names are stripped of spaces, commas, CR and LF before matching, so pasted
                // comma- or line-separated lists match stored property values.
                var groupPropertyValues = groupEntities
                    .Select(e => e.Name.Trim(' ', ',', '\r', '\n').TrimOrNull())
                    .ToArray();

                // Selects every entity with at least one property value in the name list, using
                // Entity.Predicate_PropertyValues_ContainsAny. Ids and properties are kept so the
                // audit log can show which names matched which ids.
                var getEntityGroupIdResult = await Registry.DB_Master.ExecuteQueryAsync(
                    db => db.Entities
                            .Where(Entity.Predicate_PropertyValues_ContainsAny(groupPropertyValues))
                            .Select(e => new { e.Id, e.Properties })
                            .ToListAsync());
                if (getEntityGroupIdResult.TryGetValue(out var entityInfos) == false)
                {
                    _logger.LogError("Failed to retrieve entity group ids with error: {Exception}.", getEntityGroupIdResult.Exception);
                    await SendResponse(new Response() { ReasonCode = ResponseCode.Error, Description = "Failed to retrieve entity group ids. " + getEntityGroupIdResult.Exception.Message });
                    return;
                }

                // ??= keeps any FIDs the client sent, so explicit ids take priority over ids
                // matched by name. The matched ids are used only when FIDs is null.
                req.FIDs ??= entityInfos.Select(e => e.Id).ToArray();
                ReportDatabaseAuditInformation(Audit_UserLogs.Info, $"Requested group had these entity names:\r\n{string.Join("\r\n", groupEntities)}");
                ReportDatabaseAuditInformation(Audit_UserLogs.Info, $"Entity names resulted in the following Ids:\r\n{string.Join("\r\n", entityInfos.Select(e => $"'{e.Id}' ({e.Properties.Join(',')})"))}");
                ReportDatabaseAuditInformation(Audit_UserLogs.Info, $"Requested group has the following Entity Ids:\r\n{string.Join("\r\n", req.FIDs)}");
            }

            // Only an exactly empty name triggers generation; a null GroupName does not. Each
            // member's property values are joined with commas, duplicates are removed, and the
            // results are joined with '|'. For example, members with ["web","eu"], ["db"] and
            // ["db"] produce "web,eu|db".
            if (req.GroupName == string.Empty && req.FIDs is { } fIDs)
            {
                var groupEntityNamesResult = await Registry.DB_Master.ExecuteQueryAsync(
                    db => db.Entities
                            .Where(e => fIDs.Contains(e.Id))
                            .Select(e => e.Properties)
                            .ToListAsync());
                if (groupEntityNamesResult.TryGetValue(out var groupEntityNames) == false)
                {
                    _logger.LogError("Failed to retrieve entity group names with error: {Exception}.", groupEntityNamesResult.Exception);
                    await SendResponse(new Response() { ReasonCode = ResponseCode.Error, Description = "Failed to retrieve entity group names. " + groupEntityNamesResult.Exception.Message });
                    return;
                }

                req.GroupName = groupEntityNames.Select(e => e.Join(',')).Distinct().Join('|');
                ReportDatabaseAuditInformation(Audit_UserLogs.Info, $"Generated Entity Group Name:\r\n{req.GroupName}");
            }

            // With neither GroupEntities nor FIDs the lambda writes nothing and returns 0.
            // Otherwise the group is found by exact name or created.
            var req_result = await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                if (req.GroupEntities != null || req.FIDs != null)
                {
                    var targetEntityGroup = await
                        db.EntityGroups
                            .Include(k => k.Entities)
                            .FirstOrDefaultAsync(t => t.Name == req.GroupName);
                    if (targetEntityGroup is null)
                    {
                        targetEntityGroup = new EntityGroup()
                        {
                            Name = req.GroupName
                        };

                        db.EntityGroups.Add(targetEntityGroup);
                    }

                    // Clearing before re-adding makes the request set the full membership.
                    // Entities left out of FIDs are removed from the group, and ids that match no
                    // entity are ignored.
                    targetEntityGroup.Entities.Clear();

                    if (req.FIDs is { } fids)
                    {
                        var fidEntities = await db.Entities.Where(e => fids.Contains(e.Id)).ToListAsync();
                        foreach (var fidEntity in fidEntities)
                            targetEntityGroup.Entities.Add(fidEntity);
                    }

                    // SaveChangesAsync returns the number of state entries EF Core wrote. New
                    // group rows and membership link changes both count toward AffectedRecords.
                    return await db.SaveChangesAsync();
                }
                return 0;
            });

            if (req_result.TryGetValue(out var affectedRecords) == false)
            {
                await SendResponse(new Response_ConfigureEntityGroup_Fail() { Exception = req_result.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }
            else
            {
                EntityManager.Instance.Updated.Invoke();
                await SendResponse(new Response_ConfigureEntityGroup_OK() { AffectedRecords = affectedRecords });
            }
        }

        /// <summary>
        /// Binds host entities into quantum spaces from a list of (entityId, qSpaceEntityId) pairs,
        /// all inside one transaction. For each pair, the host is added to the quantum space of the
        /// first entity. A pair is skipped when the binding already exists, the entity is missing
        /// or has no quantum space, or the host entity is missing.
        /// </summary>
        private async Task HandleRequest_Entities_ConfigureQuantumSpace(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<ConfigureQuantumSpaceRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var inputData = req.QSpaceHosts;
            if (inputData != null)
            {
                // Both ids in each pair are stripped of spaces, commas, CR and LF before they are
                // looked up.
                inputData = inputData.Select(kv =>
                    (entityId: kv.entityId.Trim(' ', ',', '\r', '\n').TrimOrNull(),
                     qSpaceEntityId: kv.qSpaceEntityId.Trim(' ', ',', '\r', '\n').TrimOrNull()))
                    .ToArray();

                var affectedRecords = 0;
                var configureResult = await Registry.DB_Master.ExecuteTransactionAsync(async db =>
                {
                    foreach (var (entityId, qSpaceEntityId) in inputData)
                    {
                        var entity = await
                            db.Entities
                            .Include(e => e.QuantumSpace)
                            .ThenInclude(e => e.QuantumSpaceEntities)
                            .ThenInclude(qse => qse.HostEntity)
                            .FirstOrDefaultAsync(t => t.Id == entityId);
                        // The == true comparison treats a missing entity or missing quantum space
                        // (a null result) as "not bound yet". Such pairs then fail the existence
                        // check below instead of being skipped here.
                        if (entity?.QuantumSpace?.QuantumSpaceEntities.Any(e => e.HostEntity.Id == qSpaceEntityId) == true)
                            continue;

                        var qSpaceEntityHost = await
                            db.Entities
                            .FirstOrDefaultAsync(t => t.Id == qSpaceEntityId);

                        // A new link is added only when the entity has a quantum space and the
                        // host entity exists, and only added links are counted. For example, three
                        // pairs where one is already bound and one names an unknown host give
                        // AffectedRecords 1.
                        if (entity is { QuantumSpace: { } quantumSpace } && qSpaceEntityHost is not null)
                        {
                            var qSpaceEntity = new QuantumSpaceEntity()
                            {
                                HostEntity = qSpaceEntityHost,
                                QuantumSpace = quantumSpace,
                            };

                            entity.QuantumSpace.QuantumSpaceEntities.Add(qSpaceEntity);
                            affectedRecords++;
                        }
                    }
                });

                if (configureResult.TryGetValue(out _) == false)
                {
                    _logger.LogError("Failed to configure quantum space with error {Exception}", configureResult.Exception);
                    await SendResponse(new Response() { ReasonCode = ResponseCode.InternalError, Description = "Failed to configure quantum space. " + configureResult.Exception.Message });
                    return;
                }

                await SendResponse(new Response_ConfigureQuantumSpace_OK() { AffectedRecords = affectedRecords });
                return;
            }
        }

        /// <summary>
        /// Requires an admin user and adds the given entity ids to EntityManager's ignored set,
        /// then invokes Updated. AffectedRecords counts only the ids that were not already ignored.
        /// For example, with {a} ignored, a request for [a, b, c] adds b and c and reports 2.
        /// Intersect and Except both return distinct elements, so an id repeated in the request is
        /// counted once. A null EntityIds ends the handler with no reply.
        /// </summary>
        private async Task HandleRequest_Entities_DisableMetricsCollection(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<DisableMetricsCollectionRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var inputData = req.EntityIds;
            if (inputData != null)
            {
                bool isAdmin = await IsAdmin();
                if (isAdmin == false)
                {
                    await SendResponse(new Response() { ReasonCode = ResponseCode.AccessDenied, Description = "This user is not allowed to disable entity monitoring." });
                    return;
                }

                // Ids that are already ignored are set apart first, and only the remaining ids are
                // trimmed and counted.
                var intersection = inputData.Intersect(EntityManager.Instance.IgnoredEntities).ToList();

                inputData = inputData.Except(intersection)
                    .Select(kv => kv?.Trim('\r', '\n', ',', ' ')?.TrimOrNull())
                    .ToArray();

                intersection.AddRange(inputData);

                // Changes to the shared ignored set are made while its own lock is held.
                lock(EntityManager.Instance.IgnoredEntities)
                {
                    foreach (var ie in intersection)
                        EntityManager.Instance.IgnoredEntities.Add(ie);
                }
                EntityManager.Instance.Updated.Invoke();

                await SendResponse(new Response_EnableMetricsCollection_OK() { AffectedRecords = inputData.Length });
            }
        }

        /// <summary>
        /// Requires an admin user, removes the requested ids from the ignored set, and invokes
        /// Updated. AffectedRecords is the number of ids that were actually ignored before the
        /// call. For example, with {a, b} ignored, a request for [a, c] removes a and reports 1.
        /// The ids are compared untrimmed, and a null EntityIds ends the handler with no reply.
        /// </summary>
        private async Task HandleRequest_Entities_EnableMetricsCollection(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<EnableMetricsCollectionRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var inputData = req.EntityIds;
            if (inputData != null)
            {
                bool isAdmin = await IsAdmin();
                if (isAdmin == false)
                {
                    await SendResponse(new Response() { ReasonCode = ResponseCode.AccessDenied, Description = "This user is not allowed to enable entity monitoring." });
                    return;
                }

                var intersection = inputData.Intersect(EntityManager.Instance.IgnoredEntities).ToList();

                //  Remove them from the hashset as we want those entities to be actively monitored
                foreach (var t in intersection)
                    EntityManager.Instance.IgnoredEntities.Remove(t);

                EntityManager.Instance.Updated.Invoke();

                await SendResponse(new Response_EnableMetricsCollection_OK() { AffectedRecords = intersection.Count });
            }
        }

        /// <summary>
        /// Deletes one entity by id in a transaction. Its group membership rows are removed
        /// explicitly before the entity itself, so no membership row is left referring to it.
        /// AffectedRecords is 1 when the entity existed and 0 otherwise. Updated is invoked after
        /// any successful transaction, even when nothing was deleted.
        /// </summary>
        private async Task HandleRequest_Entities_DeleteEntity(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<DeleteEntityRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var inputData = req.EntityId;
            if (inputData != null)
            {
                int affectedRecords = 0;
                var deleteResult = await Registry.DB_Master.ExecuteTransactionAsync(async db =>
                {
                    var entity = await
                        db.Entities
                        .Include(e => e.ServiceGroupEntities)
                        .FirstOrDefaultAsync(t => t.Id == inputData);

                    if (entity != null)
                    {
                        db.ServiceGroupEntities.RemoveRange(entity.ServiceGroupEntities);

                        db.Entities.Remove(entity);

                        affectedRecords++;
                    }
                });

                if (deleteResult.TryGetValue(out _) == false)
                {
                    _logger.LogError("Failed to delete entity with error {Exception}", deleteResult.Exception);
                    await SendResponse(new Response() { ReasonCode = ResponseCode.InternalError, Description = "Failed to delete entity. " + deleteResult.Exception.Message });
                    return;
                }

                EntityManager.Instance.Updated.Invoke();
                await SendResponse(new Response_DeleteEntity_OK() { AffectedRecords = affectedRecords });
            }
        }

        /// <summary>
        /// Deletes one entity group found by exact name. Its member list is cleared first so the
        /// membership links go with it, and then the group row is removed. AffectedRecords is 0 or
        /// 1.
        /// </summary>
        private async Task HandleRequest_Entities_DeleteEntityGroup(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<DeleteEntityGroupRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var inputData = req.GroupName;
            if (inputData != null)
            {
                int affectedRecords = 0;
                var deleteResult = await Registry.DB_Master.ExecuteTransactionAsync(async db =>
                {
                    var serviceGroup = await
                        db.EntityGroups
                            .Include(k => k.Entities)
                            .FirstOrDefaultAsync(t => t.Name == inputData);
                    if (serviceGroup != null)
                    {
                        serviceGroup.Entities.Clear();
                        db.EntityGroups.Remove(serviceGroup);

                        affectedRecords++;
                    }
                });

                if (deleteResult.TryGetValue(out _) == false)
                {
                    _logger.LogError("Failed to delete entity group with error {Exception}", deleteResult.Exception);
                    await SendResponse(new Response() { ReasonCode = ResponseCode.InternalError, Description = "Failed to delete entity group. " + deleteResult.Exception.Message });
                    return;
                }

                EntityManager.Instance.Updated.Invoke();
                await SendResponse(new Response_DeleteEntityGroup_OK() { AffectedRecords = affectedRecords });
            }
        }

        /// <summary>
        /// Removes every host binding of the quantum space whose Id equals FromQSpaceId. Only the
        /// binding rows are removed; the QuantumSpace row itself remains. AffectedRecords is the
        /// number of bindings removed, and it is 0 when no such space exists.
        /// </summary>
        private async Task HandleRequest_Entities_DeleteQuantumSpace(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<DeleteQuantumSpaceRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var inputData = req.FromQSpaceId;
            int affectedRecords = 0;
            var deleteResult = await Registry.DB_Master.ExecuteTransactionAsync(async db =>
            {
                var quantumSpace = await
                    db.QuantumSpaces
                    .Include(q => q.QuantumSpaceEntities)
                    .FirstOrDefaultAsync(q => q.Id == inputData);

                if (quantumSpace is not null)
                {
                    var numRecords = quantumSpace.QuantumSpaceEntities.Count;

                    db.QSpaceEntities.RemoveRange(quantumSpace.QuantumSpaceEntities);

                    affectedRecords = numRecords;
                }
            });

            if (deleteResult.TryGetValue(out _) == false)
            {
                _logger.LogError("Failed to delete quantum space entity with error {Exception}", deleteResult.Exception);
                await SendResponse(new Response() { ReasonCode = ResponseCode.InternalError, Description = "Failed to quantum space entity. " + deleteResult.Exception.Message });
                return;
            }

            EntityManager.Instance.Updated.Invoke();
            await SendResponse(new Response_DeleteQuantumSpace_OK() { AffectedRecords = affectedRecords });
        }

        /// <summary>
        /// Removes only the bindings whose host entity id appears in RemoveBindings, from the
        /// quantum space FromQSpaceId. For example, a space bound to hosts h1, h2 and h3 with
        /// RemoveBindings [h2, h4] loses only its h2 binding and reports 1. A null or empty
        /// RemoveBindings ends the handler with no reply.
        /// </summary>
        private async Task HandleRequest_Entities_RemoveFromQuantumSpace(string actionUri, ValueMap valueMap)
        {
            var result = await valueMap.AsEncodedObjectAsync<DeleteQuantumSpaceRequest>();
            if (result.ReferencedValue is null || result.Exception is { } invalidReq)
            {
                await Send.ServerRequestAsync(_connId, new Response() { ReasonCode = ResponseCode.Error, Description = "Invalid request format.", Exception = invalidReq?.Message }, cancellationToken: CancellationToken.None);
                Registry.LogWarning($"Received invalid host register request format from client.\r\n{invalidReq}");
                return;
            }

            var req = result.ReferencedValue;
            var fromqSpaceId = req.FromQSpaceId;
            var bindingRequest = req.RemoveBindings;

            if (bindingRequest is { Count: > 0 } reqBindings)
            {
                int affectedRecords = 0;
                var deleteResult = await Registry.DB_Master.ExecuteTransactionAsync(async db =>
                {
                    // HostEntity is included because the filter below compares each binding's host
                    // id.
                    var quantumSpace = await
                        db.QuantumSpaces
                        .Include(q => q.QuantumSpaceEntities)
                        .ThenInclude(qse => qse.HostEntity)
                        .FirstOrDefaultAsync(q => q.Id == fromqSpaceId);

                    if (quantumSpace is not null)
                    {
                        var removeTarget = quantumSpace.QuantumSpaceEntities.Where(qse => reqBindings.Contains(qse.HostEntity.Id)).ToList();
                        db.QSpaceEntities.RemoveRange(removeTarget);

                        affectedRecords = removeTarget.Count;
                    }
                });

                if (deleteResult.TryGetValue(out _) == false)
                {
                    _logger.LogError("Failed to remove quantum space entities with error {Exception}", deleteResult.Exception);
                    await SendResponse(new Response() { ReasonCode = ResponseCode.InternalError, Description = "Failed to remove entities from quantum space. " + deleteResult.Exception.Message });
                    return;
                }

                EntityManager.Instance.Updated.Invoke();
                await SendResponse(new Response_DeleteQuantumSpace_OK() { AffectedRecords = affectedRecords });
            }
        }
    }
}

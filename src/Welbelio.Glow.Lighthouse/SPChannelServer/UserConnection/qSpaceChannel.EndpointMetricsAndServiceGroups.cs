/*
 * Serves channel requests for one quantum space: request metrics for a service module or one of
 * its endpoints, and listing, looking up and creating service groups. The metrics handler first
 * checks service and module against the in-memory qSpace.Services map, then reads from one of
 * three sources: the metrics manager when both dates are given, an entity's per-space log when an
 * entity id is given, or the space's own ServiceMetricsLog otherwise. The service-group handlers
 * query the ServiceGroups table filtered by this channel's qSpaceId, and creation also submits a
 * timeline entry after the insert. Each handler catches exceptions and returns a failed response,
 * setting IsPermissionDenied when the exception is a PermissionDeniedException.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.SPChannel.Channels;
using ServiceGroups = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups;
using GetEndpointMetrics = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics;
using GetServiceHealth = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        #region Service
        /// <summary>
        /// Builds a success response with an empty MetricsLog up front; each source branch
        /// overwrites it only when every lookup in its chain succeeds, so a valid service and
        /// module with no recorded data still returns success with no samples.
        /// </summary>
        public async Task<GetEndpointMetrics.Response> handle_qSpace_Service_GetEndpointMetrics(GetEndpointMetrics.Request req, CancellationToken cancellationToken)
        {
            try
            {
                var serviceName = req.EntityId;
                // Both dates must be present to use the range query; a request with only one date
                // falls through to the in-memory logs.
                var useFromToDate = req.StartDate != null && req.EndDate != null;

                var to = TimespanEx.GetTimeStamp();

                // Service and module are required after trimming, while a null endpoint is allowed
                // and selects module-level metrics instead of one endpoint's metrics.
                var service = req.Service?.TrimOrNull();
                var module = req.Module?.TrimOrNull();
                var endpoint = req.Endpoint?.TrimOrNull();

                if (string.IsNullOrWhiteSpace(service)) { return new GetEndpointMetrics.Response() { IsSuccess = false, Message = "No service specified" }; }
                if (string.IsNullOrWhiteSpace(module)) { return new GetEndpointMetrics.Response() { IsSuccess = false, Message = "No module specified" }; }


                var rsp = new GetEndpointMetrics.Response() { IsSuccess = true, MetricsLog = [] };

                // Existence is checked against the space's current service map before any log is
                // read, so logs for a service or module missing from that map are never returned.
                if (!qSpace.Services.TryGetValue(service, out var srv))
                    return new GetEndpointMetrics.Response() { IsSuccess = false, Message = "Service not found" };
                // When endpoint is null the short-circuit skips the Actions lookup, so only the
                // module has to exist; the out variable act is not used afterwards.
                if (!srv.Modules.TryGetValue(module, out var mdl) || (endpoint != null && !mdl.Actions.TryGetValue(endpoint, out var act)))
                    return new GetEndpointMetrics.Response() { IsSuccess = false, Message = "Module/Endpoint does not exists" };

                if (useFromToDate)
                {
                    // Range path: MetricsLogCount goes to the manager and the result is then cut
                    // to its last N samples, with N clamped to 1 to 500; for example a count of 0
                    // still keeps the newest sample and 2000 keeps 500. A null endpoint is passed
                    // straight through.
                    rsp.MetricsLog = [.. (await Registry.MetricsManager.GetEntitySamples(qSpace.Id, null, service, module, endpoint, req.StartDate!.Value, req.EndDate!.Value, req.MetricsLogCount, cancellationToken))
                        .TakeLast(req.MetricsLogCount.Clamp(1, 500))
                        .Select(m => new GetEndpointMetrics.MetricsDescriptor()
                        {
                            Timestamp = m.Timestamp,
                            RequestCount = m.RequestCount,
                            IncomingRequestCount = m.IncomingRequestCount,
                            RequestDuration = m.RequestDuration,

                            ResponseStatusCodes_000 = m.ResponseStatusCodes_000,
                            ResponseStatusCodes_2xx = m.ResponseStatusCodes_2xx,
                            ResponseStatusCodes_4xx = m.ResponseStatusCodes_4xx,
                            ResponseStatusCodes_5xx = m.ResponseStatusCodes_5xx,

                            DBQueryDuration = m.DBQueryDuration,
                        })
                    ];
                }
                else if (serviceName != null)
                {
                    // Entity path: EntityId names the entity to read from; an unknown id yields
                    // null, and the null-conditional with == true then skips the whole lookup
                    // chain, leaving the empty log.
                    var entity = Registry.EntityManager.Entities.TryGetOrDefault(serviceName, null);

                    // The in-memory paths clamp the count to 0 to 1000, so here a count of 0
                    // returns no samples, unlike the range path's minimum of 1.
                    if (endpoint == null)
                    {
                        // Walks entity, then this channel's quantum space by qSpaceId, then
                        // service, then module; the entity log's counters are cast to ulong to fit
                        // the descriptor fields.
                        if (entity?.QuantumSpaces.TryGetValue(qSpaceId, out var qsde) == true)
                            if (qsde.Services.TryGetValue(service, out var ste))
                                if (ste.Modules.TryGetValue(module, out var mte))
                                    rsp.MetricsLog =
                                    [
                                        .. mte.MetricsLog
                                            .TakeLast(req.MetricsLogCount.Clamp(0, 1000))
                                            .Select(m => new GetEndpointMetrics.MetricsDescriptor()
                                            {
                                                Timestamp = m.Timestamp,
                                                RequestCount = (ulong)m.RequestCount,
                                                IncomingRequestCount = (ulong)m.RequestCount,
                                                RequestDuration = m.RequestDuration,

                                                ResponseStatusCodes_000 = (ulong)m.ResponseStatusCodes_000,
                                                ResponseStatusCodes_2xx = (ulong)m.ResponseStatusCodes_2xx,
                                                ResponseStatusCodes_4xx = (ulong)m.ResponseStatusCodes_4xx,
                                                ResponseStatusCodes_5xx = (ulong)m.ResponseStatusCodes_5xx,

                                                DBQueryDuration = m.DBQueryDuration,
                                            })
                                    ];
                    }
                    else
                    {
                        // Same walk as the module case with one more step through the module's
                        // Endpoints map; an unknown endpoint name leaves the log empty.
                        if (entity?.QuantumSpaces.TryGetValue(qSpaceId, out var qsde) == true)
                            if (qsde.Services.TryGetValue(service, out var ste))
                                if (ste.Modules.TryGetValue(module, out var mte))
                                    if (mte.Endpoints.TryGetValue(endpoint, out var de))
                                        rsp.MetricsLog =
                                        [
                                            .. de.MetricsLog
                                                .TakeLast(req.MetricsLogCount.Clamp(0, 1000))
                                                .Select(m => new GetEndpointMetrics.MetricsDescriptor()
                                                {
                                                    Timestamp = m.Timestamp,
                                                    RequestCount = (ulong)m.RequestCount,
                                                    IncomingRequestCount = (ulong)m.RequestCount,
                                                    RequestDuration = m.RequestDuration,

                                                    ResponseStatusCodes_000 = (ulong)m.ResponseStatusCodes_000,
                                                    ResponseStatusCodes_2xx = (ulong)m.ResponseStatusCodes_2xx,
                                                    ResponseStatusCodes_4xx = (ulong)m.ResponseStatusCodes_4xx,
                                                    ResponseStatusCodes_5xx = (ulong)m.ResponseStatusCodes_5xx,

                                                    DBQueryDuration = m.DBQueryDuration,
                                                })
                                        ];
                    }
                }
                else
                {
                    // No entity id: reads the space's own ServiceMetricsLog, whose RequestDuration
                    // and DBQueryDuration may be null and are mapped to their type's default
                    // value.
                    if (endpoint == null)
                    {
                        if (qSpace.ServiceMetricsLog.TryGetValue(service, out var srvml))
                            if (srvml.Modules.TryGetValue(module, out var mdml))
                                rsp.MetricsLog =
                                [
                                    .. mdml.MetricsLog
                                        .TakeLast(req.MetricsLogCount.Clamp(0, 1000))
                                        .Select(m => new GetEndpointMetrics.MetricsDescriptor()
                                        {
                                            Timestamp = m.Timestamp,
                                            RequestCount = m.RequestCount,
                                            IncomingRequestCount = m.IncomingRequestCount,
                                            RequestDuration = m.RequestDuration ?? default,

                                            ResponseStatusCodes_000 = m.ResponseStatusCodes_000,
                                            ResponseStatusCodes_2xx = m.ResponseStatusCodes_2xx,
                                            ResponseStatusCodes_4xx = m.ResponseStatusCodes_4xx,
                                            ResponseStatusCodes_5xx = m.ResponseStatusCodes_5xx,

                                            DBQueryDuration = m.DBQueryDuration ?? default,
                                        })
                                ];
                    }
                    else
                    {
                        // Endpoint variant of the space-level lookup, adding the module's
                        // Endpoints map as the last step of the chain.
                        if (qSpace.ServiceMetricsLog.TryGetValue(service, out var srvml))
                            if (srvml.Modules.TryGetValue(module, out var mdml))
                                if (mdml.Endpoints.TryGetValue(endpoint, out var epml))
                                    rsp.MetricsLog =
                                    [
                                        .. epml.MetricsLog
                                            .TakeLast(req.MetricsLogCount.Clamp(0, 1000))
                                            .Select(m => new GetEndpointMetrics.MetricsDescriptor()
                                            {
                                                Timestamp = m.Timestamp,
                                                RequestCount = m.RequestCount,
                                                IncomingRequestCount = m.IncomingRequestCount,
                                                RequestDuration = m.RequestDuration ?? default,

                                                ResponseStatusCodes_000 = m.ResponseStatusCodes_000,
                                                ResponseStatusCodes_2xx = m.ResponseStatusCodes_2xx,
                                                ResponseStatusCodes_4xx = m.ResponseStatusCodes_4xx,
                                                ResponseStatusCodes_5xx = m.ResponseStatusCodes_5xx,

                                                DBQueryDuration = m.DBQueryDuration ?? default,
                                            })
                                    ];
                    }
                }

                return rsp;
            }
            catch (Exception e)
            {
                // Permission denials skip the assertion; any other exception is asserted, and the
                // inner exception's message, when there is one, becomes the response message.
                if (e is not PermissionDeniedException) DebugEx.Assert(e, "Unhandled exception in handle_qSpace_Service_GetServiceHealth");
                return new GetEndpointMetrics.Response() { IsSuccess = false, IsPermissionDenied = e is PermissionDeniedException, Message = e.InnerException?.Message ?? e.Message };
            }
        }
        #endregion
        #region qSpace.ServiceGroups
        /// <summary>
        /// Requires ServicePermissions.List, then returns every service group of this space with
        /// the ids of its entities and the names of its services.
        /// </summary>
        public async Task<ServiceGroups.List.Response> handle_qSpace_ServiceGroups_List(ServiceGroups.List.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(ServicePermissions.List);

                // The query lambda captures this local, so the filter uses the space id read
                // before the database call.
                var _qSpaceId = qSpaceId;

                return await Registry.DB_Master.ExecuteQueryAsync(async db =>
                {
                    // The Include calls load the Entities and Services navigations in the same
                    // query, which the descriptor mapping below reads after the list is
                    // materialised.
                    var qSpaceServiceGroups = await db.ServiceGroups
                        .Where(group => group.QuantumSpaceId == _qSpaceId)
                        .Include(group => group.Entities).Include(group => group.Services)
                        .ToListAsync();

                    return new ServiceGroups.List.Response()
                    {
                        IsSuccess = true,
                        ServiceGroups = qSpaceServiceGroups.Select(qSpaceServiceGroup => new ServiceGroups.List.ServiceGroupDescriptor()
                        {
                            Id = qSpaceServiceGroup.Id,
                            Name = qSpaceServiceGroup.Name,
                            Description = qSpaceServiceGroup.Description,

                            Entities = qSpaceServiceGroup.Entities.Select(e => e.Id).ToList(),
                            Services = qSpaceServiceGroup.Services.Select(s => s.Name).ToList(),
                        }).ToList(),
                    };
                });
            }
            catch (Exception e)
            {
                // Same failure mapping as the other handlers; a failure inside ExecuteQueryAsync
                // surfaces here as well.
                if (e is not PermissionDeniedException) DebugEx.Assert(e);
                return new ServiceGroups.List.Response() { IsSuccess = false, IsPermissionDenied = e is PermissionDeniedException, Message = e.InnerException?.Message ?? e.Message };
            }
        }

        /// <summary>
        /// Returns id, name and description of the groups in this space that contain the given
        /// entity; no navigations are included because only scalar fields are mapped.
        /// </summary>
        public async Task<ServiceGroups.GetEntityGroups.Response> handle_qSpace_ServiceGroups_GetEntityGroups(ServiceGroups.GetEntityGroups.Request req, CancellationToken cancellationToken)
        {
            try
            {
                var _qSpaceId = qSpaceId;

                // The context is disposed when the method exits, including on early returns and
                // exceptions.
                await using var db = Registry.DB_Master.GetDB();

                var eid = req.EntityId;

                // A null entity id is rejected before any query is run.
                if (eid == null)
                    return new ServiceGroups.GetEntityGroups.Response() { IsSuccess = false, Message = "Invalid Entity Id" };

                // The Any filter matches groups whose Entities collection holds the id; when none
                // match, the result is a success with an empty list.
                var qSpaceServiceGroups = await db.ServiceGroups
                    .Where(group => group.QuantumSpaceId == _qSpaceId && group.Entities.Any(ge => ge.Id == eid))
                    .ToListAsync();

                if (qSpaceServiceGroups == null)
                    return new ServiceGroups.GetEntityGroups.Response() { IsSuccess = false, Message = "Could not get service groups from db" };

                var rsp = new ServiceGroups.GetEntityGroups.Response() { IsSuccess = true, ServiceGroups = [] };

                foreach (var qSpaceServiceGroup in qSpaceServiceGroups)
                    rsp.ServiceGroups.Add(new ServiceGroups.GetEntityGroups.Response.ServiceGroupDescriptor() { Id = qSpaceServiceGroup.Id, Name = qSpaceServiceGroup.Name, Description = qSpaceServiceGroup.Description });
                return rsp;
            }
            catch (Exception e)
            {
                if (e is not PermissionDeniedException) DebugEx.Assert(e, "Unhandled exception in handle_qSpace_ServiceGroups_GetEntityGroups");
                return new ServiceGroups.GetEntityGroups.Response() { IsSuccess = false, IsPermissionDenied = e is PermissionDeniedException, Message = e.InnerException?.Message ?? e.Message };
            }
        }
        /// <summary>
        /// Requires ServicePermissions.ServiceGroup_Create; validates the name, rejects duplicates
        /// within this space, inserts the group, then records a timeline entry and returns the new
        /// id.
        /// </summary>
        public async Task<ServiceGroups.Create.Response> handle_qSpace_ServiceGroups_Create(ServiceGroups.Create.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(ServicePermissions.ServiceGroup_Create);

                var _qSpaceId = qSpaceId;

                // A null name or one that trims to nothing is rejected.
                var reqName = req.Name?.TrimOrNull();

                if (reqName == null)
                    return new ServiceGroups.Create.Response() { IsSuccess = false, Message = "Service group name '" + reqName + "' is invalid" };

                // Uniqueness is case-insensitive through NameLower: within one space, "Api" and
                // "api" count as the same group.
                var reqNameLower = reqName.ToLowerInvariant();

                // Counts existing groups in this space with the same lowered name; any match
                // returns "already exists" before anything is inserted.
                if (await Registry.DB_Master.ExecuteQueryAsync(db => db.ServiceGroups.Where(group => group.QuantumSpaceId == _qSpaceId && group.NameLower == reqNameLower).CountAsync()).ConfigureAwait(false) > 0)
                    return new ServiceGroups.Create.Response() { IsSuccess = false, Message = "Service group '" + reqName + "' already exists" };

                // The description is passed through Clamp with a limit of 1024 and a "..." suffix;
                // a null description stays null.
                var groupModel = new ServiceGroup()
                {
                    QuantumSpaceId = qSpaceId,
                    Name = reqName,
                    NameLower = reqNameLower,
                    Description = req.Description?.Clamp(1024, "...")
                };

                // An insert failure is asserted and returned as a failed response here instead of
                // reaching the outer catch, so no timeline entry is written for it.
                try { await Registry.DB_Master.ExecuteQueryAsync(async db => await db.InsertAsync(groupModel)); }
                catch (Exception e)
                {
                    DebugEx.Assert(e);
                    return new ServiceGroups.Create.Response() { IsSuccess = false, Message = "Could not add service group '" + reqName + "' to db" };
                }
                // The id is read from the model after the insert completes.
                var newId = groupModel.Id;

                // Records the creating user, the space, the group name with its description as
                // JSON, and a change set from nothing to the new model; if this step throws, the
                // outer catch reports failure even though the group is already stored.
                await Helpers.SubmitTimelineEntry(qSpaceId, User.Id, Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages.user_created_servicegroup_for_qspace).WithValue_User("user", User).WithValue_QuantumSpace("qspace", qSpace).WithValue("srvGroup", reqName, new { description = req.Description }.ToJSON()).WithChangeSet(null, groupModel)
                    .SubmitAsync(Registry.DB_Master);

                return new ServiceGroups.Create.Response() { IsSuccess = true, GroupId = newId };
            }
            catch (Exception e)
            {
                // Permission denials from CheckPermission are returned without an assertion and
                // with IsPermissionDenied set.
                if (e is not PermissionDeniedException) DebugEx.Assert(e, "Unhandled exception");
                return new ServiceGroups.Create.Response() { IsSuccess = false, IsPermissionDenied = e is PermissionDeniedException, Message = e.InnerException?.Message ?? e.Message };
            }
        }
        #endregion
    }
}

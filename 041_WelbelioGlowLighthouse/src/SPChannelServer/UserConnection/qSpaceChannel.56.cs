using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Welbelio.Database;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.Fiber;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection.qSpace;
using Welbelio.Glow.Lighthouse.WebUI.API;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.EntityBus;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Model.SvcMaster.EntityBus;
using Welbelio.Glow.Model;
using API = Welbelio.Glow.API;
using IA = Welbelio.Glow.API.Internal.API;
using static Welbelio.Glow.API.Internal.API.QuantumSpace;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Certes.Acme.Resource;
using Microsoft.EntityFrameworkCore.Storage;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
using Welbelio.Glow.Lighthouse.SPChannelServer.HelperExtensions;
using static QuantumSpaceInfo.ServiceInfo;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel
    {
        /// <summary>
        /// Restarts the named service on every entity reached by an entity-bus broadcast. Succeeds
        /// only if every online entity replied and each reply succeeded.
        /// </summary>
        async Task<Service.Restart.Response> handle_qSpace_Service_Restart(Service.Restart.Request req, CancellationToken cancellationToken = default)
        {
            try
            {
                await CheckPermission(ServicePermissions.Restart);
                // One copy of the id is used for both the timeline entry and the broadcast
                // request.
                var _qSpaceId = qSpaceId;
                // Comparisons and the broadcast use the trimmed, lowercased name. Null or empty
                // input is rejected below.
                var serviceName = req.ServiceName?.ToLowerInvariant().TrimOrNull();

                if (String.IsNullOrEmpty(serviceName))
                    return new() { IsSuccess = false, Message = "Invalid service name" };

                // The entry is written before the broadcast, so a request is recorded even when
                // the broadcast fails or times out. It stores the name as sent, only trimmed,
                // while the broadcast uses the lowercased form.
                await Helpers.SubmitTimelineEntry(qSpaceId: _qSpaceId, userId: User.Id, eTimeline.Lighthouse_qSpace_ServiceRestart_Requested)
                             .WithValue_User("user", User)
                             .WithValue("service", req.ServiceName.Trim())
                             .WithValue_QuantumSpace("qspace", qSpace)
                             .ForDeploymentId(qSpace.DeploymentId)
                             .SubmitAsync(Registry.DB_Master);


                var broadcastResp = await Registry.SystemFiberMQ.BroadcastCallAsync<ServiceRestart.Response>(
                exchangeName: API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                routingKey: Registry.SystemFiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, forceTopic: true),
                request: new ServiceRestart.Request() { QuantumSpaceId = _qSpaceId, ServiceName = serviceName },
                cancellationToken: cancellationToken
            );

                if (broadcastResp is null)
                    return new() { IsSuccess = false, Message = $"Could not broadcast request" };

                // Both sides are counted only after the broadcast returns. With 5 online entities
                // and 4 replies, the result is "Not all entities responded in time" even if all 4
                // succeeded.
                var node_count = Registry.EntityManager.OnlineEntities.Count();
                var req_everyoneResponded = broadcastResp.Count() >= node_count;
                // FailedResponses holds only replies that reported failure, so entities that never
                // replied are absent from it.
                return new()
                {
                    IsSuccess = req_everyoneResponded && broadcastResp.All(e => e.IsSuccess),
                    Message = req_everyoneResponded ? null : "Not all entities responded in time",
                    FailedResponses = broadcastResp?.Where(e => !e.IsSuccess).Select(e => new Service.Restart.Response.EntityFailedResponse { EntityId = e.GetEntityId(), EntityType = e.GetEntityType(), Message = e.Message }).ToList(),
                };
            }
            catch (Exception e)
            {
                // Permission denials are expected, so they are not asserted. The caller learns of
                // them through IsPermissionDenied.
                if (e is not PermissionDeniedException)
                    DebugEx.Assert(e, "Unhandled exception in handle_qSpace_Service_Restart");

                return new() { IsSuccess = false, IsPermissionDenied = e is PermissionDeniedException, Message = e.InnerException?.Message ?? e.Message };
            }
        }

        /// <summary>
        /// Lists a service's endpoints, from one module or from all of them, filtered by the local
        /// and interop flags.
        /// </summary>
        async Task<Service.ListEndpoints.Response> handle_qSpace_Service_ListEndpoints(Service.ListEndpoints.Request req, CancellationToken cancellationToken = default)
        {
            try
            {
                await CheckPermission(ServicePermissions.ListEndpoints);
                var _qSpaceId = qSpaceId;

                var serviceName = req.Service?.ToLowerInvariant().TrimOrNull();
                var moduleName = req.Module?.ToLowerInvariant().TrimOrNull();
                // If neither flag is set, nothing passes the filter, and the call still succeeds
                // with an empty list.
                var showLocalEndpoints = req.Flags.HasFlag(Service.ListEndpoints.Request.eFlags.ShowLocal);
                var showInteropEndpoints = req.Flags.HasFlag(Service.ListEndpoints.Request.eFlags.ShowInterop);

                if (String.IsNullOrEmpty(serviceName))
                    return new() { IsSuccess = false, Message = "Invalid service name" };

                var service = qSpace.Services.TryGetOrDefault(serviceName);
                if (service == null)
                    return new() { IsSuccess = false, Message = "Service not found" };

                List<ModuleInfo> modules;
                // A named module that does not exist is an error rather than an empty result.
                if (moduleName != null)
                {
                    if (service.Modules.TryGetValue(moduleName, out var m))
                        modules = new() { m };
                    else
                        return new() { IsSuccess = false, Message = "Module not found" };
                }
                else
                {
                    modules = service.Modules.Values.ToList();
                }

                var endpoints = new List<API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Response.EndpointDescriptor>();
                foreach (var module in modules)
                    foreach (var (endpointName, endpointInfo) in module.Endpoints)
                        if ((endpointInfo.IsInterop && showInteropEndpoints) || (!endpointInfo.IsInterop && showLocalEndpoints))
                        {
                            endpoints.Add(new()
                            {
                                ModuleName = module.Name,
                                EndpointName = endpointName,
                                Flags = (endpointInfo.IsInterop ? API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Response.EndpointDescriptor.eFlags.Interop : API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Response.EndpointDescriptor.eFlags.Local)
                            });
                        }

                return new()
                {
                    IsSuccess = true,
                    Endpoints = endpoints,
                };
            }
            catch (Exception e)
            {
                if (e is not PermissionDeniedException)
                    DebugEx.Assert(e, "Unhandled exception in handle_qSpace_Service_ListEndpoints");

                // The inner exception's message is preferred when there is one.
                return new() { IsSuccess = false, IsPermissionDenied = e is PermissionDeniedException, Message = e.InnerException?.Message ?? e.Message };
            }
        }
    }
}

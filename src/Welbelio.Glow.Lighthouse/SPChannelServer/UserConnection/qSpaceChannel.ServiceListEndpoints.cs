/*
 * Lists the endpoints of one service in the channel's current qSpace for a client request. The
 * handler first checks list permission, then lowercases the requested service and module names and
 * resolves them against the qSpace's service registry. It collects endpoints from either one
 * module or all of them, keeping only the kinds the request flags ask for. Failures, including
 * permission denial and unexpected exceptions, come back as a response with IsSuccess false
 * instead of being thrown to the caller.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.Fiber;
using Welbelio.SPChannel;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.EntityBus;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using API = Welbelio.Glow.API;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Certes.Acme.Resource;
using Microsoft.EntityFrameworkCore.Storage;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
using static Welbelio.Glow.Lighthouse.QuantumSpaceInfo.ServiceInfo;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    using Service = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
    internal sealed partial class qSpaceChannel
    {
        async Task<Service.ListEndpoints.Response> handle_qSpace_Service_ListEndpoints(Service.ListEndpoints.Request req, CancellationToken cancellationToken = default)
        {
            try
            {
                // If the check throws, the catch below turns that into a failed response with
                // IsPermissionDenied set.
                await CheckPermission(ServicePermissions.List);
                var _qSpaceId = qSpaceId;

                // Names are lowercased before lookup, so a request for "Auth" and one for "auth"
                // resolve the same service or module key.
                var serviceName = req.Service?.ToLowerInvariant().TrimOrNull();
                var moduleName = req.Module?.ToLowerInvariant().TrimOrNull();
                // The two flags are independent. If neither is set, no endpoint passes the filter,
                // and the result is a successful response with an empty list.
                var showLocalEndpoints = req.Flags.HasFlag(Service.ListEndpoints.Request.eFlags.IncludeActionEndpoints);
                var showInteropEndpoints = req.Flags.HasFlag(Service.ListEndpoints.Request.eFlags.IncludeInteropEndpoints);

                // A null Service field also ends here, because the null-conditional leaves
                // serviceName null.
                if (String.IsNullOrEmpty(serviceName))
                    return new() { IsSuccess = false, Message = "Invalid service name" };

                var service = qSpace.Services.TryGetOrDefault(serviceName);
                if (service == null)
                    return new() { IsSuccess = false, Message = "Service not found" };

                List<ModuleInfo> modules;
                // A null module name means "all modules". A named module that does not exist fails
                // the whole request instead of returning an empty list.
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
                // Example: with only IncludeInteropEndpoints set, a module holding two interop
                // endpoints and three action endpoints contributes just the two interop ones.
                foreach (var module in modules)
                    foreach (var (endpointName, endpointInfo) in module.Endpoints)
                        if ((endpointInfo.IsInterop && showInteropEndpoints) || (!endpointInfo.IsInterop && showLocalEndpoints))
                        {
                            // Each descriptor carries exactly one kind flag, IsInterop or
                            // IsAction, taken from the endpoint's own IsInterop value.
                            endpoints.Add(new()
                            {
                                ModuleName = module.Name,
                                EndpointName = endpointName,
                                Flags = (endpointInfo.IsInterop ? API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Response.EndpointDescriptor.eFlags.IsInterop : API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Response.EndpointDescriptor.eFlags.IsAction)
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
                // Permission denial is an expected outcome, so only other exceptions hit the debug
                // assertion.
                if (e is not PermissionDeniedException)
                    DebugEx.Assert(e, "Unhandled exception in handle_qSpace_Service_ListEndpoints");

                // The inner exception's message is preferred when present, so a wrapped error
                // reports its underlying cause.
                return new() { IsSuccess = false, IsPermissionDenied = e is PermissionDeniedException, Message = e.InnerException?.Message ?? e.Message };
            }
        }
    }
}

/*
 * Answers a connectivity query for the Lighthouse entity type with a one-entry list describing the
 * system fiber: its client id, quantum space and the endpoints it reports. Regular endpoints are
 * tagged as Lighthouse peers with IsP2P false. P2P endpoints carry their own remote entity type,
 * converted by EntityNames.ToSdk, with IsP2P true. The two sets are joined into one list.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.Fiber;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Fiber;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Request = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo.Request;
using Response = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo.Response;

namespace Welbelio.Glow.Firefly.EntityBusHandlers;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class ConnectivityInfo
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static async Task<Response?> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        // A request aimed at any other entity type gets null back, not a response with IsSuccess
        // false.
        if (req.GetEntityType() != "Lighthouse")
            return null;

        var fibers = new List<Response.FiberConnectivityInfo>();

        // System Fiber
        var fiberMQ = Registry.SystemFiberMQ!;
        // The request's IgnoreSelfConnections flag is passed through unchanged. Apart from
        // WhereNotNull on the regular endpoints, this handler filters nothing itself.
        var connectionInfo = fiberMQ.GetConnectionInfo(req.IgnoreSelfConnections);
        // The null-conditional on Endpoints short-circuits the whole chain, so a null Endpoints
        // leaves the property null even when P2P endpoints exist. A null P2PEndpoints falls back
        // to an empty sequence instead. Example: 2 regular and 3 P2P endpoints give 5 entries,
        // with the regular ones first.
        fibers.Add(new Response.FiberConnectivityInfo
        {
            ClientId = connectionInfo.ClientId,
            QuantumSpace = fiberMQ.QuantumSpace,
            ServiceName = "--- System Fiber ---",
            Endpoints = connectionInfo.Endpoints?
                .WhereNotNull()
                .Select(e => new Response.FiberConnectivityInfo.EndpointInfo
                {
                    RemoteEndpoint = e.RemoteEndpoint,
                    RemoteEntityId = e.RemoteEntityId,
                    RemoteEntityType = Glow.SDK.EntityTypes.Lighthouse,
                    IsOpen = e.IsOpen,
                    RTT = e.RTT,
                    IsP2P = false,
                })
                .Concat(connectionInfo.P2PEndpoints?
                    .Select(e => new Response.FiberConnectivityInfo.EndpointInfo
                    {
                        RemoteEndpoint = e.RemoteEndpoint,
                        RemoteEntityId = e.RemoteEntityId,
                        RemoteEntityType = EntityNames.ToSdk(e.RemoteEntityType),
                        IsOpen = e.IsOpen,
                        RTT = e.RTT,
                        IsP2P = true,
                    }) ?? Enumerable.Empty<Response.FiberConnectivityInfo.EndpointInfo>())
                    .ToList(),
        });


        // Success is reported without further checks once the single system fiber entry is built.
        return new()
        {
            IsSuccess = true,
            Fibers = fibers,
        };
    }
}

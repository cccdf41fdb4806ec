/*
 * Asks Registry.AppDistributedFSM for a job from req.Queue, passing the caller's entity id and
 * req.DeploymentId along with the resolved fence and service name. When the registry supplies a
 * ready Response it is returned as is. Otherwise a Response is built from the success flag alone.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.RequestJob;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM;

public static class RequestJob
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();
        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        GlowAppScope scope = req.Scope;

        if (scope == GlowAppScope.Service) { }
        else if (scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        try
        {
            (var isSuccess, var response) = await Registry.AppDistributedFSM.RequestJob(quantumSpaceFence, serviceName, req.Queue, entityId, req.DeploymentId, cancellationToken);
            // A non-null response is used whole, so its IsSuccess can differ from isSuccess. The
            // bare fallback is built only when the registry returns null.
            return response ?? new Response() { IsSuccess = isSuccess };
        }
        catch (Exception ex)
        {
            return new Response() { IsSuccess = false };
        }
    }
}

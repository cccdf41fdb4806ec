/*
 * Forwards a status report to Registry.AppDistributedFSM.SubmitStatus and returns only its boolean
 * outcome. It follows the same steps as the result handler, except that it addresses req.Queue
 * rather than req.Bucket.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitStatus;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM;

public static class SubmitStatus
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();
        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        GlowAppScope scope = req.Scope;

        // Service scope keeps the service name and QuantumSpace scope clears it. Any other scope
        // throws before the try and is not turned into IsSuccess false.
        if (scope == GlowAppScope.Service) { }
        else if (scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        try
        {
            // entityId is read from req.GetEntityId and may be null; it is passed to the registry
            // as is.
            bool isSuccess = await Registry.AppDistributedFSM.SubmitStatus(quantumSpaceFence, serviceName, req.Queue, entityId, req, cancellationToken);
            return new Response() { IsSuccess = isSuccess };
        }
        catch (Exception ex)
        {
            return new Response() { IsSuccess = false };
        }
    }
}

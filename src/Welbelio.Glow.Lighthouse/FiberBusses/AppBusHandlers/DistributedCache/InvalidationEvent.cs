/*
 * Handles a cache invalidation notice by clearing a named distributed cache for the resolved
 * quantum space and scope, and reports how many entries were deleted. Notices whose entity id
 * equals this process's Registry.EntityId are acknowledged without clearing anything. Exceptions
 * from the clear become a failed Response with the exception message.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.InvalidationEvent;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class InvalidationEvent
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        // This return comes before the scope check, so a notice from this same entity succeeds
        // even when its scope is unknown.
        if(entityId == Registry.EntityId)
        {
            return new() { IsSuccess = true };
        }

        if (req.Scope == GlowAppScope.Service) { }
        else if (req.Scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        // The final argument to Clear is true for every sender entity type except "Lighthouse". A
        // notice sent by a Lighthouse entity therefore clears with that flag false.
        try
        {
            (bool isSuccess, string? message, long deleted) = await Registry.AppDistributedCache.Clear(quantumSpaceFence, serviceName, req.CacheName, cancellationToken, entityType != "Lighthouse");
            return new() { IsSuccess = isSuccess, Message = message, Deleted = deleted };
        }
        catch (Exception ex)
        {
            return new() { IsSuccess = false, Message = ex.Message };
        }
    }
}

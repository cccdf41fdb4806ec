/*
 * Increments one keyed value in a named distributed cache by req.ByValue, scoped either to the
 * calling service or to the whole quantum space. The success flag and message from
 * Registry.AppDistributedCache are passed back unchanged. Any exception from that call becomes a
 * failed Response carrying the exception message.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Increment;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class Increment
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        // Service scope keeps the caller's service name, and QuantumSpace scope clears it so the
        // cache call is made with a null service name. Any other scope throws before the try
        // block, so it reaches the bus caller as an exception, not as IsSuccess false.
        if (req.Scope == GlowAppScope.Service) { }
        else if (req.Scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        try
        {
            (bool isSuccess, string? message) = await Registry.AppDistributedCache.Increment(quantumSpaceFence, serviceName, req.CacheName, req.Key, req.ByValue, cancellationToken);
            return new() { IsSuccess = isSuccess, Message = message };
        }
        catch (Exception ex)
        {
            return new() { IsSuccess = false, Message = ex.Message };
        }
    }
}

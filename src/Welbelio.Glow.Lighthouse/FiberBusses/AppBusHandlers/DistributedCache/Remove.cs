/*
 * Deletes one key from a named distributed cache in the resolved quantum space. It returns the
 * success flag, message and removed result from Registry.AppDistributedCache, and exceptions from
 * that call become a failed Response.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Remove;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class Remove
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();
        // Scope is copied to a local before the fence fallback; only the service-name choice below
        // depends on it.
        GlowAppScope scope = req.Scope;

        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        // QuantumSpace scope drops the service name. An unknown scope throws outside the try, so
        // the caller sees an exception instead of IsSuccess false.
        if (scope == GlowAppScope.Service) { }
        else if (scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        try
        {
            (bool isSuccess, string? message, var removed) = await Registry.AppDistributedCache.Remove(quantumSpaceFence, serviceName, req.CacheName, req.Key, cancellationToken);
            return new() { IsSuccess = isSuccess, Message = message, Removed = removed };
        }
        catch (Exception ex)
        {
            return new() { IsSuccess = false, Message = ex.Message };
        }
    }
}

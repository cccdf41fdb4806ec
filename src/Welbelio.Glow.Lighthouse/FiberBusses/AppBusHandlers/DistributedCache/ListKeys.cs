/*
 * Returns one page of keys from a named distributed cache. req.StartId and req.Count are passed
 * through as the paging inputs, and the handler returns the keys plus the NextId that
 * Registry.AppDistributedCache reports. Service scope keeps the caller's service name,
 * QuantumSpace scope drops it, and any other scope throws before the try.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.ListKeys;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class ListKeys
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        if (req.Scope == GlowAppScope.Service) { }
        else if (req.Scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        // If listing throws, the handler returns a failed Response with the exception message, and
        // Keys and NextId are left unset.
        try
        {
            (bool isSuccess, string? message, var keys, long nextId) = await Registry.AppDistributedCache.ListKeys(quantumSpaceFence, serviceName, req.CacheName, req.StartId, req.Count, cancellationToken);
            return new() { IsSuccess = isSuccess, Message = message, Keys = keys, NextId = nextId };
        }
        catch (Exception ex)
        {
            return new() { IsSuccess = false, Message = ex.Message };
        }
    }
}

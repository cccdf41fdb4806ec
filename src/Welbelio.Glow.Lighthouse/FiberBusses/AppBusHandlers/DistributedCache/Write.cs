/*
 * Adds or updates one entry in a named distributed cache. It returns the store's success flag,
 * must-invalidate flag and message, and echoes the entry's Id and Timestamp. The scope is read
 * from req.Entry.Scope rather than from a request-level Scope.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Write;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class Write
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        GlowAppScope scope = req.Entry.Scope;

        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        // Service scope keeps the service name and QuantumSpace scope clears it. Any other scope
        // throws before the try, so it is not turned into a failed Response.
        if (scope == GlowAppScope.Service) { }
        else if (scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        try
        {
            (bool isSuccess, bool mustInvalidate, string? message) = await Registry.AppDistributedCache.AddOrUpdate(quantumSpaceFence, serviceName, req.CacheName, req.Entry, cancellationToken);
            // Id and Timestamp are read from req.Entry after AddOrUpdate returns, so any values
            // the store set on that object are the ones the caller receives.
            return new() { IsSuccess = isSuccess, MustInvalidate = mustInvalidate, Message = message, Id = req.Entry.Id, Timestamp = req.Entry.Timestamp };
        }
        catch (Exception ex)
        {
            // On an exception, Id, Timestamp and MustInvalidate stay unset and only the message
            // explains the failure.
            return new() { IsSuccess = false, Message = ex.Message };
        }
    }
}

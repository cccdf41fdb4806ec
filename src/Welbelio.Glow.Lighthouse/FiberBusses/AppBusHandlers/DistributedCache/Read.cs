/*
 * Serves an app-bus cache read by taking the quantum space fence and service name from the
 * request, calling Registry.AppDistributedCache.Read once, and copying its success flag, message
 * and entry into a Response. Exceptions from that call become a failed Response instead of
 * propagating.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Read;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

/// <summary>
/// Reads one cache entry by key. Entry may come back null.
/// </summary>
public static class Read
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        // A zero fence falls back to the request's own QuantumSpaceId, so fence 0 with
        // QuantumSpaceId 42 reads from space 42.
        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        // QuantumSpace scope drops the service name. Unknown scopes throw outside the try.
        if (req.Scope == GlowAppScope.Service) { }
        else if (req.Scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        // The Touch flag is passed to the cache as a plain bool.
        try
        {
            (bool isSuccess, string? message, CacheEntry? entry) = await Registry.AppDistributedCache.Read(quantumSpaceFence, serviceName, req.CacheName, req.Key, req.Flags.HasFlag(Request.eFlags.Touch), cancellationToken);
            return new() { IsSuccess = isSuccess, Message = message, Entry = entry };
        }
        catch (Exception ex)
        {
            // Entry is left unset here, and only the exception message reaches the caller.
            return new() { IsSuccess = false, Message = ex.Message };
        }
    }
}

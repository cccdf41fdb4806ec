/*
 * Batch form of the single-entry timestamp lookup. It resolves the quantum space the same way,
 * using the fence or QuantumSpaceId when the fence is 0. It returns the (Id, Timestamp) pairs that
 * Registry.AppDistributedCache gives for req.EntryIds.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamps;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class GetTimestamps
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();

        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        // A null id list still counts as success, and the cache is never called. The response then
        // leaves Timestamps at its default, so callers cannot tell it apart from an empty result
        // by IsSuccess alone.
        if (req.EntryIds == null)
        {
            return new() { IsSuccess = true, };
        }

        List<(long Id, long Timestamp)> timestamps = await Registry.AppDistributedCache.GetTimestamps(quantumSpaceFence, req.EntryIds, cancellationToken);
        
        return new Response { IsSuccess = true, Timestamps = timestamps };
    }
}

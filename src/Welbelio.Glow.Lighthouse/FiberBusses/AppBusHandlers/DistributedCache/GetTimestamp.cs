/*
 * Answers a distributed-cache timestamp lookup for one entry. It returns the timestamp that
 * Registry.AppDistributedCache reports for req.EntryId in the quantum space taken from the
 * request's fence value.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamp;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class GetTimestamp
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        long quantumSpaceFence = req.GetQuantumSpaceFence();

        // A fence of 0 falls back to the request's own QuantumSpaceId. For example, fence 0 with
        // QuantumSpaceId 42 queries space 42, while fence 7 queries 7.
        if (quantumSpaceFence == 0) quantumSpaceFence = req.QuantumSpaceId;

        long timestamp = await Registry.AppDistributedCache.GetTimestamp(quantumSpaceFence, req.EntryId, cancellationToken);

        // There is no try block, so an exception from the cache call reaches the bus caller as an
        // exception rather than a failed Response.
        return new Response { IsSuccess = true, Timestamp = timestamp };
    }
}

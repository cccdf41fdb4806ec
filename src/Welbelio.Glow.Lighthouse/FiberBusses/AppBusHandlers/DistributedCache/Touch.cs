/*
 * Touches distributed-cache entries in three independent batches: by entry id, by key in service
 * scope, and by key in quantum-space scope. Each batch is skipped when its list is null. Every
 * Touch call has its own try with an empty catch, so one failing call does not stop the later
 * ones, and the handler always reports IsSuccess true. The scope comes from which list a key is
 * in, not from a request-level Scope.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Touch;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedCache;

public static class Touch
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();

        // Resolved like the fence in the other cache handlers: the fence first, then
        // QuantumSpaceId when the fence is 0.
        long quantumSpaceId = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        if (quantumSpaceId == 0) quantumSpaceId = req.QuantumSpaceId;

        if (req.EntryIdsToTouch != null)
        {
            // Ids are touched one at a time, in list order, and a failure on one id moves on to
            // the next.
            foreach (long entryId in req.EntryIdsToTouch)
            {
                try
                {
                    await Registry.AppDistributedCache.Touch(quantumSpaceId, entryId, cancellationToken);
                }
                catch
                {
                }
            }
        }

        if (req.EntryKeysToTouch_ServiceScope != null)
        {
            try
            {
                await Registry.AppDistributedCache.Touch(quantumSpaceId, serviceName, req.CacheName, req.EntryKeysToTouch_ServiceScope, cancellationToken);
            }
            catch
            {
            }
        }

        if (req.EntryKeysToTouch_QuantumSpaceScope != null)
        {
            try
            {
                // The quantum-space batch passes null as the service name, just as QuantumSpace
                // scope does in the other handlers.
                await Registry.AppDistributedCache.Touch(quantumSpaceId, null, req.CacheName, req.EntryKeysToTouch_QuantumSpaceScope, cancellationToken);
            }
            catch
            {
            }
        }

        return new() { IsSuccess = true };
    }
}

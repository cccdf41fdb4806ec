/*
 * Applies a state change to a distributed FSM in req.Bucket by passing the whole request to
 * Registry.AppDistributedFSM.SetStateAsync. It returns the previous user state id and the new
 * state id that call reports. Scope handling matches the other FSM handlers, and registry
 * exceptions become a failed Response with the message.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SetFsmState;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM;

public static class SetFsmState
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();
        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        GlowAppScope scope = req.Scope;

        if (scope == GlowAppScope.Service) { }
        else if (scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        // The whole request object is handed on. This handler itself supplies only the fence, the
        // service name after scope resolution, and the bucket.
        try
        {
            (var IsSuccess, var message, int fromUserStateId, long newStateId) = await Registry.AppDistributedFSM.SetStateAsync(quantumSpaceFence, serviceName, req.Bucket, req, cancellationToken);
            return new Response() { IsSuccess = IsSuccess, Message = message, FromUserStateId = fromUserStateId, NewStateId = newStateId,  };
        }
        catch (Exception ex)
        {
            // FromUserStateId and NewStateId are left unset on failure, so callers should check
            // IsSuccess before reading them.
            return new Response() { IsSuccess = false, Message = ex.Message,  };
        }
    }
}

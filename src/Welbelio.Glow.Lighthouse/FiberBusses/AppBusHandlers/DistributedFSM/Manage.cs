/*
 * Maps an enable, disable, pause or continue command for a distributed FSM bucket onto
 * Registry.AppDistributedFSM. Enable and Disable share DisableEnable, passing true and false.
 * Pause and Continue share PauseContinue, passing false and true. Unlike the cache handlers, the
 * fence value is used as read, with no fallback to QuantumSpaceId when it is 0.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Manage;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM;

public static class Manage
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();
        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        GlowAppScope scope = req.Scope;
        Request.Actions action = req.Action;

        // Service scope keeps the service name and QuantumSpace scope drops it. Any other scope
        // throws before the try, so it reaches the caller as an exception rather than a failed
        // Response.
        if (scope == GlowAppScope.Service) { }
        else if (scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        try
        {
            // In both shared calls the flag is true for the resuming action: Enable passes true to
            // DisableEnable and Continue passes true to PauseContinue. Swapping a flag would
            // invert the command.
            if (action == Request.Actions.Enable)
            {
                (var IsSuccess, var message) = await Registry.AppDistributedFSM.DisableEnable(quantumSpaceFence, serviceName, req.Bucket, true, cancellationToken);
                return new Response() { IsSuccess = IsSuccess, Message = message,  };
            }
            else if (action == Request.Actions.Disable)
            {
                (var IsSuccess, var message) = await Registry.AppDistributedFSM.DisableEnable(quantumSpaceFence, serviceName, req.Bucket, false, cancellationToken);
                return new Response() { IsSuccess = IsSuccess, Message = message,  };
            }
            else if (action == Request.Actions.Pause)
            {
                (var IsSuccess, var message) = await Registry.AppDistributedFSM.PauseContinue(quantumSpaceFence, serviceName, req.Bucket, false, cancellationToken);
                return new Response() { IsSuccess = IsSuccess, Message = message,  };
            }
            else if (action == Request.Actions.Continue)
            {
                (var IsSuccess, var message) = await Registry.AppDistributedFSM.PauseContinue(quantumSpaceFence, serviceName, req.Bucket, true, cancellationToken);
                return new Response() { IsSuccess = IsSuccess, Message = message,  };
            }
            // Reached only for an action outside the four handled values. It is reported as a
            // failure rather than thrown.
            return new Response() { IsSuccess = false, Message = "Unknown action" };
        }
        catch (Exception ex)
        {
            // Exceptions from the FSM registry become a failed Response carrying the exception
            // message.
            return new Response() { IsSuccess = false, Message = ex.Message, };
        }
    }
}

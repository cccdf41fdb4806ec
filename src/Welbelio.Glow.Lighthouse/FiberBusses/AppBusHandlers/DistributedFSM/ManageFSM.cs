/*
 * Carries out a delete or cancel on one FSM, identified by req.FsmId within req.Bucket, through
 * Registry.AppDistributedFSM. Service scope keeps the caller's service name and QuantumSpace sends
 * null. Other scopes throw before the try, and the fence is passed through as read, including 0.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.ManageFsm;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM;

public static class ManageFSM
{
    public static async Task<Response> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        string? entityId = req.GetEntityId();
        string? entityType = req.GetEntityType();
        long quantumSpaceFence = req.GetQuantumSpaceFence();
        string? serviceName = req.GetServiceName();

        GlowAppScope scope = req.Scope;
        Request.Actions action = req.Action;

        if (scope == GlowAppScope.Service) { }
        else if (scope == GlowAppScope.QuantumSpace) { serviceName = null; }
        else throw new Exception("Unknown scope");

        try
        {
            // Delete also returns an FSM id, which goes back to the caller in ResultData_Long.
            // Cancel returns only a flag and a message, so ResultData_Long stays unset for it.
            if (action == Request.Actions.Delete)
            {
                (var IsSuccess, var message, var fsmId) = await Registry.AppDistributedFSM.DeleteFSM(quantumSpaceFence, serviceName, req.Bucket, req.FsmId, cancellationToken);
                return new Response() { IsSuccess = IsSuccess, Message = message, ResultData_Long = fsmId,  };
            }
            else if (action == Request.Actions.Cancel)
            {
                (var IsSuccess, var message) = await Registry.AppDistributedFSM.Cancel(quantumSpaceFence, serviceName, req.Bucket, req.FsmId, cancellationToken);
                return new Response() { IsSuccess = IsSuccess, Message = message,  };
            }
            // Any action other than Delete or Cancel gives a failed Response with "Unknown action"
            // instead of an exception.
            return new Response() { IsSuccess = false, Message = "Unknown action" };
        }
        catch (Exception ex)
        {
            // Registry exceptions are caught here and returned with their message.
            return new Response() { IsSuccess = false, Message = ex.Message, };
        }
    }
}

/*
 * Carries out queue control commands for a distributed job queue. It settles the scope in the same
 * way as the other job handlers, then maps each action onto one of two Registry.AppDistributedJobs
 * calls. Each call takes a boolean target state and returns a success flag and a message, which
 * are copied into the response unchanged. Exceptions from those calls become failed responses that
 * carry the exception message.
 */
namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;
public static class Manage
{
    public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request req, System.Threading.CancellationToken cancellationToken)
    {
        var entityId = req.GetEntityId();
        var entityType = req.GetEntityType();
        var quantumSpaceFence = req.GetQuantumSpaceFence();
        var unitName = req.GetServiceName();

        var scope = req.Scope;
        var action = req.Action;

        // The scope check sits outside the try, so an unknown scope throws to the caller rather
        // than producing a failed response. System scope passes a null service name to the
        // registry.
        if (scope != Welbelio.Glow.SDK.GlowAppScope.Service)
        {
            if (scope == Welbelio.Glow.SDK.GlowAppScope.System)
                unitName = null;
            else
                throw new Exception("Unknown scope");
        }

        try
        {
            // Enable and Disable share DisableEnable, and Pause and Continue share PauseContinue.
            // The boolean is true for the resuming action (Enable, Continue) and false for the
            // stopping one (Disable, Pause).
            if (action == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request.Actions.Enable)
            {
                var r = await Registry.AppDistributedJobs.DisableEnable(quantumSpaceFence, unitName, req.Queue, true, cancellationToken: cancellationToken);
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response()
                {
                    IsSuccess = r.success,
                    Message = r.message,
                };
            }
            else if (action == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request.Actions.Disable)
            {
                var r = await Registry.AppDistributedJobs.DisableEnable(quantumSpaceFence, unitName, req.Queue, false, cancellationToken: cancellationToken);
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response()
                {
                    IsSuccess = r.success,
                    Message = r.message,
                };
            }
            else if (action == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request.Actions.Pause)
            {
                var r = await Registry.AppDistributedJobs.PauseContinue(quantumSpaceFence, unitName, req.Queue, false, cancellationToken: cancellationToken);
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response()
                {
                    IsSuccess = r.success,
                    Message = r.message,
                };
            }
            else if (action == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request.Actions.Continue)
            {
                var r = await Registry.AppDistributedJobs.PauseContinue(quantumSpaceFence, unitName, req.Queue, true, cancellationToken: cancellationToken);
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response()
                {
                    IsSuccess = r.success,
                    Message = r.message,
                };
            }

            // An action that matches none of the four branches makes no registry call.
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response()
            {
                IsSuccess = false,
                Message = "Unknown action",
            };
        }
        catch (Exception ex)
        {
            // Unlike the listing handler, this handler passes the exception text back to the
            // caller in Message.
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response()
            {
                IsSuccess = false,
                Message = ex.Message,
            };
        }
    }
}

/*
 * Records the outcome of a job run by the calling entity. After settling the scope, it passes the
 * whole request to Registry.AppDistributedJobs.SubmitResult together with the queue and the
 * caller's entity id, and reports back only whether that call succeeded.
 */
namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;
public static class SubmitResult
{
    public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult.Request req, System.Threading.CancellationToken cancellationToken)
    {
        var entityId = req.GetEntityId();
        var entityType = req.GetEntityType();
        var quantumSpaceFence = req.GetQuantumSpaceFence();
        var unitName = req.GetServiceName();

        var scope = req.Scope;

        if (scope != Welbelio.Glow.SDK.GlowAppScope.Service)
        {
            if (scope == Welbelio.Glow.SDK.GlowAppScope.System)
                unitName = null;
            else
                throw new Exception("Unknown scope");
        }

        try
        {
            // The entire request object is forwarded, so the registry reads the result fields from
            // it directly. An exception is reported only as IsSuccess false.
            var success = await Registry.AppDistributedJobs.SubmitResult(quantumSpaceFence, unitName, req.Queue, entityId, req, cancellationToken);
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult.Response()
            {
                IsSuccess = success
            };
        }
        catch
        {
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult.Response()
            {
                IsSuccess = false,
            };
        }
    }
}

/*
 * Hands a job from a distributed queue to the calling entity. After settling the scope, it
 * forwards the queue, the caller's entity id and the requested deployment to
 * Registry.AppDistributedJobs.RequestJob and wraps the returned success flag and job in the
 * response.
 */
namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;
public static class RequestJob
{
    public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob.Request req, System.Threading.CancellationToken cancellationToken)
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
            // The caller's entity id is passed as the requester. Any exception becomes IsSuccess
            // false with no job, while an unknown scope throws earlier, outside the try.
            var (success, job) = await Registry.AppDistributedJobs.RequestJob(quantumSpaceFence, unitName, req.Queue, entityId, req.DeploymentId, cancellationToken);
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob.Response()
            {
                IsSuccess = success,
                Job = job,
            };
        }
        catch
        {
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob.Response()
            {
                IsSuccess = false,
            };
        }
    }
}

/*
 * Queues a job on the Lighthouse distributed job registry for an app or for one of its services,
 * and reports the outcome, including the new job id, as an Add response.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;

public static class Add
{
    public static async Task<Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add.Response> Handle(IFiber fiber, Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add.Request req, CancellationToken cancellationToken)
    {
        var ownerEntityId = req.GetEntityId();
        var ownerEntityType = req.GetEntityType();
        var quantumSpaceFence = req.GetQuantumSpaceFence();
        var serviceName = req.GetServiceName();
        var scope = req.Scope;

        // Service scope keeps the request's service name, so the job belongs to that service. App
        // scope clears it to null, so the job is shared app-wide. Any other scope throws before
        // the try, so it reaches the caller as an exception rather than as a failed response.
        if (scope == SDK.GlowAppScope.Service)
            // no need to do anything here, it's the default
        { }
        else
        if (scope == SDK.GlowAppScope.App)
            serviceName = null;
        else
            throw new Exception("Unknown scope");

        try
        {
            var (isSuccess, message, jobId) = await Registry.AppDistributedJobs.Add(quantumSpaceFence, serviceName, req.Queue, req.Job, req.RunAt, cancellationToken);
            
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add.Response
            {
                IsSuccess = isSuccess,
                Message = message,
                JobId = jobId
            };
        } 
        catch (Exception ex)
        {
            // Registry errors become a failed response carrying the exception message, with JobId
            // left at its default.
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add.Response
            {
                IsSuccess = false,
                Message = ex.Message
            };
        }
    }
}

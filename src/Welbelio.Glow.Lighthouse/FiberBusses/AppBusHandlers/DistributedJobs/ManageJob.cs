/*
 * Carries out one management action on one job. The service name is settled by scope first, then
 * the action selects one registry call addressed by fence, service name, queue and JobId. That
 * call's success flag and message become the response. Exceptions from the registry calls turn
 * into failed responses, but an unknown scope throws to the caller.
 */
namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;
/// <summary>
/// Deletes, cancels or runs a single job, addressed by queue and JobId.
/// </summary>
public static class ManageJob
{
    public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request req, System.Threading.CancellationToken cancellationToken)
    {
        var entityId = req.GetEntityId();
        var entityType = req.GetEntityType();
        var quantumSpaceFence = req.GetQuantumSpaceFence();
        // Every registry call below gets this service name, unless System scope replaces it with
        // null.
        var unitName = req.GetServiceName();

        var scope = req.Scope;
        // The action picks exactly one registry call, and each of the three branches returns, so
        // only other action values reach the final return.
        var action = req.Action;

        // System scope drops the service name; any other non-Service scope throws before the try.
        if (scope != Welbelio.Glow.SDK.GlowAppScope.Service)
        {
            if (scope == Welbelio.Glow.SDK.GlowAppScope.System)
                unitName = null;
            else
                throw new Exception("Unknown scope");
        }

        try
        {
            if (action == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request.Actions.Delete)
            {
                // Only Delete returns the registry's numeric result, in ResultData_Long. Cancel
                // and Run leave it unset.
                var r = await Registry.AppDistributedJobs.DeleteJob(quantumSpaceFence, unitName, req.Queue, req.JobId, cancellationToken: cancellationToken);
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response()
                {
                    IsSuccess = r.success,
                    Message = r.message,
                    ResultData_Long = r.result,
                };
            }
            else if (action == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request.Actions.Cancel)
            {
                // Cancel is addressed the same way as Delete, and its success flag and message are
                // copied unchanged into the response.
                var r = await Registry.AppDistributedJobs.Cancel(quantumSpaceFence, unitName, req.Queue, req.JobId, cancellationToken: cancellationToken);
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response()
                {
                    IsSuccess = r.success,
                    Message = r.message,
                };
            }
            else if (action == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request.Actions.ReRun)
            {
                // ReRun maps to the registry's RunJob, addressed by the same fence, service name,
                // queue and JobId.
                var r = await Registry.AppDistributedJobs.RunJob(quantumSpaceFence, unitName, req.Queue, req.JobId, cancellationToken: cancellationToken);
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response()
                {
                    IsSuccess = r.success,
                    Message = r.message,
                };
            }

            // An unrecognised action is reported as a failed response rather than thrown.
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response()
            {
                IsSuccess = false,
                Message = "Unknown action",
            };
        }
        catch (Exception ex)
        {
            // Exceptions become a failed response carrying the exception message.
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response()
            {
                IsSuccess = false,
                Message = ex.Message,
            };
        }
    }
}

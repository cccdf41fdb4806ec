/*
 * Fetches one job for an app bus request by passing the space fence, queue and job id to the job
 * registry. The service name is kept for SERVICE scope and cleared for GLOBAL scope. The
 * registry's success flag and job are returned as they are, and any exception during the lookup
 * becomes IsSuccess false.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using JobMessages = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;

public static class GetJob
{
    public static async Task<JobMessages.GetJob.Response> Handle
    (
		IFiber fiber,

		JobMessages.GetJob.Request? req,
		CancellationToken cancellationToken
    )
    {
		_ = req!.GetEntityId();
		_ = req!.GetEntityType();
		long quantumSpaceFence = req!.GetQuantumSpaceFence();
		string? serviceName = req!.GetServiceName();

		// An unknown scope throws before the try block, so the caller gets the exception itself
		// rather than a failure response.
		switch (req.Scope)
		{
			case GlowAppScope.SERVICE:
				{
					break;
				}
			case GlowAppScope.GLOBAL:
				{
					// As in Add/RequestJob: only the space-wide (GLOBAL) scope clears the service name before the lookup.
					serviceName = null;
					break;
				}
			default:
				{
					throw new Exception("Unknown scope");
				}
		}

		try
		{
			var (isSuccess, _, job) =
				await Registry
				.AppDistributedJobs
				.GetJob(quantumSpaceFence, serviceName, req.Queue, req.JobId, cancellationToken);

			return new JobMessages.GetJob.Response
			{
				IsSuccess = isSuccess,

				Job = job
			};
		}
		catch
		{
			return new JobMessages.GetJob.Response()
			{
				IsSuccess = false
			};
		}
    }
}

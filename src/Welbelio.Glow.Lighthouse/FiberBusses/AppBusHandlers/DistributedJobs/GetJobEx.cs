/*
 * Returns one job the way GetJob does, then adds its state, timing, status, failure and assignment
 * details read from the app data database. Payloads are dropped when the request asks for that.
 * The extra fields are filled only when the space's slot is known and the job's row is found;
 * otherwise the response carries just the job. Any exception inside the try block yields IsSuccess
 * false.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using JobMessages = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;

public static class GetJobEx
{
	public static async Task<JobMessages.GetJobEx.Response> Handle
	(
		IFiber fiber,

		JobMessages.GetJobEx.Request? req,
		CancellationToken cancellationToken
	)
	{
		_ = req!.GetEntityId();
		_ = req!.GetEntityType();
		long quantumSpaceId = req!.GetQuantumSpaceFence();
		string? serviceName = req!.GetServiceName();

		switch (req.Scope)
		{
			case GlowAppScope.SERVICE:
			{
					break;
			}
			case GlowAppScope.GLOBAL:
			{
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
				.GetJob(quantumSpaceId, serviceName, req.Queue, req.JobId, cancellationToken);

			// A missing job returns early with the registry's success flag and neither job nor
			// details.
			if (job is null)
			{
				return new JobMessages.GetJobEx.Response()
				{
					IsSuccess = isSuccess
				};
			}

			// Only an explicit false clears both payloads, and they are cleared on the job object
			// that goes into the response.
			if (req.LoadDataPayload is false)
			{
				job.RequestData = null;
				job.ResultData = null;
			}

			var ret = new JobMessages.GetJobEx.Response()
			{
				IsSuccess = isSuccess,
				Job = job
			};

			// The slot comes from the space registry; if the space is not found there, the
			// database read is skipped and the detail fields stay unset.
			int? qsSlotId = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceId, null)?.SlotId;
			if (qsSlotId.HasValue is true)
			{
				await using dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
				AppJob? job_db =
					await db
					.GetAppJobs(qsSlotId.Value)
					.Where(j => j.Id == job.Id)
					.FirstOrDefaultAsync();

				if (job_db is not null)
				{
					ret.State = job_db.State;
					// ExecutionTimeMS holds milliseconds, so 1500 becomes a span of 1.5 seconds.
					ret.ExecutionTime = TimeSpan.FromMilliseconds(job_db.ExecutionTimeMS);
					ret.StatusPercentage = job_db.StatusPercentage;
					ret.StatusMessage = job_db.StatusMessage;
					ret.Failures = job_db.Failures;
					ret.FailureMessage = job_db.FailureMessage;
					ret.FailureException = job_db.FailureException;
					ret.AssignedToEntity = job_db.AssignedToEntity;
					// Stored tick counts become UTC DateTime values, and a null timeout stays
					// null.
					ret.AssignmentTimeoutAt = job_db.AssignmentTimeoutAtTicks is not null ? new DateTime(job_db.AssignmentTimeoutAtTicks.Value, DateTimeKind.Utc) : null;

					ret.AddedAt = new DateTime(job_db.AddedAtTicks, DateTimeKind.Utc);
					ret.EditAt = new DateTime(job_db.EditAtTicks, DateTimeKind.Utc);
				}
			}

			return ret;
		}
		catch
		{
			return new JobMessages.GetJobEx.Response()
			{
				IsSuccess = false
			};
		}
	}
}

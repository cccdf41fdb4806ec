/*
 * Returns the current state of requested jobs in one queue of this channel's quantum space. It
 * checks the list permission, then requires a job list and a slot id. It confirms the queue
 * belongs to this quantum space in that slot before returning each found job's id and state.
 * Failures, including denied permission, come back as an unsuccessful response rather than an
 * exception.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using GetJobStates = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJobStates;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
		#region AppJobs

		#region GetJobStates
		async Task<GetJobStates.Response> handle_qSpace_App_AppJobs_GetJobStates(GetJobStates.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppJobPermissions.List);

				var _qSpaceId = qSpaceId;

				await using (dbAppDataSchemaContext db = Registry.DB_AppData.GetDB())
				{
					var queueId = req.QueueId;

					if (req.Jobs == null)
						return new GetJobStates.Response()
						{
							IsSuccess = false,
							Message = $"No jobs specified"
						};

					if (qSpace.SlotId == null)
						return new GetJobStates.Response()
						{
							IsSuccess = false,
							Message = $"No slot id for qspace"
						};

					var slotId = qSpace.SlotId!.Value;

					// Without this ownership check, a queue id from another quantum space would
					// expose its job states.
					if (!await db.GetAppJobQueues(slotId).AnyAsync(c => c.QuantumSpaceId == _qSpaceId && c.Id == queueId))
						return new GetJobStates.Response()
						{
							IsSuccess = false,
							Message = $"Queue not found in Quantum Space"
						};


					var jobIds = req.Jobs;

					// Requested ids not in this queue are left out, and duplicate ids yield one
					// entry each, so States can be shorter than Jobs; an empty list succeeds with
					// no states.
					var jobs = await db.GetAppJobs(slotId)
						.Where(c => c.QueueId == queueId && jobIds.Contains(c.Id))
						.Select(c => new GetJobStates.Response.AppJobQueueEntryDescriptor()
						{
							JobId = c.Id,
							State = c.State
						})
						.ToListAsync(cancellationToken);

					return new GetJobStates.Response()
					{
						IsSuccess = true,
						States = jobs
					};
				}
			}
			catch (Exception ex)
			{
				// A permission denial is an expected outcome, so only other exceptions are passed
				// to Assert.
				if(ex is not PermissionDeniedException)
					ex.Assert();

				// When an inner exception exists, its message is preferred over the outer one.
				return new GetJobStates.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message
				};
			}
		}
		#endregion
		#endregion
    }
}

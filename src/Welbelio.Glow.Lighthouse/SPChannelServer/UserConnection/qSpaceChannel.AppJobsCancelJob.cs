/*
 * Cancels one job in an app job queue of the channel's quantum space. After a permission check it
 * finds the queue by id within the space's slot, then asks the distributed job registry to cancel
 * the job by service name, queue name and job id. A timeline entry is recorded only after a
 * successful cancel, and any thrown exception becomes a failed response.
 */
using Welbelio.SPChannel.Messages;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using Welbelio.Glow.SDK;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using EFCoreSecondLevelCacheInterceptor;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.ExpressionParser;
using System.Linq;
using System.Data;
using CancelJob = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    using Timeline = Welbelio.Glow.API.Internal.Lighthouse.Timeline;
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		async Task<CancelJob.Response> handle_qSpace_App_AppJobs_CancelJob(CancelJob.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Throws PermissionDeniedException on missing edit rights; the outer catch sets
				// IsPermissionDenied from it.
				await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.Edit);
				var qSpaceId = this.qSpaceId;

				// Declared outside the inner try so the finally block can dispose the context once
				// it was obtained.
				dbAppDataSchemaContext? db_AppData = null;
				try
				{
					db_AppData = Registry.DB_AppData.GetDB();
					var queueId = req.QueueId;

					// Queues are read per slot, so without a slot id no lookup is possible.
					if (!qSpace.SlotId.HasValue)
						return new CancelJob.Response()
						{
							IsSuccess = false,
							Message = "No slot id for qspace",
						};

					var slotId = qSpace.SlotId.Value;

					var queue = await db_AppData.GetAppJobQueues(slotId)
								.Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId)
								.Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope })
								.Cacheable(default, TimeSpan.FromMilliseconds(25))
								.FirstOrDefaultAsync(cancellationToken);
					if (queue is null)
						return new CancelJob.Response()
						{
							IsSuccess = false,
							Message = "Queue not found",
						};

					var result = await Registry.AppDistributedJobs.Cancel(qSpaceId, queue.ServiceName, queue.QueueName, req.JobId, cancellationToken);

					// A null message from the registry falls back to the generic text.
					if (!result.success)
						return new CancelJob.Response()
						{
							IsSuccess = false,
							Message = result.message ?? "Failed to cancel job"
						};

					await Helpers.SubmitTimelineEntry(qSpaceId, User.Id, Timeline.eMessages.user_canceled_appjob)
					.WithValue_User("user", User)
					.WithValue_QuantumSpace("qspace", qSpace)
					.WithValue("queue", $"{(queue.ServiceName is null ? null : queue.ServiceName + ":")}{queue.QueueName}")
					.WithValue("appJob", req.JobId.ToStringInvariant())
					.ForDeploymentId(qSpace.DeploymentId)
					.SubmitAsync(Registry.DB_Master);

					return new CancelJob.Response()
					{
						IsSuccess = true,
					};
				}
				finally
				{
					if (db_AppData is not null)
						await db_AppData.DisposeAsync();
				}
			}
			catch (Exception ex)
			{
				// Denied permissions are expected, so only other exceptions hit the debug
				// assertion.
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex);
				return new CancelJob.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message,
				};
			}
		}
	}
}

using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using ReRunJob = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ReRunJob;
using Purge = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
    using Timeline = Welbelio.Glow.API.Internal.Lighthouse.Timeline;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
	async Task<ReRunJob.Response> handle_qSpace_App_AppJobs_ReRunJob(ReRunJob.Request req, CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.Edit);

			var __qSpaceId = qSpaceId;

			await using var appDataDB = Registry.DB_AppData.GetDB();

			var queueId = req.QueueId;

			if (!qSpace.SlotId.HasValue)
			{
				return new()
				{
					IsSuccess = false,
					Message = "No slot id for qspace",
				};
			}

			var slotId = qSpace.SlotId.Value;

			var queueInfo =
				await appDataDB
						.GetAppJobQueues(slotId)
						.Where(e => e.QuantumSpaceId == __qSpaceId && e.Id == queueId)
						.Select(e =>
							new
							{
								e.ServiceName,
								QueueName = e.Name,
								e.Scope,
							}
						)
						.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
						.FirstOrDefaultAsync(cancellationToken);

			if (queueInfo is null)
			{
				return new()
				{
					IsSuccess = false,
					Message = "Queue not found",
				};
			}

			var runResult = await Registry.AppDistributedJobs.RunJob(qSpaceId, queueInfo.ServiceName, queueInfo.QueueName, req.JobId, cancellationToken);

			// A failed run returns the job system's error and records no audit entry.
			if (!runResult.IsSuccess)
			{
				return new()
				{
					IsSuccess = false,
					Message = runResult.ErrMsg
				};
			}

			// Unlike the purge entry, this one is also tied to the space's deployment.
			await Helpers
						.SubmitTimelineEntry(
							qSpaceId: __qSpaceId,
							actorUserId: User.Id,

							eventMessage: Timeline.eMessages.user_rerun_appjob
						)
						.WithValue_User("user", User)
						.WithValue_QuantumSpace("qspace", qSpace)
						.WithValue("queue", $"{(queueInfo.ServiceName is not null ? $"{queueInfo.ServiceName}:" : null)}{queueInfo.QueueName}")
						.WithValue("appJob", ((object)req.JobId).ToStringInvariant())
						.ForDeploymentId(qSpace.DeploymentId)
						.SubmitAsync(Registry.DB_Master);

			return new()
			{
				IsSuccess = true,
			};
		}
		catch (Exception ex)
		{
			if (ex is not PermissionDeniedException)
				Welbelio.DebugEx.Assert(ex);
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
}

/*
 * Pauses or resumes one app job queue for the current qSpace, answering with a success flag and
 * message rather than throwing. The caller must hold edit permission on app jobs, and the qSpace
 * must have a slot id. The queue is looked up by id in that slot's app data, and its service and
 * normalized name are passed to the distributed job system. Only when that call succeeds is a
 * paused or resumed entry written to the timeline. Any exception becomes a failure response.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using AppJobs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		#region App.AppJobs

		async Task<AppJobs.PauseContinue.Response> handle_qSpace_App_AppJobs_PauseContinue(AppJobs.PauseContinue.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// If this throws, the catch builds the reply; a PermissionDeniedException sets
				// IsPermissionDenied.
				await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.Edit);

				var qSpaceId = this.qSpaceId;

				await using var DB_AppData = Registry.DB_AppData.GetDB();

				long queueId = req.QueueId;
				bool cont	   = req.Continue;

				#region Get Queue

				if(!this.qSpace.SlotId.HasValue)
				{
					return new()
					{
						IsSuccess = false,
						Message = "No slot id for qspace",
					};
				}

				int slotId = this.qSpace.SlotId.Value;
				// Filtering on both qSpace and id means a queue id belonging to another qSpace
				// reads as not found; the 25 ms absolute cache only absorbs rapid repeats.
				var queue  = await DB_AppData.GetAppJobQueues(slotId)
											.Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId)
											.Select(e => new { e.ServiceName, QueueName = e.NameNormalized, e.Scope })
											.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
											.FirstOrDefaultAsync(cancellationToken);

				if(queue == null)
				{
					return new()
					{
						IsSuccess = false,
						Message = $"Queue not found"
					};
				}

				#endregion

				// The job system's error text is passed back as the response message unchanged.
				var (isSuccess, error) = await Registry.AppDistributedJobs.PauseContinue(this.qSpaceId, queue.ServiceName, queue.QueueName, req.Continue, cancellationToken);

				if(!isSuccess)
				{
					return new()
					{
						IsSuccess = false,
						Message = error
					};
				}

				// The queue label joins service and queue, e.g. service "mail" and queue "send"
				// give "mail:send"; a null service leaves just "send".
				await Helpers.SubmitTimelineEntry(qSpaceId, this.User.Id, cont ? eMessages.user_resumed_appjob_queue : eMessages.user_paused_appjob_queue)
								.WithValue_User("user", User)
								.WithValue_QuantumSpace("qspace", qSpace)
								.WithValue("queue", $"{(queue.ServiceName is null ? null : $"{queue.ServiceName}:")}{queue.QueueName}")
								.ForDeploymentId(qSpace.DeploymentId)
								.SubmitAsync(Registry.DB_Master);


				return new()
				{
					IsSuccess = true,
				};
			}
			catch(Exception ex)
			{
				// Permission denials skip the debug assert; the message prefers the inner
				// exception's text when there is one.
				if(ex is not PermissionDeniedException) Welbelio.DebugEx.Assert(ex);
				return new()
				{
					IsSuccess = false,
					IsPermissionDenied = (ex is PermissionDeniedException),
					Message = ex.InnerException?.Message ?? ex.Message
				};
			}
		}

		#endregion
	}
}

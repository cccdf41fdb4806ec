/*
 * Handles two user requests on a qSpace channel that act on app job queues: purging jobs that
 * match filters, and re-running one job. Both handlers take the same path. They check a
 * permission, require the qSpace to have a slot, and look up the queue by id within this qSpace in
 * the app data database. They then hand the work to a purge handler object or to the distributed
 * jobs registry. A change that goes through is recorded as a timeline entry in the master
 * database, and any exception inside a handler becomes a failed response, with permission denials
 * flagged separately.
 */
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
	/// <summary>
	/// Reports how many jobs the purge handler counted for the request's filters, and echoes the
	/// DryRun flag back to the caller.
	/// </summary>
	async Task<Purge.Response> handle_qSpace_App_AppJobs_Purge(Purge.Request req, CancellationToken cancellationToken)
	{
		try
		{
			// Runs before any database work, so a rejected caller causes no queries; a thrown
			// denial is turned into a response by the catch below.
			await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.Purge);

			// The query lambda captures this local as a plain value instead of reading the member
			// through this.
			var __qSpaceId = qSpaceId;
			var dryRun = req.DryRun;

			await using var appDataDB = Registry.DB_AppData.GetDB();

			var queueId = req.QueueId;

			// Queue lookups are partitioned by slot, so a qSpace without one has no queues to
			// search.
			if (!qSpace.SlotId.HasValue)
			{
				return new()
				{
					IsSuccess = false,
					Message = "No slotId assigned to qspace",
				};
			}

			// Matching both qSpace id and queue id stops a request from reaching a queue of
			// another qSpace in the same slot. The projection is cached for 25 ms, so rapid repeat
			// calls can skip the database.
			var queueInfo =
				await appDataDB
						.GetAppJobQueues(qSpace.SlotId!.Value)
						.Where(e => e.QuantumSpaceId == __qSpaceId && e.Id == queueId)
						.Select(e => new { e.ServiceName, QueueName = e.Name, e.Scope })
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

			// Every request filter is passed through unchanged, together with DryRun.
			var deleted = await new Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.AppJobs.Purge().PurgeAsync(
				req.DryRun,
				qSpace,
				req.QueueId,
				req.Filter_Timestamp_NewerThan,
				req.Filter_Timestamp_OlderThan,
				req.Filter_Volume_DeleteOlder,
				req.Filter_Volume_KeepLatest,
				req.Filter_Completed,
				req.Filter_Pending,
				req.Filter_Scheduled,
				req.Filter_Running,
				req.Filter_Failed,
				req.Filter_Faulted,
				req.Filter_Canceled,
				req.Filter_OneTime,
				req.Filter_Recurring,
				cancellationToken
			);

			// A dry run or a purge that removed nothing writes no timeline entry.
			if (!req.DryRun && deleted > 0)
			{
				// The queue label is "service:queue" when a service name exists, for example
				// "billing:emails", and otherwise just the queue name. The action context keeps
				// every filter so the entry shows what was purged.
				await Helpers
							.SubmitTimelineEntry(
								quantumSpaceId: qSpaceId,
								userId: User.Id,
								message: Timeline.eMessages.user_purged_appjobs
							)
							.WithValue_User("user", User)
							.WithValue_QuantumSpace("qspace", qSpace)
							.WithValue("queue", $"{(queueInfo.ServiceName is not null ? $"{queueInfo.ServiceName}:" : null)}{queueInfo.QueueName}")
							.WithValue("deleted", deleted.ToStringInvariant())
							.WithActionContext(new
							{
								queueId = req.QueueId,
								serviceName = queueInfo.ServiceName,
								queueName = queueInfo.QueueName,
								filter_Timestamp_NewerThan = req.Filter_Timestamp_NewerThan,
								filter_Timestamp_OlderThan = req.Filter_Timestamp_OlderThan,
								filter_Volume_DeleteOlder = req.Filter_Volume_DeleteOlder,
								filter_Volume_KeepLatest = req.Filter_Volume_KeepLatest,
								filter_Completed = req.Filter_Completed,
								filter_Pending = req.Filter_Pending,
								filter_Scheduled = req.Filter_Scheduled,
								filter_Running = req.Filter_Running,
								filter_Failed = req.Filter_Failed,
								filter_Faulted = req.Filter_Faulted,
								filter_Canceled = req.Filter_Canceled,
								filter_OneTime = req.Filter_OneTime,
								filter_Recurring = req.Filter_Recurring,
							})
							.SubmitAsync(Registry.DB_Master);
			}

			// IsDryRun lets the caller tell a preview count from real deletions.
			return new()
			{
				IsSuccess = true,
				Deleted = deleted,
				IsDryRun = dryRun,
			};
		}
		catch (Exception ex)
		{
			// Permission denials are expected, so only other exceptions reach the debug assertion;
			// the inner exception's message is preferred when there is one.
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

	/// <summary>
	/// Needs Edit rather than Purge permission, and runs the given job id again in the looked-up
	/// queue.
	/// </summary>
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

			// The registry addresses the queue by service and queue name, not by queue id.
			var runResult = await Registry.AppDistributedJobs.RunJob(qSpaceId, queueInfo.ServiceName, queueInfo.QueueName, req.JobId, cancellationToken);

			// A failed run passes the registry's message to the caller and leaves no timeline
			// entry.
			if (!runResult.success)
			{
				return new()
				{
					IsSuccess = false,
					Message = runResult.message
				};
			}

			// Unlike the purge entry, this one is tagged with the qSpace's deployment id.
			await Helpers
						.SubmitTimelineEntry(
							quantumSpaceId: __qSpaceId,
							userId: User.Id,

							message: Timeline.eMessages.user_rerun_appjob
						)
						.WithValue_User("user", User)
						.WithValue_QuantumSpace("qspace", qSpace)
						.WithValue("queue", $"{(queueInfo.ServiceName is not null ? $"{queueInfo.ServiceName}:" : null)}{queueInfo.QueueName}")
						.WithValue("appJob", req.JobId.ToString())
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

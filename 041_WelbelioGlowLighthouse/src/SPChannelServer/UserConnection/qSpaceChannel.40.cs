using System.Collections.Concurrent;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Apps;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Hosts;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.HostSchedulers;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Lifecycle;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Core;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Core.Status;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Deployment.Nodes;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Events;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Network;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Scheduler;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Timeline;
using Welbelio.Glow.API.Public.Metrics;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.BaseDatabase;
using Welbelio.Glow.Lighthouse.Common;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Exceptions;
using ServiceApplication = Welbelio.Glow.Lighthouse.BaseDatabase.ServiceApplication;
using ServiceApplicationHost = Welbelio.Glow.Lighthouse.BaseDatabase.ServiceApplicationHost;
using ServiceApplicationType = Welbelio.Glow.Lighthouse.BaseDatabase.ServiceApplicationType;
using ServiceApplicationVersion = Welbelio.Glow.Lighthouse.BaseDatabase.ServiceApplicationVersion;
using ServiceApplicationVersionStatus = Welbelio.Glow.Lighthouse.BaseDatabase.ServiceApplicationVersionStatus;
using ServiceDeployment = Welbelio.Glow.Lighthouse.BaseDatabase.ServiceDeployment;
using ServiceDeploymentStatus = Welbelio.Glow.Lighthouse.BaseDatabase.ServiceDeploymentStatus;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

#region App state machines

sealed internal partial class qSpaceChannel : CustomAsyncChannel
{
	/// <summary>
	/// Lists queues from the registry and from stored bucket rows, with state and pause flag.
	/// </summary>
	public async Task<ListFSMs.Response> handle_qSpace_App_AppStateMachines_ListFSMs(CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(App_AppStateMachinePermissions.List);

			// The query lambdas capture this local, so the id is read once and sent as a query
			// parameter.
			var _qSpaceId = this.qSpaceId;

			using var db = Registry.DB_AppData.GetDB();

			// Rows are cached for one second under the slot's tag, so the list can trail a change
			// by up to a second. Two rows with the same service, name and scope make
			// ToDictionaryAsync throw, which ends in the failure reply.
			var dbItems = await db.GetAppFSMBuckets(this.qSpace.SlotId!.Value)
				.Where(e => e.QuantumSpaceId == _qSpaceId)
				.Select(e => new { e.ServiceName, e.Name, e.Scope, e.State, e.LastChange })
				.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(1), tags: [AppFSMBucket.CacheTag(this.qSpace.SlotId!.Value)])
				.ToDictionaryAsync(e => new { e.ServiceName, e.Name, e.Scope }, e => new { e.State, e.LastChange });

			var fsms = Registry.AppDistributedFSM.GetQueues(qSpaceId).ToArray();

			// Registry queues whose state is empty or "INIT" are shown as "-".
			var noStateStrings = new[] { "", "INIT" };
			var result = new List<ListFSMs.Response.FSMData>();
			foreach (var fsm in fsms)
			{
				// A queue that has a stored bucket row is skipped here and listed by the loop
				// below from that row instead, so each queue appears once. This check runs one
				// uncached query per queue.
				if (db.AppFSMBuckets.Any(e => e.QuantumSpaceId == qSpaceId && e.Scope == fsm.Scope && e.ServiceName == fsm.ServiceName && e.Name == fsm.QueueName))
					continue;

				// Queues known only to the registry have no stored last change.
				result.Add
				(
					new ListFSMs.Response.FSMData()
					{
						QueueName = fsm.QueueName,
						ServiceName = fsm.ServiceName,
						Scope = fsm.Scope.ToString(),
						CurrentState = noStateStrings.Contains(fsm.CurrentState) ? "-" : fsm.CurrentState,
						ControlAccepted = fsm.Paused == false,
						ResourceManagementAccepted = fsm.Paused == false,
						LastChange = null
					}
				);
			}

			// Stored buckets take state and last change from the row, but the pause flag always
			// comes from the registry.
			foreach (var dbFSM in dbItems)
				result.Add
				(
					new ListFSMs.Response.FSMData()
					{
						ServiceName = dbFSM.Key.ServiceName,
						QueueName = dbFSM.Key.Name,
						CurrentState = dbFSM.Value.State,
						Scope = dbFSM.Key.Scope.ToString(),
						ControlAccepted = Registry.AppDistributedFSM.IsPaused(qSpaceId, dbFSM.Key.ServiceName, dbFSM.Key.Name) == false,
						ResourceManagementAccepted = Registry.AppDistributedFSM.IsPaused(qSpaceId, dbFSM.Key.ServiceName, dbFSM.Key.Name) == false,
						LastChange = dbFSM.Value.LastChange.ToUtc()
					}
				);


			return new()
			{
				IsSuccess = true,
				Queues = result.ToArray()
			};
		}
		catch (Exception ex)
		{
			Welbelio.DebugEx.Assert(ex);

			// The inner exception's message is preferred when there is one.
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message
			};
		}
	}

	/// <summary>
	/// Pauses or resumes one queue, addressed by bucket id, and records the action.
	/// </summary>
	public async Task<PauseContinue.Response> handle_qSpace_App_AppStateMachines_PauseContinue(PauseContinue.Request req, CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(App_AppStateMachinePermissions.PauseContinue);

			var _qSpaceId = qSpaceId;

			await using var db = Registry.DB_AppData.GetDB();

			var queueId = req.BucketId;
			var doContinue = req.Continue;

			if (!qSpace.SlotId.HasValue) return new() { IsSuccess = false, Message = "No slot id for qspace" };

			var item = await db.GetAppFSMBuckets(qSpace.SlotId.Value)
				.Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId)
				.Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope })
				.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
				.FirstOrDefaultAsync(cancellationToken);
			// The id must belong to this qspace; an id from another qspace reads as not found.
			if (item is null) return new() { IsSuccess = false, Message = "Queue not found" };

			var (ok, msg) = await Registry.AppDistributedFSM.PauseContinue(qSpaceId, item.ServiceName, item.QueueName, req.Continue, cancellationToken);
			// On refusal the registry's message is returned and no timeline entry is written.
			if (ok == false) return new() { IsSuccess = false, Message = msg };

			// Reached only after the registry accepted the change. The bucket value joins service
			// and queue with a colon, e.g. "billing" and "jobs" give "billing:jobs"; a null
			// service gives just "jobs".
			await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, doContinue ? Timeline.eMessages.APP_FSM_CONTINUED : Timeline.eMessages.APP_FSM_PAUSED)
				.WithValue_User("user", User)
				.WithValue_QuantumSpace("qspace", qSpace)
				.WithValue("bucket", $"{item.ServiceName ?? null}{(item.ServiceName is null ? null : ":")}{item.QueueName}")
				.ForDeploymentId(qSpace.DeploymentId)
				.SubmitAsync(Registry.DB_Master);

			return new() { IsSuccess = true };
		}
		catch (Exception ex)
		{
			// A permission denial is an expected outcome and skips the debug assertion; any other
			// error triggers it.
			if (ex is not PermissionDeniedException)
				Welbelio.DebugEx.Assert(ex);

			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message
			};
		}
	}

	/// <summary>
	/// Removes a queue's pending events and records how many went.
	/// </summary>
	public async Task<Purge.Response> handle_qSpace_App_AppStateMachines_Purge(Purge.Request req, CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(App_AppStateMachinePermissions.Purge);

			var _qSpaceId = qSpaceId;

			await using var db = Registry.DB_AppData.GetDB();

			var queueId = req.BucketId;
			// Without a slot id, .Value throws InvalidOperationException, which the catch turns
			// into a failure reply.
			var item = await db.GetAppFSMBuckets(qSpace.SlotId!.Value)
				.Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId)
				.Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope })
				.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25), tags: [AppFSMBucket.CacheTag(qSpace.SlotId.Value)])
				.FirstOrDefaultAsync(cancellationToken);
			if (item is null) return new() { IsSuccess = false, Message = "Queue not found" };

			// The registry's count is both recorded in the timeline and returned to the caller.
			var count = await Registry.AppDistributedFSM.Purge(qSpaceId, item.ServiceName, item.QueueName);

			await Helpers.SubmitTimelineEntry(qSpaceId, User.Id, Timeline.eMessages.APP_FSM_PURGED)
				.WithValue_User("user", User)
				.WithValue_QuantumSpace("qspace", qSpace)
				.WithValue("bucket", $"{item.ServiceName ?? null}{(item.ServiceName is null ? null : ":")}{item.QueueName}")
				.WithValue("amount", count)
				.ForDeploymentId(qSpace.DeploymentId)
				.SubmitAsync(Registry.DB_Master);

			return new()
			{
				IsSuccess = true,
				RemovedEvents = count
			};
		}
		catch (Exception ex)
		{
			Welbelio.DebugEx.Assert(ex);

			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message
			};
		}
	}

}
#endregion

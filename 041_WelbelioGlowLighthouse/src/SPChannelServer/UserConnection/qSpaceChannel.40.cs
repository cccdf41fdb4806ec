using System.Collections.Concurrent;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Exceptions;
using ListFSMs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs;
using Purge = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge;
using PauseContinue = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
    using Timeline = Welbelio.Glow.API.Internal.Lighthouse.Timeline;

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
			await CheckPermission(App_AppStateMachinePermissions.Edit);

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
			await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, doContinue ? Timeline.eMessages.user_resumed_appfsm_bucket : Timeline.eMessages.user_paused_appfsm_bucket)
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

}
#endregion

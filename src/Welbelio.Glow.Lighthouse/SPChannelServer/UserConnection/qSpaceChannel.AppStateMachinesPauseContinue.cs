/*
 * Pauses or resumes one app state machine bucket of the current quantum space for a channel
 * request. It checks edit permission, finds the bucket by id in the space's slot, asks the
 * distributed FSM registry to pause or continue it by service and queue name, then records a
 * timeline entry. Every failure inside the handler returns IsSuccess false instead of throwing.
 */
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
	public async Task<PauseContinue.Response> handle_qSpace_App_AppStateMachines_PauseContinue(PauseContinue.Request req, CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(App_AppStateMachinePermissions.Edit);

			var _qSpaceId = qSpaceId;

			await using var db = Registry.DB_AppData.GetDB();

			var queueId = req.BucketId;
			var doContinue = req.Continue;

			// The bucket table is reached through the slot id, so a space without one cannot be
			// looked up.
			if (!qSpace.SlotId.HasValue) return new() { IsSuccess = false, Message = "No slot id for qspace" };

			// Matching on QuantumSpaceId as well as Id means a bucket id from another space yields
			// "Queue not found"; the result is cached for 25 ms.
			var item = await db.GetAppFSMBuckets(qSpace.SlotId.Value)
				.Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId)
				.Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope })
				.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
				.FirstOrDefaultAsync(cancellationToken);
			if (item is null) return new() { IsSuccess = false, Message = "Queue not found" };

			var (ok, msg) = await Registry.AppDistributedFSM.PauseContinue(qSpaceId, item.ServiceName, item.QueueName, req.Continue, cancellationToken);
			if (ok == false) return new() { IsSuccess = false, Message = msg };

			// The bucket label joins service and queue with a colon, e.g. "svc" and "q" give
			// "svc:q", while a null service gives just "q".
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
			// Permission denials are expected outcomes, so only other exceptions hit the debug
			// assert.
			if (ex is not PermissionDeniedException)
				Welbelio.DebugEx.Assert(ex);

			// The inner exception's message is preferred when one exists.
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

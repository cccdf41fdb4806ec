using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Base.Queue;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		#region App.AppJobs

		/// <summary>
		/// Pauses (Continue false) or resumes (Continue true) one job queue of the current qspace,
		/// then records it in the timeline. Any failure is returned as an unsuccessful response,
		/// never thrown.
		/// </summary>
		async Task<AppJobs.PauseContinue.Response> handle_qSpace_App_AppJobs_PauseContinue(AppJobs.PauseContinue.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.pause__continue);

				var qSpaceId = this.qSpaceId;

				await using var DB_AppData = Registry.DB_AppData.GetDB();

				string queueId = req.QueueId;
				bool cont	   = req.Continue;

				#region Get Queue

				// Without a slot id the app-data queue table cannot be chosen, so no lookup is
				// attempted.
				if(!this.qSpace.SlotId.HasValue)
				{
					return new()
					{
						IsSuccess = false,
						Message = "No slot id for qspace",
					};
				}

				int slotId = this.qSpace.SlotId.Value;
				// The queue row is cached with a 25 ms absolute expiry, unlike the default caching
				// used by purge and list.
				var queue  = await DB_AppData.GetAppJobQueues(slotId)
											.Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId)
											.Select(e => new { e.ServiceName, QueueName = e.NameNormalized, e.Scope })
											.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
											.FirstOrDefaultAsync(cancellationToken);

				// The filter also requires this qspace's id, so a queue id that belongs to another
				// qspace ends up here too.
				if(queue == null)
				{
					return new()
					{
						IsSuccess = false,
						Message = $"Queue not found"
					};
				}

				#endregion

				var (isSuccess, error) = await Registry.AppDistributedJobs.PauseContinue(this.qSpaceId, queue.ServiceName, queue.QueueName, req.Continue, cancellationToken);

				if(!isSuccess)
				{
					return new()
					{
						IsSuccess = false,
						Message = error
					};
				}

				// Reached only after the job service reports success. The label is
				// "service:queue", or the bare queue name when ServiceName is null, e.g.
				// "mail:send" or "send".
				await Helpers.SubmitTimelineEntry(qSpaceId, this.User.Id, cont ? eMessages._AppService_UnpausedJobs : eMessages._AppService_PausedJobs)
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
				// Permission denials skip the debug assert; callers tell them apart by
				// IsPermissionDenied. The inner exception's message is preferred when present.
				if(ex is not PermissionDeniedException) Welbelio.DebugEx.Assert(ex);
				return new()
				{
					IsSuccess = false,
					IsPermissionDenied = (ex is PermissionDeniedException),
					Message = ex.InnerException?.Message ?? ex.Message
				};
			}
		}

		/// <summary>
		/// Removes the jobs of one queue. Hard is passed through unchanged, and the count the job
		/// service returns is sent back as Deleted.
		/// </summary>
		async Task<AppJobs.Purge.Response> handle_qSpace_App_AppJobs_Purge(AppJobs.Purge.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.purge);

				var qSpaceId = this.qSpaceId;

				bool hard = req.Hard;

				await using var DB_AppData = Registry.DB_AppData.GetDB();

				string queueId;

				int deleted = -1;

				queueId = req.QueueId;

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
				var queue  = await DB_AppData.GetAppJobQueues(slotId)
											.Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId)
											.Select(e => new { e.ServiceName, QueueName = e.NameNormalized, e.Scope })
											.Cacheable()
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

				deleted = await Registry.AppDistributedJobs.Purge(qSpaceId, queue.ServiceName, queue.QueueName, hard, cancellationToken);

				// Written even when zero jobs were deleted; if Purge throws, no entry is written.
				await Helpers.SubmitTimelineEntry(qSpaceId, this.User.Id, eMessages._AppService_PurgedJobs)
								.WithValue_User("user", User)
								.WithValue_QuantumSpace("qspace", qSpace)
								.WithValue("queue", $"{(queue.ServiceName == null ? null : $"{queue.ServiceName}:")}{queue.QueueName}")
								.ForDeploymentId(qSpace.DeploymentId)
								.SubmitAsync(Registry.DB_Master);

				return new() { IsSuccess = true, Deleted = deleted };
			}
			catch(Exception ex)
			{
				if(ex is not PermissionDeniedException) Welbelio.DebugEx.Assert(ex);
				return new()
				{
					IsSuccess = false,
					IsPermissionDenied = (ex is PermissionDeniedException),
					Message = ex.InnerException?.Message ?? ex.Message
				};
			}
		}

		/// <summary>
		/// Lists the jobs of one queue. Search is matched against both pk and sk.
		/// </summary>
		async Task<AppJobs.ListJobs.Response> handle_qSpace_App_AppJobs_ListJobs(AppJobs.ListJobs.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.read);

				var qSpaceId = this.qSpaceId;

				await using var DB_AppData = Registry.DB_AppData.GetDB();

				string queueId = req.QueueId;

				string search = req.Search;

				int limit = req.Limit;
				int offset = req.Offset;

				if(!qSpace.SlotId.HasValue)
				{
					return new()
					{
						IsSuccess = false,
						Message = "No slot id for qspace",
					};
				}

				var queue = await DB_AppData.GetAppJobQueues(qSpace.SlotId.Value)
											.Where(e => e.QuantumSpaceId == qSpaceId && e.Id == queueId)
											.Select(e => new { e.ServiceName, QueueName = e.NameNormalized, e.Scope })
											.Cacheable()
											.FirstOrDefaultAsync(cancellationToken);

				if(queue == null)
				{
					return new()
					{
						IsSuccess = false,
						Message = $"Queue not found"
					};
				}

				var query = new ResourcesQueryBuilder();

				query.FilterSearch(new[] { "pk", "sk" }, search);

				query.OrderByPk(Welbelio.Glow.Base.Queue.AppDistributedJobs.QueueUtilities.getPk(queue.ServiceName, queue.QueueName));
				query.OrderByPk();

				var q = await Registry.AppDistributedJobs.List(qSpaceId, queue.ServiceName, queue.QueueName, q => q.ApplyQuery(query), cancellationToken);

				// Job fields come from a loose property bag. A missing key gives null, except
				// Name, which gives "", and Status, which gives PENDING. Status is stored as a
				// decimal and cast through long, so a present but non-decimal value becomes status
				// 0. Progress is iteration/total clamped to 0..1, e.g. 30 of 120 gives 0.25. It is
				// null when either value is missing or not a decimal, or when total is 0 or less.
				List<AppJobs.ListJobs.ResultItem> items = (await q.Items
								.Cacheable()
								.ToListAsync(cancellationToken))
						.Select(e => new AppJobs.ListJobs.ResultItem
						{
							Id = e.SortKey!,

							InstancedServiceName = e.Properties.TryGetValue("_instancedServiceName", out var o)
									? o as string
									: null,

							Name = e.Properties.TryGetValue("job_type", out var o2)
									? o2 as string ?? ""
									: "",

							Status = e.Properties.TryGetValue("_status", out var o3)
									? (Welbelio.Glow.Base.Queue.AppDistributedJobs.QueueJobEntry.eStatus)(long)(o3 as decimal? ?? 0M)
									: Welbelio.Glow.Base.Queue.AppDistributedJobs.QueueJobEntry.eStatus.PENDING,

							LastHeartbeat = e.Properties.TryGetValue("_lastHeartbeat", out var o4)
									? o4 as DateTime?
									: null,

							StartTime = e.Properties.TryGetValue("start", out var o5)
									? o5 as DateTime?
									: null,

							EndTime = e.Properties.TryGetValue("end", out var o6)
									? o6 as DateTime?
									: null,


							Progress = (!e.Properties.TryGetValue("total", out var o7)
											|| !e.Properties.TryGetValue("iteration", out var o8)
											|| o7 is not decimal total
											|| o8 is not decimal iteration
											|| total <= 0)
									? null
									: (float?)Math.Clamp((double)(iteration / total), 0.0, 1.0),

							ETA = e.Properties.TryGetValue("endTime", out var o9)
									? o9 as DateTime?
									: null,

							EstimatedStart = e.Properties.TryGetValue("estimatedStart", out var o10)
									? o10 as DateTime?
									: null,

							CurrentStage = e.Properties.TryGetValue("stage", out var o11)
									? o11 as string
									: null,

							LastAlert = e.Properties.TryGetValue("lastAlert", out var o12)
									? o12 as string
									: null
						})
						.ToList();

				// Offset is echoed from the request. Total comes from the store query.
				return new()
				{
					IsSuccess = true,
					Offset = offset,
					Total = q.Total,
					Items = items
				};
			}
			catch(Exception ex)
			{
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

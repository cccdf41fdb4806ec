/*
 * Answers a request to list the services of the current space and returns the outcome as a
 * response object instead of throwing. After the permission check, the list comes either from the
 * runtime's active service names or from stored service rows, with live deployment ids laid over
 * the stored ones. Request flags then optionally attach metrics samples and service groups to each
 * listed entry. The two converters map both kinds of sample onto the same wire sample type.
 */
using EFCoreSecondLevelCacheInterceptor;

using Microsoft.EntityFrameworkCore;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using Welbelio.Glow.Base;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp.Common.Types.Collections;


namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		public async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response> handle_qSpace_Service_List(API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Only the space owner (or an admin) may list the services.
				if (!(User.IsAdmin || IsOwner))
					throw new PermissionDeniedException("qSpace_Owner");
				var _qSpaceId = qSpaceId;
				// A null Services list means no filter. An empty list yields an empty set, so
				// nothing matches and no services are returned.
				var srvFilter = req.Services?.ToHashSet();
				// Historic metrics need both dates; with only one date set, the in-memory log is
				// used instead.
				bool loadMetrics = req.StartDate != null && req.EndDate != null;
				await using var db = Registry.DB_Master.GetDB();

				API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response ret = new()
				{
					IsSuccess = true,
				};

				if (req.Flags.HasFlag(API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request.eFlags.GetRuntimeServices))
				{
					// Runtime entries carry only the name; Id, Flags and deployment values stay at
					// their defaults.
					ret.Services = Registry.EntityManager.GetActiveServices(qSpaceId)
									.Where(e => srvFilter == null || srvFilter.Contains(e))
									.Select(e => new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor
									{
										Name = e,
									})
									.ToList();
				}
				else
				{
					// Stored rows fall back to the space's deployment id and version, and the id
					// to 0. IsEnabled needs both the space and the service enabled; IsQSpaceDisabled is
					// set for every service while the space is disabled.
					ret.Services = await db.Services.Where(e => e.QuantumSpaceId == qSpaceId)
											 .Where(e => srvFilter == null || srvFilter.Contains(e.Name))
											 .OrderBy(k => k.Id)
											 .Select(e => new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor
											 {
												 Id = e.Id,
												 Name = e.Name,
												 Flags = (qSpace.IsEnabled && e.IsEnabled ? API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.eFlags.IsEnabled : 0)
													 | (!qSpace.IsEnabled ? API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.eFlags.IsQSpaceDisabled : 0)
													 | (e.IsDefault ? API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.eFlags.IsDefault : 0),

												 DeploymentId = e.DeploymentId ?? e.QuantumSpace.DeploymentId ?? 0,
												 DeploymentVersion = e.DeploymentId != null ? e.DeploymentVersion : e.QuantumSpace.DeploymentVersion,
											 }).ToListAsync();

					// Services found in this map take its deployment id and version, overriding
					// the stored or fallback values set by the query. Names missing from the map
					// keep the query's values.
					var deployments = Registry.EntityManager.GetActiveServiceDeploymentId(qSpaceId);

					foreach (var srv in ret.Services)
					{
						if (deployments.TryGetValue(srv.Name, out var depId))
						{
							srv.DeploymentId = depId.Item1;
							srv.DeploymentVersion = depId.Item2;
						}
					}
				}

				if (req.Flags.HasFlag(API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request.eFlags.GetServiceMetrics))
				{
					if (ret.Services != null)
					{
						foreach (var srv in ret.Services)
						{
							// A service with no entry in the space's metrics log is skipped and
							// keeps a null MetricsLog, even when historic samples were requested.
							var metricsLog = qSpace.ServiceMetricsLog.TryGetOrDefault(srv.Name);
							if (metricsLog == null)
								continue;

							if (loadMetrics) // load historic metrics
							{
								// MetricsCount is passed to the sample query and also clamped to
								// 1..500 for TakeLast. A count of 0 keeps the last sample, and
								// 2000 keeps the last 500.
								srv.MetricsLog = (await Registry.MetricsManager.GetEntitySamples(qSpace.Id, null, srv.Name, null, null, req.StartDate!.Value, req.EndDate!.Value, req.MetricsCount, cancellationToken: cancellationToken))
																 .TakeLast(req.MetricsCount.Clamp(1, 500))
																 .Select(e => ToServiceMetricsSample(e))
																 .ToList();
							}
							else
							{
								srv.MetricsLog = metricsLog.MetricsLog
															 .TakeLast(req.MetricsCount.Clamp(1, 500))
															 .Select(e => ToServiceMetricsSample(e))
															 .ToList();
							}
						}
					}
				}

				if (req.Flags.HasFlag(API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request.eFlags.GetServiceGroups))
				{
					if (ret.Services != null)
					{
						// Reads every service of the space, ignoring the name filter, in one
						// cacheable query; each listed service is then matched against these rows
						// in memory.
						var sgroups = await db.Services.Where(s => s.QuantumSpaceId == _qSpaceId)
													   .OrderBy(k => k.Id)
													   .Select(s => new NamedServiceGroups<string, List<ServiceGroup>>(s.NameNORMALIZED, s.ServiceGroups.ToList()))
													   .Cacheable()
													   .ToListAsync();

						foreach (var srv in ret.Services)
						{
							// Matches the normalized name against the listed name, ignoring case; a service
							// without a match gets null ServiceGroups.
							var sg = sgroups?.FirstOrDefault(e => string.Equals(e.Name, srv.Name, StringComparison.OrdinalIgnoreCase));

							// Cannot apply names as EFCoreSecondLevelCacheInterceptor needs the ToList at IQueryable level
							srv.ServiceGroups = sg?.ServiceGroups?.Select(sg => new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.ServiceGroupDescriptor { Id = sg.Id, Name = sg.Name, Description = sg.Description })
																	.ToList();
						}
					}
				}

				return ret;
			}
			catch (Exception ex)
			{
				// Permission denials are expected, so only other exceptions reach the debug
				// assertion; every exception still becomes a failed response.
				if (ex is not PermissionDeniedException)
					DebugEx.Assert(ex, $"Unhandled exception in {nameof(handle_qSpace_Service_List)}");
				return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = ex is PermissionDeniedException,
					Message = ex.InnerException?.Message ?? ex.Message
				};
			}
		}

		/// <summary>
		/// Copies EntityTypes and maps Memory_Used_MB to MemoryUsed_MB; the other fields keep their
		/// names.
		/// </summary>
		static API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.ServiceMetricsSample ToServiceMetricsSample(QuantumSpaceInfo.MetricsSample e) => new()
		{
			EntityTypes = e.EntityTypes, Timestamp = e.Timestamp, Health = e.Health, CPU_Usage = e.CPU_Usage, Memory_Usage = e.Memory_Usage, MemoryUsed_MB = e.Memory_Used_MB,
			Disk_Free = e.Disk_Free, Disk_Usage = e.Disk_Usage, RequestCount = e.RequestCount, IncomingRequestCount = e.IncomingRequestCount, RequestDuration = e.RequestDuration,
			ResponseStatusCodes_000 = e.ResponseStatusCodes_000, ResponseStatusCodes_2xx = e.ResponseStatusCodes_2xx, ResponseStatusCodes_4xx = e.ResponseStatusCodes_4xx, ResponseStatusCodes_5xx = e.ResponseStatusCodes_5xx,
			DBQueryDuration = e.DBQueryDuration, NetworkTx = e.NetworkTx, NetworkRx = e.NetworkRx, ConnectedClients = e.ConnectedClients, ConnectedPushHubClients = e.ConnectedPushHubClients,
		};

		/// <summary>
		/// Unlike the overload above, it sets no EntityTypes, so that field keeps its default in
		/// samples built from this type.
		/// </summary>
		static API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor.ServiceMetricsSample ToServiceMetricsSample(MetricsManager.ComputedMetricsSample e) => new()
		{
			Timestamp = e.Timestamp, Health = e.Health, CPU_Usage = e.CPU_Usage, Memory_Usage = e.Memory_Usage, MemoryUsed_MB = e.Memory_Used_MB,
			Disk_Free = e.Disk_Free, Disk_Usage = e.Disk_Usage, RequestCount = e.RequestCount, IncomingRequestCount = e.IncomingRequestCount, RequestDuration = e.RequestDuration,
			ResponseStatusCodes_000 = e.ResponseStatusCodes_000, ResponseStatusCodes_2xx = e.ResponseStatusCodes_2xx, ResponseStatusCodes_4xx = e.ResponseStatusCodes_4xx, ResponseStatusCodes_5xx = e.ResponseStatusCodes_5xx,
			DBQueryDuration = e.DBQueryDuration, NetworkTx = e.NetworkTx, NetworkRx = e.NetworkRx, ConnectedClients = e.ConnectedClients, ConnectedPushHubClients = e.ConnectedPushHubClients,
		};
	}
}

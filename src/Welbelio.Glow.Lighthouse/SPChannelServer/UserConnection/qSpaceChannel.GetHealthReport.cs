/*
 * Builds a health report for the channel's quantum space. After a permission check, it reads the
 * space's services from the master database and keeps those that have both a runtime entry and a
 * metrics log. For each kept service, it adds per-entity health from every registered entity that
 * belongs to this space. Any exception becomes an unsuccessful response instead of propagating.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using EFCoreSecondLevelCacheInterceptor;

using Welbelio.VFSharp.Common.Types.Collections;

using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;


using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using static Welbelio.Glow.SDK.Hologram;
using GetHealthReport = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
internal sealed partial class qSpaceChannel : Welbelio.SPChannel.Channels.CustomAsyncChannel
{
	public async Task<GetHealthReport.Response> handle_qSpace_GetHealthReport(GetHealthReport.Request req, CancellationToken cancellationToken)
	{
		try
		{
			// A denied permission throws here; the catch block turns it into a response with
			// IsPermissionDenied set.
			await CheckPermission(QuantumSpacePermissions.ServicePermissions.List);

			long qSpaceId = this.qSpaceId;
			await using var db = Registry.DB_Master.GetDB();
			var services = new List<GetHealthReport.Response.ServiceInfo>();

			// Services are reported in Id order, and the query result is cached for 25
			// milliseconds so calls in quick succession reuse it.
			var dbServices = await db.Services
				.Where(s => s.QuantumSpaceId == qSpaceId)
				.OrderBy(s => s.Id)
				.Select(s => new { s.Id, s.Name, s.IsEnabled })
				.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
				.ToListAsync();

			foreach (var dbService in dbServices)
			{
				var serviceRuntimeInfo = this.qSpace.ServiceMetricsLog.TryGetOrDefault(dbService.Name, null);

				// A service that exists in the database but has no runtime entry or no metrics log
				// is left out of the report.
				if (this.qSpace.Services.TryGetOrDefault(dbService.Name, null) is null
					|| serviceRuntimeInfo is null)
					continue;

				var service = new GetHealthReport.Response.ServiceInfo
				{
					Name = dbService.Name,
					IsEnabled = dbService.IsEnabled,
					Health = serviceRuntimeInfo?.MetricsLog?.FrontOrDefault().Health.P0 ?? 0,
				};

				// This list depends only on the space, not on the current service, so each service
				// iteration rebuilds the same entity set.
				var entitiesInQuantumSpace = Registry.EntityManager.Entities
					.Select(kv => kv.Value.QuantumSpaces.TryGetOrDefault(this.qSpaceId, null))
					.WhereNotNull()
					.ToList();

				if (entitiesInQuantumSpace is not null)
				{
					foreach (var entityInfo in entitiesInQuantumSpace)
					{
						var entityServiceInfo = entityInfo.Services.TryGetOrDefault(dbService.Name, null);

						if (entityServiceInfo is null)
							continue;

						// Entities stays null for a service that no entity in the space runs.
						service.Entities ??= new List<GetHealthReport.Response.ServiceInfo.EntityInfo>();

						GetHealthReport.Response.ServiceInfo.EntityInfo e = new()
						{
							EntityId = entityInfo.Owner.Id,
							EntityType = entityInfo.Owner.Type,
							Health = entityServiceInfo?.MetricsLog?.FrontOrDefault().Health ?? 0,
							AppHealthCheckReports = entityServiceInfo?.AppHealthCheckReports
						};
						service.Entities.Add(e);
					}
				}

				services.Add(service);
			}

			var qSpaceMetrics = qSpace.MetricsLog.FrontOrDefault();

			return new GetHealthReport.Response()
			{
				IsSuccess = true,
				Health = qSpaceMetrics.Health.P0,
				Services = services,
				IsQuantumSpaceDisabled = !this.qSpace.IsEnabled
			};
		}
		catch (System.Exception ex)
		{
			// Permission denials are expected outcomes, so only other exceptions are asserted.
			if (ex is not PermissionDeniedException)
				DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_GetHealthReport");

			// Message takes the inner exception's message when one exists.
			return new GetHealthReport.Response()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message
			};
		}
	}
}

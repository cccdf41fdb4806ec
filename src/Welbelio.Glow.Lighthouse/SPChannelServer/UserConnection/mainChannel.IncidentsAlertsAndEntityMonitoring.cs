/*
 * Serves one user connection's requests for incidents, incident filters, alerts, per-user generic
 * data, memory compaction and entity monitoring. The incident, filter, alert and generic-data
 * handlers pass the connection's user, a null argument and the request to matching commonHelpers
 * methods, which build the response. Memory compaction checks that the user is an admin, then
 * publishes one message on the announcement bus. Entity health joins entity ids read from the
 * master database with the in-memory runtime state held by EntityManager. Connectivity info asks
 * entities, and sometimes services, over the message fiber and merges their replies. The three
 * handlers written in full here catch exceptions and return them as unsuccessful responses.
 */
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using Microsoft.EntityFrameworkCore;
using commonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;
using announcementBus = Welbelio.Glow.API.Internal.Fiber.AnnouncementBus;
using serviceBusConstants = Welbelio.Glow.API.Internal.Fiber.ServiceBus.Constants;
using entityBusConstants = Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants;
using ConnectivityInfo = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;
using Incidents_Resolved = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved;
using Incidents_Archive = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive;
using Incidents_IncidentFilters_List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List;
using Incidents_IncidentFilters_View = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View;
using Incidents_IncidentFilters_AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit;
using Incidents_IncidentFilters_Delete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete;
using Alerts_List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List;
using Alerts_View = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View;
using Alerts_AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit;
using Alerts_Delete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete;
using UserGenericData_List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List;
using UserGenericData_Get = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get;
using UserGenericData_AddUpdate = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate;
using UserGenericData_Delete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete;
using System_CompactMemory = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.System.CompactMemory;
using GetEntitiesHealth = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth;
using GetConnectivityInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetConnectivityInfo;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {
		/// <summary>
		/// The request's SystemIncidents flag goes to the helper unchanged, so choosing between
		/// system and user incidents happens there and not in this class.
		/// </summary>
		Task<Incidents_Resolved.Response> handle_Incidents_Resolved(Incidents_Resolved.Request req, CancellationToken cancellationToken) => commonHelpers.Incidents_Resolved(user, req.SystemIncidents, null, req, cancellationToken);
		Task<Incidents_Archive.Response> handle_Incidents_Archive(Incidents_Archive.Request req, CancellationToken cancellationToken) => commonHelpers.Incidents_Archive(user, req.SystemIncidents, null, req, cancellationToken);

		/// <summary>
		/// The filter handlers forward the request's IsSystemIncidentFilters flag in the same
		/// position as the incident handlers forward SystemIncidents.
		/// </summary>
		Task<Incidents_IncidentFilters_List.Response>			handle_Incidents_IncidentFilters_List(Incidents_IncidentFilters_List.Request req, CancellationToken cancellationToken) => commonHelpers.IncidentFilters_List(user, req.IsSystemIncidentFilters, null, req, cancellationToken);
		Task<Incidents_IncidentFilters_View.Response>			handle_Incidents_IncidentFilters_View(Incidents_IncidentFilters_View.Request req, CancellationToken cancellationToken) => commonHelpers.IncidentFilters_View(user, req.IsSystemIncidentFilters, null, req, cancellationToken);
		Task<Incidents_IncidentFilters_AddEdit.Response>		handle_Incidents_IncidentFilters_AddEdit(Incidents_IncidentFilters_AddEdit.Request req, CancellationToken cancellationToken) => commonHelpers.IncidentFilters_AddEdit(user, req.IsSystemIncidentFilters, null, req, cancellationToken);
		Task<Incidents_IncidentFilters_Delete.Response>			handle_Incidents_IncidentFilters_Delete(Incidents_IncidentFilters_Delete.Request req, CancellationToken cancellationToken) => commonHelpers.IncidentFilters_Delete(user, req.IsSystemIncidentFilters, null, req, cancellationToken);

		/// <summary>
		/// The alert handlers use the same pattern and pass the request's IsSystemAlerts flag.
		/// </summary>
		Task<Alerts_List.Response>								handle_Alerts_List(Alerts_List.Request req, CancellationToken cancellationToken) => commonHelpers.Alerts_List(user, req.IsSystemAlerts, null, req, cancellationToken);
		Task<Alerts_View.Response>								handle_Alerts_View(Alerts_View.Request req, CancellationToken cancellationToken) => commonHelpers.Alerts_View(user, req.IsSystemAlerts, null, req, cancellationToken);
		Task<Alerts_AddEdit.Response>							handle_Alerts_AddEdit(Alerts_AddEdit.Request req, CancellationToken cancellationToken) => commonHelpers.Alerts_AddEdit(user, req.IsSystemAlerts, null, req, cancellationToken);
		Task<Alerts_Delete.Response>							handle_Alerts_Delete(Alerts_Delete.Request req, CancellationToken cancellationToken) => commonHelpers.Alerts_Delete(user, req.IsSystemAlerts, null, req, cancellationToken);
		/// <summary>
		/// The generic-data helpers take no system flag, only the user, null, the request and the
		/// token.
		/// </summary>
		Task<UserGenericData_List.Response>						handle_UserGenericData_List(UserGenericData_List.Request req, CancellationToken cancellationToken) => commonHelpers.UserGenericData_List(user, null, req, cancellationToken);
		Task<UserGenericData_Get.Response>						handle_UserGenericData_Get(UserGenericData_Get.Request req, CancellationToken cancellationToken) => commonHelpers.UserGenericData_Get(user, null, req, cancellationToken);
		Task<UserGenericData_AddUpdate.Response>				handle_UserGenericData_AddUpdate(UserGenericData_AddUpdate.Request req, CancellationToken cancellationToken) => commonHelpers.UserGenericData_AddUpdate(user, null, req, cancellationToken);
		Task<UserGenericData_Delete.Response>					handle_UserGenericData_Delete(UserGenericData_Delete.Request req, CancellationToken cancellationToken) => commonHelpers.UserGenericData_Delete(user, null, req, cancellationToken);

		/// <summary>
		/// Only admins may trigger compaction; other users get "Access denied." before anything is
		/// sent. A success response means the send completed without throwing. It does not confirm
		/// that any receiver compacted its memory.
		/// </summary>
		async Task<System_CompactMemory.Response> handle_System_CompactMemory_Delete(System_CompactMemory.Request req, CancellationToken cancellationToken)
		{
			try
			{
                var fiber = Registry.SystemFiberMQ;
				if (!user.IsAdmin)
					return new System_CompactMemory.Response{IsSuccess = false, Message = "Access denied."};

				var msg = new MemoryCompactionRequest();
                // The routing key is built from the broadcast token alone, with no entity id or
                // type added.
                var routingKey = fiber.BuildRoutingKey(commonConstants.TopicBroadcastToken);
                await fiber.SendMessage(announcementBus.Constants.ExchangeName, routingKey, msg).ConfigureAwait(false);
				return new System_CompactMemory.Response{IsSuccess = true};
			}
			catch(Exception ex)
			{
				// Any failure in building or sending the message comes back as an unsuccessful
				// response that includes the exception text, so the caller never sees the
				// exception itself.
				return new System_CompactMemory.Response{IsSuccess = false, Message = $"Unhandled exception occurred ({ex.Message})"};
			}
		}
		/// <summary>
		/// An entity is reported only if it passes three checks. It must be listed in the database
		/// under the filters, have runtime info in EntityManager, and, when a quantum space is
		/// given, have runtime info for that space. The database decides which ids can appear at
		/// all, and the runtime state supplies every value in the descriptor.
		/// </summary>
		async Task<GetEntitiesHealth.Response> handle_Monitoring_Entities_GetEntitiesHealth(GetEntitiesHealth.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Filters (null/empty -> "no filter")
				var filterTypes = req.EntityTypes?.ToHashSetOrNull();
				var filterIds	= req.EntityIds?.ToHashSetOrNull();

				// qspace (long? from API)
				var qspaceId	= req.QuantumSpace ?? 0L;
				// A null QuantumSpace and a QuantumSpace of 0 are treated the same, as no
				// quantum-space filter, so a space with id 0 cannot be selected.
				var hasQspace	= qspaceId != 0L;

				List<string>? dbEntityIdsAll = null;

				// --- Fast DB path (EF will build one query with exactly 0/1/2 predicates)
				if (filterTypes == null && filterIds == null)
				{
					// Exactly one of the four branches runs, one for each null/non-null
					// combination of the two filter sets. For example, types {Service} with no ids
					// takes the second branch and selects only by type.
					dbEntityIdsAll = await Registry.DB_Master.ExecuteQueryAsync(db =>		db.Entities.Select(e => e.Id).ToListAsync());
				}
				else
				if (filterTypes != null && filterIds == null)
				{
					dbEntityIdsAll = await Registry.DB_Master.ExecuteQueryAsync(db =>		db.Entities.Where(e => filterTypes.Contains(e.Type)).Select(e => e.Id).ToListAsync());
				}
				else
				if (filterTypes == null && filterIds != null)
				{
					dbEntityIdsAll = await Registry.DB_Master.ExecuteQueryAsync(db =>		db.Entities.Where(e => filterIds.Contains(e.Id)).Select(e => e.Id).ToListAsync());
				}
				else
				if (filterTypes != null && filterIds != null)
				{
					dbEntityIdsAll = await Registry.DB_Master.ExecuteQueryAsync(db =>		db.Entities.Where(e => filterTypes.Contains(e.Type) && filterIds.Contains(e.Id)).Select(e => e.Id).ToListAsync());
				}

				// Hard fail if DB fails entirely.
				if (dbEntityIdsAll == null) return new GetEntitiesHealth.Response { IsSuccess = false, Message = "Could not get entities from db" };

				// The timestamp is taken once before the loop, so every entity's LastPingBefore is
				// measured from the same instant.
				var now = TimespanEx.GetTimeStamp();

				var resp = new GetEntitiesHealth.Response
				{
					IsSuccess = true,
					Entities = new List<GetEntitiesHealth.EntityDescriptor>()
				};

				// Iterate the "universe" from DB (not the runtime dictionary!)
				foreach (var entityId in dbEntityIdsAll)
				{
					// The lookup returns null for entities that the database knows about but that
					// have no runtime entry. Those entities are skipped.
					var rt = Registry.EntityManager.Entities.TryGetOrDefault(entityId);
					// -- Base
					// If no runtime info (no ping received, connectivity lost etc), skip
					if (rt == null) continue;

					// -- Optional filters: qspace
					EntityManager.EntityQuantumSpaceRuntimeInfo? rt_qspace = null;
					// With a quantum space given, an entity that has no runtime entry for that
					// space is dropped. The metrics below then come from that space's log instead
					// of the global log.
					if (hasQspace)
					{
						rt_qspace = rt.QuantumSpaces.TryGetOrDefault(qspaceId);
						if (rt_qspace == null) continue; // filtered out
					}

					// -- Metrics
					var metricsCounters = hasQspace ? rt_qspace!.MetricsLogWithEntity.FrontOrDefault() : rt.MetricsLogGlobal.FrontOrDefault();

					// --- Flags
					var flags = GetEntitiesHealth.EntityDescriptor.eFlags.None;
					// rt cannot be null here because of the earlier continue, so the flag depends
					// only on IsOnline.
					if (rt?.IsOnline == true)
					{
						flags |= GetEntitiesHealth.EntityDescriptor.eFlags.IsOnline;
					}

					if (rt.Type == Welbelio.Glow.SDK.EntityTypes.Service && hasQspace && rt_qspace == null)
					{
						flags |= GetEntitiesHealth.EntityDescriptor.eFlags.DoesNotServeSpecifiedQuantumSpace;
					}

					// LastPingBefore is the whole number of seconds since the last ping. For
					// example, if now is 1000 s and the last ping was at 985 s, the value is 15.
					// DeploymentId is -1 when no quantum space was requested. All metric fields
					// come from the single front sample of the chosen log.
					var item = new GetEntitiesHealth.EntityDescriptor
					{
						Id				= entityId,

						Flags			= flags,

						LastPingBefore	= (rt == null) ? -1000 : (now - rt.LastPingTimestamp).SecondsI,
						LastPingTimestamp	= (rt?.LastPingTimestamp2) ?? default,

						DeploymentId	= rt_qspace?.DeploymentId ?? -1,
						Health			= rt?.Health ?? 0f,

						MetricsTimestamp	= metricsCounters.Entity.Timestamp,

						CPU_Usage			= metricsCounters.Entity.CPU_Usage,
						Memory_Usage		= metricsCounters.Entity.Memory_Usage,
						MemoryUsed_MB		= metricsCounters.Entity.Memory_Used_MB,
						Disk_Free			= metricsCounters.Entity.Disk_Free,
						Disk_Usage			= metricsCounters.Entity.Disk_Usage,

						HostMachine_CPU_Usage		= metricsCounters.System.CPU_Usage,
						HostMachine_Memory_Usage	= metricsCounters.System.Memory_Usage,
						HostMachine_MemoryUsed_MB	= metricsCounters.System.Memory_Used_MB,

						RequestCount			= metricsCounters.Entity.RequestCount,
						RequestDuration			= metricsCounters.Entity.RequestDuration,
						ResponseStatusCodes_000	= metricsCounters.Entity.ResponseStatusCodes_000,
						ResponseStatusCodes_2xx	= metricsCounters.Entity.ResponseStatusCodes_2xx,
						ResponseStatusCodes_4xx	= metricsCounters.Entity.ResponseStatusCodes_4xx,
						ResponseStatusCodes_5xx	= metricsCounters.Entity.ResponseStatusCodes_5xx,
						DBQueryDuration			= metricsCounters.Entity.DBQueryDuration,

						NetworkTx	= metricsCounters.Entity.NetworkTx,
						NetworkRx	= metricsCounters.Entity.NetworkRx,

						ConnectedClients		= unchecked((ulong)metricsCounters.Entity.ConnectedClients),
						ConnectedPushHubClients	= unchecked((ulong)metricsCounters.Entity.ConnectedPushHubClients)
					};

					// A per-service map is added only when the caller sets GetServiceMetrics and
					// also names a quantum space. Each service key maps to the health form of that
					// service's front metrics sample.
					if (req.Flags.HasFlag(GetEntitiesHealth.Request.eFlags.GetServiceMetrics) && hasQspace)
					{
						item.Services = rt_qspace!.Services.ToDictionaryEx(kv => kv.Key,
																		   kv => MapMetricsSampleToHealth(kv.Value.MetricsLog.FrontOrDefault()));
					}

					resp.Entities.Add(item);
				}

				return resp;
			}
			catch (Exception ex)
			{
				// The assert receives the exception before the failure response is built. The
				// message returned prefers the inner exception's text over the outer one's.
				DebugEx.Assert(ex, "Unhandled exception in handle_Monitoring_Entities_GetEntitiesHealth");
				return new GetEntitiesHealth.Response { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
		/// <summary>
		/// The target is chosen by precedence: EntityId over EntityType, and a broadcast when both
		/// are empty. Only the broadcast case also queries services on the service bus. Replies
		/// that are not successful or that carry no Fibers are dropped. If the entity-bus call
		/// returns null, the whole request fails. If the service call returns null, the result
		/// simply has no service entries.
		/// </summary>
		async Task<GetConnectivityInfo.Response> handle_Monitoring_Entities_GetConnectivityInfo(GetConnectivityInfo.Request req, CancellationToken cancellationToken)
		{
			try
			{
				var fiber = Registry.SystemFiberMQ;
				var entityType = req.EntityType;
				var entityId = req.EntityId;

				var entitites = new List<GetConnectivityInfo.EntityConnectivityInfo>();

				bool qs_all = false;
				string routingKey;
				if (!string.IsNullOrEmpty(entityId))
				{
					routingKey = fiber.BuildRoutingKey(commonConstants.TopicEntityIdToken, entityId);
				}
				else if (!string.IsNullOrEmpty(entityType))
				{
					routingKey = fiber.BuildRoutingKey(commonConstants.TopicSharedToken, entityType);
				}
				else
				{
					routingKey = fiber.BuildRoutingKey(commonConstants.TopicBroadcastToken);
					qs_all = true;
				}

				var qs_req = new ConnectivityInfo.Request
				{
					IgnoreSelfConnections = req.IgnoreSelfConnections
				};

				// The service-bus call is started without being awaited, so it runs while the
				// entity-bus call is awaited. Each call has its own 20-second timeout.
				Task<IEnumerable<ConnectivityInfo.Response>>? srv_rspsTask = null;
				if (qs_all)
				{
					// This routing key joins the broadcast token with the literal "Firefly".
					var srv_routingKey = fiber.BuildRoutingKey(commonConstants.TopicBroadcastToken, "Firefly");
					srv_rspsTask = fiber.BroadcastCallAsync<ConnectivityInfo.Response>(serviceBusConstants.ExchangeName, srv_routingKey, qs_req, cancellationToken, TimespanEx.FromSeconds(20)).AsTask();
				}

				var qs_rsps = await fiber.BroadcastCallAsync<ConnectivityInfo.Response>(entityBusConstants.ExchangeName, routingKey, qs_req, cancellationToken, TimespanEx.FromSeconds(20));
				if (qs_rsps == null) return new GetConnectivityInfo.Response { IsSuccess = false, Message = "Request broadcast failed" };

				foreach (var rsp in qs_rsps)
				{
					// The property pattern rejects a null reply, a reply with IsSuccess false, and
					// a reply whose Fibers is null, all in one check.
					if (rsp is not { IsSuccess: true, Fibers: not null }) continue;

					entitites.Add(new GetConnectivityInfo.EntityConnectivityInfo
					{
						Id		= rsp.GetEntityId(),
						Type	= Welbelio.Glow.API.Internal.EntityNames.ToSdk(rsp.GetEntityType()),
						Fibers	= rsp.Fibers
					});
				}

				// Service entries are added after every entity entry, so in the returned list
				// entities always come before services.
				if (srv_rspsTask != null)
				{
					var srv_rsps = await srv_rspsTask;
					if(srv_rsps != null)
						foreach (var rsp in srv_rsps)
						{
							if (rsp is not { IsSuccess: true, Fibers: not null }) continue;

							string serviceName	= rsp.GetServiceName();
							// A service entry's id joins the entity id and service name with a
							// hyphen. For example, entity "e1" and service "auth" give "e1-auth",
							// which keeps it apart from the entity's own entry.
							string id			= rsp.GetEntityId() + "-" + rsp.GetServiceName();

							entitites.Add(new GetConnectivityInfo.EntityConnectivityInfo
							{
								Id			= id,
								IsService	= true,
								ServiceName	= serviceName,
								Type		= Welbelio.Glow.API.Internal.EntityNames.ToSdk(rsp.GetEntityType()),
								Fibers		= rsp.Fibers
							});
						}
				}

				// The success response can hold an empty list when no reply passed the checks.
				return new GetConnectivityInfo.Response { IsSuccess = true, Entities = entitites };
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Unhandled exception in handle_Monitoring_Entities_GetConnectivityInfo");
				// Failures are asserted and reported the same way as in the health handler,
				// preferring the inner exception's message.
				return new GetConnectivityInfo.Response { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
    }
}

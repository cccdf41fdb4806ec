/*
 * Serves requests on a user's channel that are scoped to one quantum space: editing a service
 * group, plus incident, incident-filter, alert and user-generic-data operations. Most handlers
 * follow one shape. They call CheckPermission, then delegate to commonHelpers with User, the
 * literal false, qSpaceId and the request, and turn any exception into a failure response. The
 * service-group edit does its own work. It loads the group, checks the requested services against
 * the current hologram's firefly schema, replaces the group's entities and services, saves, writes
 * a timeline entry with a before/after changeset, and broadcasts a
 * ServiceGroupChangedAnnouncement. All handlers read qSpaceId, qSpace, User, Registry and
 * commonHelpers from the rest of the partial class.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.AnnouncementBus;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Base;
using Welbelio.Glow.Fiber;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System.Data;
using Qsp = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    using UserGenericData = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData;
	internal sealed partial class qSpaceChannel : CustomAsyncChannel
	{
		/// <summary>
		/// Replaces a group's description, entities and services in one save. A permission failure
		/// anywhere in the method reaches the outer catch and comes back with IsPermissionDenied
		/// set.
		/// </summary>
		public async Task<Qsp.ServiceGroups.Edit.Response> handle_qSpace_ServiceGroups_Edit(Qsp.ServiceGroups.Edit.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.ServicePermissions.ServiceGroup_Edit);

				await using var db = Registry.DB_Master.GetDB();

				// The lookup is limited to qSpaceId, so an Id belonging to another quantum space
				// gives the "Could not find" response. Both collections are loaded so that the
				// Clear calls below act on the group's existing links rather than on unloaded
				// navigations.
				var group = await db.ServiceGroups.Where(g => g.QuantumSpaceId == qSpaceId && g.Id == req.Id)
					.Include(g => g.Entities)
					.Include(g => g.Services)
					.FirstOrDefaultAsync();

				if (group == null)
				{
					return new Qsp.ServiceGroups.Edit.Response() { IsSuccess = false, Message = $"Could not find service group" };
				}

				// The snapshot is taken before any field is assigned, so WithChangeSet in the
				// timeline step can compare the old state with the edited group.
				var changeset_Before = group?.ToJSON();

				group.Description = req.Description;

				// Any service in the deployed schema that lists this group must stay assigned, and
				// the check runs before anything is saved. Example: schema service "api" lists
				// group "core". A request for that group with AssignedServices ["web"] is refused
				// naming 'api'. With ["API"] it passes, because both comparisons ignore case.
				var fireflies = qSpace.Hologram?.FireflySchema?.Services;
				if (fireflies != null)
				{
					foreach (var ffService in fireflies)
					{
						var swarms = ffService?.ServiceGroups;
						if (swarms != null)
						{
							foreach (var swarm in swarms)
							{
								if (string.Equals(swarm, group.NameLower, StringComparison.OrdinalIgnoreCase))
								{
									// When the service is in the request, continue skips the block
									// below, so the return is reached only for a missing service.
									// If AssignedServices is null, every schema service that names
									// the group causes a refusal.
									if (req.AssignedServices != null && req.AssignedServices.Any(x => string.Equals(x, ffService.Name, StringComparison.OrdinalIgnoreCase)))
										continue;
									{
										return new Qsp.ServiceGroups.Edit.Response() { IsSuccess = false, Message = $"Service '{ffService.Name}' assignment in service group is required by deployment" };
									}
								}
							}
						}
					}
				}

				// Entities are replaced wholesale rather than merged: a null collection gets a
				// fresh set, and an existing one is emptied.
				if (group.Entities == null)
				{
					group.Entities = new HashSet<Entity>();
				}
				else
				{
					group.Entities.Clear();
				}

				// Only entities of SdkType KaleidoscopeFiber whose Id appears in the request are
				// attached. Ids that match nothing, or that match another type, are dropped
				// without an error. A null or empty list leaves the group with no entities.
				if (req.AssignedEntities != null && req.AssignedEntities.Count > 0)
				{
					group.Entities.AddFromSource(
						await db.Entities.Where(e => e.SdkType == Welbelio.Glow.SDK.EntityTypes.KaleidoscopeFiber && req.AssignedEntities.Contains(e.Id))
							.ToListAsync());
				}

				if (group.Services == null)
				{
					group.Services = new HashSet<Service>();
				}
				else
				{
					group.Services.Clear();
				}

				// With a null AssignedServices the services collection stays empty after the Clear
				// above. That can only be reached when no schema service names this group.
				if (req.AssignedServices != null) {
					// Names are trimmed and lower-cased before matching against NameNORMALIZED,
					// and entries that come back null are discarded. Example: [" Web ", null]
					// becomes ["web"]. Names with no service in this quantum space are ignored.
					var assignedServices = req.AssignedServices.Select(s => s?.TrimOrNull()?.ToLowerInvariant()).WhereNotNull().ToList();
					group.Services.AddFromSource(
						await db.Services.Where(e => e.QuantumSpaceId == qSpaceId && assignedServices.Contains(e.NameNORMALIZED))
							.ToListAsync());
				}
				
				// A failed save returns a fixed message without the exception text. The timeline
				// entry and broadcast below are skipped, because the method returns first.
				try
				{
					await db.SaveChangesAsync();
				}
				catch
				{
					return new Qsp.ServiceGroups.Edit.Response() { IsSuccess = false, Message = $"Group update failed" };
				}

				// Recorded only after a successful save. The group id is serialized through
				// JsonBox as the value's payload, and the changeset pairs the earlier JSON
				// snapshot with the group as it now stands.
				await Helpers.SubmitTimelineEntry(
					qSpaceId, User.Id, eMessages.user_edited_servicegroup_for_qspace
				)
					.WithValue_User("user", User)
					.WithValue_QuantumSpace("qspace", qSpace)
					.WithValue("srvGroup", group.Name, new JsonBox<long>(group.Id).ToJSON(false, true, true, false))
					.WithChangeSet(changeset_Before, group)
					.SubmitAsync(Registry.DB_Master);

				// Runs after the data is committed, so a failure here is only asserted and the
				// response still reports success.
				try
				{
					// The cast to the concrete Fiber type gives access to BuildRoutingKey and
					// SendMessage. If SystemFiberMQ is another type, the cast throws
					// InvalidCastException, which the catch below handles like any other send
					// failure.
					var log = (Welbelio.Glow.Fiber.Fiber)Registry.SystemFiberMQ;
					var msg = new ServiceGroupChangedAnnouncement()
					{
						QuantumSpaceId = qSpaceId
					};
					// The routing key is built from the broadcast topic token, and the message
					// goes to the announcement-bus exchange, carrying only the quantum space id.
					var routingKey = log.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true);
					await log.SendMessage(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, routingKey, msg);
				}
				catch (Exception ex)
				{
					if (ex is not PermissionDeniedException)
						DebugEx.Assert(ex, "Unhandled exception while NewDeploymentAnnouncement");
				}

				return new Qsp.ServiceGroups.Edit.Response()
				{
					IsSuccess = true
				};
			}
			catch (Exception e)
			{
				// Permission denials are expected and not asserted. Other errors are asserted, and
				// the client receives the inner exception's message when there is one.
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.ServiceGroups.Edit.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		#region Incidents
		/// <summary>
		/// Requires the incident View permission, then returns the helper's response unchanged.
		/// </summary>
		public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response> handle_qSpace_Incidents_List(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// The check runs before the helper call, so a denied user never reaches the query.
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.View);

				return await commonHelpers.Incidents_List(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		/// <summary>
		/// No permission is checked here before delegating.
		/// </summary>
		public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response> handle_qSpace_Incidents_HasIncident(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// A PermissionDeniedException from the helper is caught first. It yields IsSuccess
				// = true with no other fields set, so the caller gets a plain success response
				// instead of a denial.
				return await commonHelpers.Incidents_HasIncident(User, false, qSpaceId, req, cancellationToken);
			}
			catch (PermissionDeniedException)
			{
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response()
				{
					IsSuccess = true,
				};
			}
			catch (Exception e)
			{
				// The earlier catch already takes PermissionDeniedException, so here the test is
				// always true and IsPermissionDenied is always false.
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}


		/// <summary>
		/// Requires the incident Delete permission. The deletion itself and its result come from
		/// commonHelpers.Incidents_Delete.
		/// </summary>
		public async Task<Qsp.Incidents.Delete.Response> handle_qSpace_Incidents_Delete(Qsp.Incidents.Delete.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.Delete);

				return await commonHelpers.Incidents_Delete(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.Delete.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}


		/// <summary>
		/// Requires the InReview permission before the helper changes the incident.
		/// </summary>
		public async Task<Qsp.Incidents.InReview.Response> handle_qSpace_Incidents_InReview(Qsp.Incidents.InReview.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.InReview);

				return await commonHelpers.Incidents_InReview(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.InReview.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		/// <summary>
		/// Requires the Resolve permission. Failures produce the same error response shape as the
		/// other handlers.
		/// </summary>
		public async Task<Qsp.Incidents.Resolved.Response> handle_qSpace_Incidents_Resolved(Qsp.Incidents.Resolved.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.Resolve);

				return await commonHelpers.Incidents_Resolved(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.Resolved.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		/// <summary>
		/// Requires the Archive permission before delegating to commonHelpers.Incidents_Archive.
		/// </summary>
		public async Task<Qsp.Incidents.Archive.Response> handle_qSpace_Incidents_Archive(Qsp.Incidents.Archive.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.Archive);

				return await commonHelpers.Incidents_Archive(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.Archive.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		/// <summary>
		/// Listing filters needs only the incident View permission, the same one used for listing
		/// incidents.
		/// </summary>
		public async Task<Qsp.Incidents.IncidentFilters.List.Response> handle_qSpace_Incidents_IncidentFilters_List(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.View);

				return await commonHelpers.IncidentFilters_List(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.IncidentFilters.List.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		/// <summary>
		/// Viewing a single filter also needs only View.
		/// </summary>
		public async Task<Qsp.Incidents.IncidentFilters.View.Response> handle_qSpace_Incidents_IncidentFilters_View(Qsp.Incidents.IncidentFilters.View.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.View);

				return await commonHelpers.IncidentFilters_View(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.IncidentFilters.View.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		public async Task<Qsp.Incidents.IncidentFilters.AddEdit.Response> handle_qSpace_Incidents_IncidentFilters_AddEdit(Qsp.Incidents.IncidentFilters.AddEdit.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// The five incident flags are OR-ed into one value for a single CheckPermission
				// call. Which combination of them satisfies the check is decided by
				// CheckPermission.
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.View | QuantumSpacePermissions.IncidentsPermissions.InReview | QuantumSpacePermissions.IncidentsPermissions.Resolve | QuantumSpacePermissions.IncidentsPermissions.Archive | QuantumSpacePermissions.IncidentsPermissions.Delete);

				return await commonHelpers.IncidentFilters_AddEdit(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.IncidentFilters.AddEdit.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		public async Task<Qsp.Incidents.IncidentFilters.Delete.Response> handle_qSpace_Incidents_IncidentFilters_Delete(Qsp.Incidents.IncidentFilters.Delete.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Deleting a filter passes the same combined flags as adding or editing one.
				await CheckPermission(QuantumSpacePermissions.IncidentsPermissions.View | QuantumSpacePermissions.IncidentsPermissions.InReview | QuantumSpacePermissions.IncidentsPermissions.Resolve | QuantumSpacePermissions.IncidentsPermissions.Archive | QuantumSpacePermissions.IncidentsPermissions.Delete);

				return await commonHelpers.IncidentFilters_Delete(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Incidents.IncidentFilters.Delete.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}
		#endregion

		#region Alerts
		/// <summary>
		/// Requires the management-alerts View permission. The alert list itself comes from
		/// commonHelpers.Alerts_List.
		/// </summary>
		public async Task<Qsp.Manage.Alerts.List.Response> handle_qSpace_Alerts_List(Qsp.Manage.Alerts.List.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.ManagementAlertsPermissions.View);

				return await commonHelpers.Alerts_List(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Manage.Alerts.List.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		/// <summary>
		/// Viewing one alert uses the same View permission as listing.
		/// </summary>
		public async Task<Qsp.Manage.Alerts.View.Response> handle_qSpace_Alerts_View(Qsp.Manage.Alerts.View.Request req, CancellationToken cancellationToken)
		{
			try
			{
				await CheckPermission(QuantumSpacePermissions.ManagementAlertsPermissions.View);

				return await commonHelpers.Alerts_View(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Manage.Alerts.View.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		public async Task<Qsp.Manage.Alerts.AddEdit.Response> handle_qSpace_Alerts_AddEdit(Qsp.Manage.Alerts.AddEdit.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// The permission depends on the request. A non-null Id means an existing alert is
				// edited and needs Edit, while a null Id means a new alert and needs Add. Example:
				// Id = 42 checks Edit, Id = null checks Add.
				await CheckPermission(req.Id != null ? QuantumSpacePermissions.ManagementAlertsPermissions.Edit : QuantumSpacePermissions.ManagementAlertsPermissions.Add);

				return await commonHelpers.Alerts_AddEdit(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Manage.Alerts.AddEdit.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}

		public async Task<Qsp.Manage.Alerts.Delete.Response> handle_qSpace_Alerts_Delete(Qsp.Manage.Alerts.Delete.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Requires the management-alerts Delete permission before delegating.
				await CheckPermission(QuantumSpacePermissions.ManagementAlertsPermissions.Delete);

				return await commonHelpers.Alerts_Delete(User, false, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new Qsp.Manage.Alerts.Delete.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}
		#endregion


		#region User Generic Data
		/// <summary>
		/// No permission is checked here. The helper is called without the boolean argument the
		/// other handlers pass, and a PermissionDeniedException it throws is reported with
		/// IsPermissionDenied set.
		/// </summary>
		public async Task<UserGenericData.List.Response> handle_UserGenericData_List(UserGenericData.List.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// The helper receives the connection's User and qSpaceId together with the
				// request, and its response is returned unchanged.
				return await commonHelpers.UserGenericData_List(User, qSpaceId, req, cancellationToken);
			}
			catch (Exception e)
			{
				// As in the other handlers, only errors other than permission denials are asserted
				// before the failure response is built.
				if (e is not PermissionDeniedException)
					DebugEx.Assert(e, "Unhandled exception");
				return new UserGenericData.List.Response()
				{
					IsSuccess = false,
					IsPermissionDenied = e is PermissionDeniedException,
					Message = e.InnerException?.Message ?? e.Message
				};
			}
		}
		#endregion
	}
}

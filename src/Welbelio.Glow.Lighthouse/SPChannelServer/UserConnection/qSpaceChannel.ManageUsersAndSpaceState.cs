/*
 * Request handlers on the per-connection quantum space channel that manage user role assignments
 * and the quantum space's own state. Each handler follows the same path: it checks a management
 * permission, opens a master database context, does its work and returns a response object. Any
 * exception is turned into a failed response instead of being thrown, and a permission denial is
 * flagged separately. The state handlers (enabled, maintenance, inspect) save to the database
 * first, then broadcast a high-priority announcement to entities on the fiber bus, wait briefly,
 * and finally record a timeline entry naming the acting user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio.SPChannel.Channels;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
	/// <summary>
	/// Adds the requested roles to the user within this quantum space, skipping any role the user
	/// already holds there, and saves all new rows in one SaveChangesAsync call.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Add.Response> handle_qSpace_Manage_Users_Add(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Add.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementUsersPermissions.Add);
			// Copied into a local so the query lambdas below capture a plain long value.
			long _qSpaceId = qSpaceId;

			await using var db = Registry.DB_Master.GetDB();

			var reqUserId = req.UserId;

			// The user must exist before any role rows are built; otherwise the handler fails with
			// "User not found".
			if(await db.Users.FirstOrDefaultAsync(u => u.Id == reqUserId) == null)
			{
				throw new Exception("User not found");
			}

			foreach(var roleId in req.Roles)
			{
				// The existing-row check goes through the role's own QuantumSpaceId, so only
				// assignments whose role belongs to this quantum space count as already present.
				if(!await db.QuantumSpaceUserRoles.AnyAsync(e => e.Role.QuantumSpaceId == _qSpaceId && e.UserId == reqUserId && e.RoleId == roleId))
				{
					var roleRecord = new QuantumSpaceUserRole
					{
						QuantumSpaceId = _qSpaceId,
						UserId = reqUserId,
						RoleId = roleId,
					};
		
					db.QuantumSpaceUserRoles.Add(roleRecord);

					// Loading the Role navigation by RoleId validates the requested role. If it
					// does not exist or belongs to another quantum space, the exception aborts the
					// request before SaveChangesAsync, so none of the roles in the request are
					// written.
					await db.Entry(roleRecord).Reference(r => r.Role).LoadAsync(cancellationToken);
					if(roleRecord.Role == null || roleRecord.Role.QuantumSpaceId != _qSpaceId)
					{
						throw new Exception("Role not found");
					}
				}
			}

			await db.SaveChangesAsync();

			return new()
			{
				IsSuccess = true,
			};
		}
		catch (Exception ex)
		{
			// PermissionDeniedException is the expected outcome of CheckPermission failing, so
			// only other exceptions raise the debug assertion.
			if (ex is not PermissionDeniedException)
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}

			// The inner exception's message is preferred when present, since database errors often
			// arrive wrapped in an outer exception.
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
 
	/// <summary>
	/// Replaces the user's whole role set in this quantum space with the requested roles.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Response> handle_qSpace_Manage_Users_Edit(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Edit.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementUsersPermissions.Edit);
			long _qSpaceId = qSpaceId;

			await using var db = Registry.DB_Master.GetDB();

			var reqUserId = req.UserId;

			if(await db.Users.FirstOrDefaultAsync(u => u.Id == reqUserId) == null)
			{
				throw new Exception("User not found");
			}

			foreach(var roleId in req.Roles)
			{
				// New rows are only tracked here and each role is validated the same way as in
				// Add; nothing has been deleted yet, so a "Role not found" failure leaves the
				// existing assignments untouched.
				var roleRecord = new QuantumSpaceUserRole
				{
					QuantumSpaceId = _qSpaceId,
					UserId = reqUserId,
					RoleId = roleId,
				};
	
				db.QuantumSpaceUserRoles.Add(roleRecord);

				await db.Entry(roleRecord).Reference(r => r.Role).LoadAsync(cancellationToken);
				if(roleRecord.Role == null || roleRecord.Role.QuantumSpaceId != _qSpaceId)
				{
					throw new Exception("Role not found");
				}
			}

			// ExecuteDeleteAsync runs against the database immediately and does not touch tracked
			// entities. This lets it remove the old assignments before SaveChangesAsync inserts
			// the new ones. Reversing these two steps would delete the freshly saved rows as well.
			await db.QuantumSpaceUserRoles
				.Where(k => k.Role.QuantumSpaceId == _qSpaceId && k.UserId == reqUserId)
				.ExecuteDeleteAsync();

			await db.SaveChangesAsync();

			return new()
			{
				IsSuccess = true,
			};
		}
		catch (Exception ex)
		{
			if (ex is not PermissionDeniedException)
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
	
	/// <summary>
	/// Removes every role assignment the user has in this quantum space; it succeeds even when the
	/// user has none.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Delete.Response> handle_qSpace_Manage_Users_Delete(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Delete.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementUsersPermissions.Delete);
			long _qSpaceId = qSpaceId;

			await using var db = Registry.DB_Master.GetDB();

			var reqUserId = req.UserId;

			// The delete is issued directly to the database and is complete once this await
			// returns.
			await db.QuantumSpaceUserRoles
				.Where(k => k.Role.QuantumSpaceId == _qSpaceId && k.UserId == reqUserId)
				.ExecuteDeleteAsync();

			await db.SaveChangesAsync();

			return new()
			{
				IsSuccess = true,
			};
		}
		catch (Exception ex)
		{
			if (ex is not PermissionDeniedException)
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
	
	/// <summary>
	/// Asks every entity on the entity bus to restart this quantum space's services and reports
	/// success only if all of them answer and all succeed.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Restart.Response> handle_qSpace_Manage_Restart(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Restart.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.Restart);
			long _qSpaceId = qSpaceId;
			var fiberMsgHandler = Registry.SystemFiberMQ;

			await using var db = Registry.DB_Master.GetDB();

			var fiberMsg = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Request()
			{
				QuantumSpaceId = _qSpaceId,
				ServiceName = null,
			};

			// The routing key is built from the broadcast topic token, so the call goes to all
			// listening entities rather than to a single one.
			string k = fiberMsgHandler.BuildRoutingKey(
				Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken,
				true);

			var resp = await fiberMsgHandler.BroadcastCallAsync<Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Response>
				(
						Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
						k,
						fiberMsg,
						cancellationToken
				);

			// A null result means the broadcast itself could not be made, which is reported
			// separately from individual entity failures.
			if(resp == null)
			{
				return new()
				{
					IsSuccess = false,
					Message = "Could not broadcast request",
				};
			}

			int onlineEntitiesAmount = Registry.EntityManager.OnlineEntities.Count();

			// The response count is compared against the number of online entities counted after
			// the broadcast returns. With 3 online entities, 2 responses give "Not all entities
			// responded in time", while 3 responses containing one failure give "Some services
			// failed to restart".
			bool allRespondsReceived = resp.Count() >= onlineEntitiesAmount;
			bool isSuccess = allRespondsReceived && resp.All(e => e.IsSuccess == true);

			return new()
			{
				IsSuccess = isSuccess,
				Message = isSuccess
					? null
					:
					 	allRespondsReceived
							? "Some services failed to restart"
							: "Not all entities responded in time"
				,
			};
		}
		catch (Exception ex)
		{
			if (ex is not PermissionDeniedException)
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
	
	/// <summary>
	/// Lists the domains bound to this quantum space. Reading them requires the management Edit
	/// permission.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings.Response> handle_qSpace_Manage_GetDomainBindings(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.Edit);
			long _qSpaceId = qSpaceId;
			var fiberMsgHandler = Registry.SystemFiberMQ;

			await using var db = Registry.DB_Master.GetDB();

			//We use a ToListAsync here so it does the database query here rather than later when we try to access the results
			List<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings.Response.DomainInfo> domains =
				await db.QuantumSpaceDomains.Where(q => q.QuantumSpaceId == _qSpaceId)
				.Select(d =>
					new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings.Response.DomainInfo()
					{
						Domain = d.Domain,
						DefaultService = d.DefaultService,
						CertificateId = d.CertificateId,
						StrictTransportSecurity = d.StrictTransportSecurity,
					}
				)
				.ToListAsync();

			// An empty list is still a success when no domains are bound.
			return new()
			{
				IsSuccess = true,
				Domains = domains,
			};
		}
		catch (Exception ex)
		{
			if (ex is not PermissionDeniedException)
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
	
	/// <summary>
	/// Persists the enabled flag, applies it to the in-memory qSpace, and announces the change to
	/// entities.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetEnabled.Response> handle_qSpace_Manage_SetEnabled(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetEnabled.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.EnableDisable);
			long _qSpaceId = qSpaceId;
			var fiberMQ = Registry.SystemFiberMQ;
			bool newState = req.IsEnabled;

			await using var db = Registry.DB_Master.GetDB();

			var qs = await db.QuantumSpaces.Where(q => q.Id == _qSpaceId).FirstOrDefaultAsync();
			// A missing quantum space row returns a plain failure without raising the debug
			// assertion.
			if(qs == null)
			{
				return new()
				{
					IsSuccess = false,
					Message = "Quantum Space not found",
				};
			}

			// Saved before the broadcast, so entities that reload state after the announcement
			// read the new value.
			qs.IsEnabled = newState;

			await db.SaveChangesAsync();

			//update the qSpace so the status is immediately applied on http requests
			qSpace.IsEnabled = newState;

			// The announcement is optional. A broadcast error is only traced by the inner catch,
			// so the request still succeeds once the database has been updated.
			if(fiberMQ != null)
			{
				try
				{
					var msg = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.QuantumSpaceIsEnabledChanged()
					{
						QuantumSpaceId = _qSpaceId,
						IsEnabled = newState,
					};


					var key = fiberMQ.BuildRoutingKey(
						Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken,
						true);
					
					await fiberMQ.SendMessage(
						Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
						key,
						msg,
						priority: Welbelio.SPChannel.MessagePriority.HighPriority
						);

					//Give entities some time to update the SPriorityEndpoint
					await Task.Delay(500);

				}
				catch (Exception ex)
				{
					Welbelio.DebugEx.TraceError(ex, $"Error while enabling/disabling qspace (enable:{newState})");
				}
			}

			// The timeline entry picks the enabled or disabled message from the new state and
			// records the acting user and the quantum space with its deployment.
			await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, newState ? API.Internal.Lighthouse.Timeline.eMessages.user_enabled_quantum_space : API.Internal.Lighthouse.Timeline.eMessages.user_disabled_quantum_space)
			.WithValue_User("user", User)
			.WithValue_QuantumSpace("qspace", qSpace)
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
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
	
	/// <summary>
	/// Persists the maintenance flag and announces it to entities in the same way as SetEnabled.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetMaintenance.Response> handle_qSpace_Manage_SetMaintenance(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetMaintenance.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.SetMaintenanceMode);
			long _qSpaceId = qSpaceId;
			var fiberMQ = Registry.SystemFiberMQ;
			bool newState = req.IsInMaintenance;

			await using var db = Registry.DB_Master.GetDB();

			var qs = await db.QuantumSpaces.Where(q => q.Id == _qSpaceId).FirstOrDefaultAsync();
			if(qs == null)
			{
				return new()
				{
					IsSuccess = false,
					Message = "Quantum Space not found",
				};
			}

			qs.IsInMaintenance = newState;

			await db.SaveChangesAsync();

			// Unlike SetEnabled, a send failure here is not caught locally. It reaches the outer
			// catch, and the request reports failure even though the new flag is already saved.
			if(fiberMQ != null)
			{
				var msg = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.QuantumSpaceMaintenanceModeChanged()
				{
					QuantumSpaceId = _qSpaceId,
					IsInMaintenance = newState,
				};


				var key = fiberMQ.BuildRoutingKey(
					Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken,
					true);
				
				await fiberMQ.SendMessage(
					Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
					key,
					msg,
					priority: Welbelio.SPChannel.MessagePriority.HighPriority
					);

				//Give entities some time to update the SPriorityEndpoint
				await Task.Delay(500);

			}

			// The timeline entry is written only after the announcement and the delay have
			// completed.
			await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, newState ? API.Internal.Lighthouse.Timeline.eMessages.user_entered_maintenance_quantum_space : API.Internal.Lighthouse.Timeline.eMessages.user_exited_maintenance_quantum_space)
			.WithValue_User("user", User)
			.WithValue_QuantumSpace("qspace", qSpace)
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
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}

	/// <summary>
	/// Persists inspect mode together with a normalized URL filter and broadcasts both to entities.
	/// </summary>
	public async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetInspectMode.Response> handle_qSpace_Manage_SetInspectMode(
		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetInspectMode.Request req,
		System.Threading.CancellationToken cancellationToken)
	{
		try
		{
			await CheckPermission(Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions.SetInspectMode);
			long _qSpaceId = qSpaceId;
			var fiberMQ = Registry.SystemFiberMQ;
			bool newState = req.IsInInspect;

			await using var db = Registry.DB_Master.GetDB();

			var qs = await db.QuantumSpaces.Where(q => q.Id == _qSpaceId).FirstOrDefaultAsync();
			if(qs == null)
			{
				return new()
				{
					IsSuccess = false,
					Message = "Quantum Space not found",
				};
			}

			string? urlFilter = "/" + req.UrlFilter?.Trim()?.TrimEnd('*')?.TrimStart('/')?.Replace("//", "/");

			// The filter is stored even when inspect mode is being turned off.
			qs.IsInInspect = newState;
			qs.InspectUrlFilter = urlFilter;

			await db.SaveChangesAsync();

			if(fiberMQ != null)
			{
				// The same normalized filter is sent to entities, so they match the value saved in
				// the database.
				var msg = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.QuantumSpaceInspectModeChanged()
				{
					QuantumSpaceId = _qSpaceId,
					IsInInspect = newState,
					UrlFilter = urlFilter,
				};


				var key = fiberMQ.BuildRoutingKey(
					Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken,
					true);
				
				// Sent on the announcement bus with high priority. As in SetMaintenance, a send
				// error fails the whole request after the save.
				await fiberMQ.SendMessage(
					Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
					key,
					msg,
					priority: Welbelio.SPChannel.MessagePriority.HighPriority
					);

				//Give entities some time to update the SPriorityEndpoint
				await Task.Delay(500);

			}

			// The entered or exited inspect message is chosen from the new state; the filter is
			// not added to the timeline entry.
			await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, newState ? API.Internal.Lighthouse.Timeline.eMessages.user_entered_inspect_quantum_space : API.Internal.Lighthouse.Timeline.eMessages.user_exited_inspect_quantum_space)
			.WithValue_User("user", User)
			.WithValue_QuantumSpace("qspace", qSpace)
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
			{
				Welbelio.DebugEx.Assert(ex, "Unhandled exception");
			}
			return new()
			{
				IsSuccess = false,
				IsPermissionDenied = ex is PermissionDeniedException,
				Message = ex.InnerException?.Message ?? ex.Message,
			};
		}
	}
}

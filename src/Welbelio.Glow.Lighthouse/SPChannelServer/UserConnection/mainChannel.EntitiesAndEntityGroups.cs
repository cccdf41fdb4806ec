/*
 * Handles the administrative requests on one user connection: restarting or forgetting an entity,
 * and listing, creating or editing entity groups. Each handler catches every exception and returns
 * a response with IsSuccess false and a message, so errors reach the caller as data rather than as
 * throws. Every handler except the listing one first requires the connection's user to be an
 * admin. Database work goes through Registry.DB_Master, either as a one-off ExecuteQueryAsync
 * lambda or as a context from GetDB disposed by await using. Restart and edit then talk to the
 * fiber message bus, and restart, create and edit record a timeline entry once the change has
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using EntityRestart = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using static Welbelio.Database;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	using SPChannelMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;

	internal sealed partial class mainChannel : IDisposable
	{
		/// <summary>
		/// Runs its checks in order (admin, entity row exists, entity online, fiber bus available),
		/// returning the first failure message, and only then sends an EntityRestart request on the
		/// entity bus.
		/// </summary>
		async Task<SPChannelMessages.Entities.RestartEntity.Response> handle_Entities_RestartEntity(SPChannelMessages.Entities.RestartEntity.Request req, CancellationToken cancellationToken)
		{
			try
			{
				var fiberMQ = Registry.SystemFiberMQ;

				string eId = req.EntityId;

				if (!user.IsAdmin)
					return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

				Entity? eInfo = await Registry.DB_Master.ExecuteQueryAsync(async db => { return await db.Entities.Where(e => e.Id == eId).FirstOrDefaultAsync(); });

				if (eInfo == null)
					return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = false, Message = "Invalid Entity Id" };

				if (Registry.EntityManager.IsOnline(eId) == false)
					return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = false, Message = "Entity is not online" };

				if (fiberMQ == null)
					return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = false, Message = "Invalid fiber" };

				var event_msg = new EntityRestart.Request();

				// The routing key is built from the entity-id topic token and this id, so the
				// request is addressed to the one target entity.
				var rk = fiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicEntityIdToken, eId);

				// For the running entity itself, the call runs on a background task after a 1000
				// ms delay, so the handler goes on to the timeline entry and returns success
				// without knowing the outcome; any error from that later call, including
				// cancellation through the captured token, is swallowed.
				if (eId == Registry.EntityId)
				{
					// If we are restarting the same entity on which we are running, do not wait for the ack
					_ = Task.Run(async () =>
					{
						await Task.Delay(1000);

						try
						{
							await fiberMQ.CallAsync(API.Internal.Fiber.EntityBus.Constants.ExchangeName, rk, event_msg, cancellationToken);
						}
						catch
						{

						}
					});
				}
				else
				{
					// Because of the as cast, both a missing reply and a reply of another type
					// lead to "Could not communicate with entity"; a reply with IsSuccess false
					// passes the entity's own message back.
					var resp = await fiberMQ.CallAsync(API.Internal.Fiber.EntityBus.Constants.ExchangeName, rk, event_msg, cancellationToken) as EntityRestart.Response;

					if (resp == null)
						return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = false, Message = "Could not communicate with entity" };

					if (resp.IsSuccess == false)
						return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = false, Message = resp.Message };
				}

				// Submit entry to timeline
				await Helpers
					.SubmitTimelineEntry(null, user.Id, eMessages.user_restarted_entity)
					.WithValue_User("user", user)
					.WithValue("entity", eId, new { eInfo.Name, eInfo.Type }.ToJSON())
					.SubmitAsync(Registry.DB_Master);

				return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = true };
			}
			catch (Exception exc)
			{
				DebugEx.Assert(exc, "Unhandled exception in handle_Entities_RestartEntity");

				// The inner exception's message is preferred when there is one, otherwise the
				// outer one is used.
				return new SPChannelMessages.Entities.RestartEntity.Response() { IsSuccess = false, Message = exc.InnerException?.Message ?? exc.Message };
			}
		}

		/// <summary>
		/// Deletes the entity's database row and drops it from Registry.EntityManager; it sends
		/// nothing on the bus and writes no timeline entry. The context is opened before the admin
		/// check, and the await using disposes it on every return path.
		/// </summary>
		async Task<SPChannelMessages.Entities.ForgetEntity.Response> handle_Entities_ForgetEntity(SPChannelMessages.Entities.ForgetEntity.Request req, CancellationToken cancellationToken)
		{
			try
			{
				var fiberMQ = Registry.SystemFiberMQ;

				string eId = req.EntityId;
				
				var db = Registry.DB_Master.GetDB();
				await using (db)
				{
					if (!user.IsAdmin)
						return new SPChannelMessages.Entities.ForgetEntity.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

					// This existence check runs on a separate query call; the entity is then
					// loaded again below on the opened context.
					Entity? eInfo = await Registry.DB_Master.ExecuteQueryAsync(async db => { return await db.Entities.Where(e => e.Id == eId).FirstOrDefaultAsync(); });

					if (eInfo == null)
						return new SPChannelMessages.Entities.ForgetEntity.Response() { IsSuccess = false, Message = "Invalid Entity Id" };

					// Loading through db makes this context track the entity, which Remove and
					// SaveChangesAsync need to delete the row; if the row is gone by now, the
					// delete is skipped but the manager removal still runs.
					var existingEntity = await db.Entities.FirstOrDefaultAsync(e => e.Id == eId);
					if (existingEntity != null)
					{
						db.Remove(existingEntity);
						await db.SaveChangesAsync();
					}

					// Reached only after the row was deleted or was absent; if SaveChangesAsync
					// throws, the catch returns failure and the entity stays in the manager.
					Registry.EntityManager.Remove(eId);

					return new SPChannelMessages.Entities.ForgetEntity.Response() { IsSuccess = true };
				}
			}
			catch (Exception exc)
			{
				DebugEx.Assert(exc, "Unhandled exception in handle_Entities_ForgetEntity");

				return new SPChannelMessages.Entities.ForgetEntity.Response() { IsSuccess = false, Message = exc.InnerException?.Message ?? exc.Message };
			}
		}

		/// <summary>
		/// Returns every entity group with the ids of its entities and quantum spaces.
		/// </summary>
		async Task<SPChannelMessages.EntityGroups.List.Response> handle_EntityGroups_List(SPChannelMessages.EntityGroups.List.Request req, CancellationToken cancellationToken)
		{
			try
			{
				var tableOfEntityGroups = await Registry.DB_Master.ExecuteQueryAsync(async db =>
				{
					var entityGroups = await db.EntityGroups
						.Include(g => g.Entities)
						.Include(g => g.QuantumSpaces)
						.ToListAsync();

					// The projection runs in memory on the loaded list; the id sequences stay lazy
					// and are enumerated by ToList only when the response is built, over
					// collections Include already loaded.
					return entityGroups.Select(g => new
					{
						Group = g,
						GroupEntities = g.Entities?.Select(e => e.Id),
						GroupQSpaces = g.QuantumSpaces?.Select(q => q.Id),
					}).ToList();
				}).ConfigureAwait(false);

				if (tableOfEntityGroups == null)
				{
					return new SPChannelMessages.EntityGroups.List.Response()
					{
						IsSuccess = false,
						Message = "Could not get entity groups from db",
					};
				}

				var resp = new SPChannelMessages.EntityGroups.List.Response()
				{
					IsSuccess = true,
					EntityGroups = [],
				};

				foreach (var eg in tableOfEntityGroups)
				{
					resp.EntityGroups.Add(new()
					{
						Id = eg.Group.Id,
						Name = eg.Group.Name,
						Description = eg.Group.Description,
						Entities = eg.GroupEntities?.ToList(),
						QuantumSpaces = eg.GroupQSpaces?.ToList(),
					});
				}

				return resp;
			}
			catch(Exception exc)
			{
				DebugEx.Assert(exc, "Unhandled exception in handle_qSpace_GetEntityGroups");

				// Unlike the entity handlers, only the outer exception's message is returned here.
				return new SPChannelMessages.EntityGroups.List.Response()
				{
					IsSuccess = false,
					Message = exc.Message,
				};
			}
		}

		/// <summary>
		/// Creates a group after checking that no existing group has the same name in lower case,
		/// attaching the requested entities by Id and quantum spaces by Name; values that match no
		/// row are left out without error.
		/// </summary>
		async Task<SPChannelMessages.EntityGroups.Create.Response> handle_EntityGroups_Create(SPChannelMessages.EntityGroups.Create.Request req, CancellationToken cancellationToken)
		{
			try
			{
				if (!user.IsAdmin)
					return new SPChannelMessages.EntityGroups.Create.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

				var reqName = req.Name?.TrimOrNull();

				if (reqName == null)
					return new SPChannelMessages.EntityGroups.Create.Response() { IsSuccess = false, Message = $"Entity group name '{reqName}' is invalid" };

				// Uniqueness is checked on the NameLower column, so for example " Edge " and
				// "EDGE" both become "edge" and clash with each other.
				string reqNameLower = reqName.ToLowerInvariant();

				var exists = await Registry.DB_Master.ExecuteQueryAsync(async db =>
				{
					return await db.EntityGroups.AnyAsync(group => group.NameLower == reqNameLower);
				});

				if (exists)
					return new SPChannelMessages.EntityGroups.Create.Response() { IsSuccess = false, Message = $"Service group '{reqName}' already exists" };

				var db = Registry.DB_Master.GetDB();
				await using (db)
				{
					var entities = new List<Entity>();

					if (req.AssignedEntities != null)
						entities = await db.Entities.Where(e => req.AssignedEntities.Contains(e.Id)).ToListAsync();

					List<QuantumSpace> qSpaces = [];

					if (req.AssignedQuantumSpaces != null)
						qSpaces = await db.QuantumSpaces.Where(e => req.AssignedQuantumSpaces.Contains(e.Name)).ToListAsync();

					EntityGroup group = new EntityGroup()
					{
						Name = reqName,
						NameLower = reqNameLower,
						Description = req.Description,
						Entities = entities,
						QuantumSpaces = qSpaces,
					};

					try
					{
						await db.AddAsync(group);
						await db.SaveChangesAsync();
					}
					catch
					{
						// A failed insert returns this specific message instead of the generic
						// exception text from the outer catch.
						return new SPChannelMessages.EntityGroups.Create.Response() { IsSuccess = false, Message = $"Could not add entity group '{reqName}' to db" };
					}

					// Submit entry to timeline
					await Helpers
						.SubmitTimelineEntry(null, user.Id, eMessages.user_created_entitygroup)
						.WithValue_User("user", user)
						.WithValue("entityGroup", reqName, new { req.Name, req.Description }.ToJSON())
						.WithChangeSet(null, group)
						.SubmitAsync(Registry.DB_Master);

					// group.Id is read after SaveChangesAsync, so it holds the value stored with
					// the new row.
					return new SPChannelMessages.EntityGroups.Create.Response() { IsSuccess = true, GroupId = group.Id };
				}
			}
			catch (Exception exc)
			{
				DebugEx.Assert(exc, "Unhandled exception");

				return new SPChannelMessages.EntityGroups.Create.Response() { IsSuccess = false, Message = exc.Message };
			}
		}
		/// <summary>
		/// Replaces a group's description and its entity and quantum space membership with the
		/// request's lists (quantum spaces matched by Id), saves once, announces the membership
		/// changes on the bus, and records a timeline entry with before and after states.
		/// </summary>
		async Task<SPChannelMessages.EntityGroups.Edit.Response> handle_EntityGroups_Edit(SPChannelMessages.EntityGroups.Edit.Request req, CancellationToken cancellationToken)
		{
			try
			{
				long reqId = req.Id;

				if (!user.IsAdmin)
					return new SPChannelMessages.EntityGroups.Edit.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

				var db = Registry.DB_Master.GetDB();
				await using (db)
				{
					var group = await db.EntityGroups.Where(g => g.Id == req.Id).Include(g => g.Entities).Include(g => g.QuantumSpaces).FirstOrDefaultAsync();
					if (group == null)
						return new SPChannelMessages.EntityGroups.Edit.Response() { IsSuccess = false, Message = $"Could not find entity group" };

					// The JSON snapshot is taken before any change, so the timeline change set
					// compares the old and new group.
					var changeset_Before = group?.ToJSON(removeNulls: true)!;

					group.Description = req.Description;

					// Set differences give the changes: with existing {A, B} and requested {B, C},
					// entitiesAdded is {C} and entitiesRemoved is {A}.
					HashSet<string> entitiesAdded = new HashSet<string>();
					HashSet<string> entitiesRemoved = new HashSet<string>();

					entitiesAdded.AddFromSource(req.AssignedEntities); // Add all assigned entities
					entitiesAdded.RemoveFromSource(group.Entities?.Select(e => e?.Id).WhereNotNull()); // and remove all those that already have assigned
					entitiesRemoved.AddFromSource(group.Entities?.Select(e => e?.Id).WhereNotNull()); // Take the existing entities
					entitiesRemoved.RemoveFromSource(req.AssignedEntities); // and remove all those that are assigned at the end

					HashSet<long> qspacesAdded = new HashSet<long>();
					HashSet<long> qspacesRemoved = new HashSet<long>();

					qspacesAdded.AddFromSource(req.AssignedQuantumSpaces);
					qspacesAdded.RemoveFromSource(group.QuantumSpaces?.WhereNotNull().Select(e => e.Id));
					qspacesRemoved.AddFromSource(group.QuantumSpaces?.WhereNotNull().Select(e => e.Id));
					qspacesRemoved.RemoveFromSource(req.AssignedQuantumSpaces);

					// Drop all non-ephemeral entities, the assigned ones are added back below
					group.Entities?.Where(e => !e.IsEphemeral).ToArray()?.ForEach(e => group.Entities.Remove(e));

					// A null or empty request list leaves the group holding only its ephemeral
					// entities.
					if (req.AssignedEntities != null && req.AssignedEntities.Count > 0)
					{
						var entities = await db.Entities.Where(e => req.AssignedEntities.Contains(e.Id)).ToListAsync();
						if (group.Entities == null)
							group.Entities = new HashSet<Entity>();
						group.Entities.AddFromSource(entities);
					}

					// Quantum spaces are all cleared, with no ephemeral exception, and then
					// re-added from the request by Id.
					group.QuantumSpaces?.Clear();

					if (req.AssignedQuantumSpaces != null && req.AssignedQuantumSpaces.Count > 0)
					{
						var qSpaces = await db.QuantumSpaces.Where(e => req.AssignedQuantumSpaces.Contains(e.Id)).ToListAsync();
						if (group.QuantumSpaces == null)
							group.QuantumSpaces = new HashSet<QuantumSpace>();
						group.QuantumSpaces.AddFromSource(qSpaces);
					}

					// This one save stores the description and both membership changes together.
					await db.SaveChangesAsync();

					// The announcement is sent only when membership changed, so a description-only
					// edit sends nothing; it lists the union of added and removed entity ids,
					// flags whether any quantum space was added, and gives the removed quantum
					// space ids.
					if (entitiesAdded.Count > 0 || entitiesRemoved.Count > 0 || qspacesAdded.Count > 0 || qspacesRemoved.Count > 0)
					{
						var msg = (Fiber.Fiber)Registry.SystemFiberMQ;

						var updMsg = new EntityGroupUpdateAnnouncement()
						{
							AffectedEntities = entitiesAdded.Concat(entitiesRemoved).ToHashSet(),
							QuantumSpacesAdded = qspacesAdded.Count > 0,
							RemovedQuantumSpaces = qspacesRemoved,
						};

						// The broadcast routing key sends the announcement to every listener
						// instead of one entity.
						var rksMqtt = msg.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true);
						await msg.SendMessage(API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, rksMqtt, updMsg, null, 0);

						// After sending, the handler waits 500 ms before writing the timeline
						// entry and returning.
						await Task.Delay(500);
					}

					// Both RemovedEntities and RemovedQSpaces hold Added and Removed arrays, or
					// are null when that kind of membership did not change.
					await Helpers
						.SubmitTimelineEntry(null, user.Id, eMessages.user_edited_entitygroup)
						.WithValue_User("user", user)
						.WithValue("entityGroup", group.Name, new { Id = group.Id, group.Name, group.Description }.ToJSON())
						.WithActionContext(new
						{
							RemovedEntities = entitiesAdded.Count == 0 && entitiesRemoved.Count == 0 ? null : new 
							{
								Added = entitiesAdded.ToArrayOrNull(),
								Removed = entitiesRemoved.ToArrayOrNull()
							},
							RemovedQSpaces = qspacesAdded.Count == 0 && qspacesRemoved.Count == 0 ? null : new
							{
								Added = qspacesAdded.ToArrayOrNull(),
								Removed = qspacesRemoved.ToArrayOrNull()
							},
						})
						.WithChangeSet(changeset_Before, group)
						.SubmitAsync(Registry.DB_Master);

					return new SPChannelMessages.EntityGroups.Edit.Response() { IsSuccess = true };
				}
			}
			catch (Exception exc)
			{
				DebugEx.Assert(exc, "Unhandled exception");

				return new SPChannelMessages.EntityGroups.Edit.Response() { IsSuccess = false, Message = exc.Message };
			}
		}
	}
}

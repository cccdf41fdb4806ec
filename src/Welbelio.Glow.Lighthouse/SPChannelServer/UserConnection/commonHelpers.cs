/*
 * Lists incidents from the master database, reports whether active ones exist, and moves incidents
 * between states or deletes them. Each handler uses the same scope rules as the alert handlers: a
 * space's rows, the system's rows (admins only), or the caller's own rows. Listing splits the
 * scope into Active, InReview, Resolved and Archived groups through LoadIncidentDescriptors, which
 * also looks up the linked alert's name and whether it is active. State changes and deletes run as
 * single bulk UPDATE or DELETE statements that bypass the change tracker and return row counts.
 * The active-incident check caches its two aggregate queries for ten seconds through the
 * second-level cache interceptor.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection {
	internal static partial class commonHelpers {
		/// <summary>
		/// Builds one scoped query and runs it four times, each with a state filter, so an incident
		/// in any other state appears in none of the groups.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response> Incidents_List(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						// Refused before any query, so non-admins never see system incidents.
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						var query = db.Incidents as IQueryable<Incident>;

						// qSpaceId takes precedence over systemIncidents; space and system
						// incidents both have UserId null.
						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}

						// Each call returns at most 1000 incidents, newest Timestamp first, and
						// performs its own alert lookups on the shared context.
						var activeIncidents = await commonHelpers.LoadIncidentDescriptors(db, query.Where(x => x.State == Welbelio.Glow.API.Internal.IncidentStates.Active)).ConfigureAwait(false);
						var inReviewIncidents = await commonHelpers.LoadIncidentDescriptors(db, query.Where(x => x.State == Welbelio.Glow.API.Internal.IncidentStates.InReview)).ConfigureAwait(false);
						var resolvedIncidents = await commonHelpers.LoadIncidentDescriptors(db, query.Where(x => x.State == Welbelio.Glow.API.Internal.IncidentStates.Resolved)).ConfigureAwait(false);
						var archivedIncidents = await commonHelpers.LoadIncidentDescriptors(db, query.Where(x => x.State == Welbelio.Glow.API.Internal.IncidentStates.Archived)).ConfigureAwait(false);

						// The total is the sum of the Active, InReview, Resolved and Archived list
						// sizes, each already capped at 1000.
						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response() {
							IsSuccess = true,
							TotalIncidentCount = activeIncidents.Count + inReviewIncidents.Count + resolvedIncidents.Count + archivedIncidents.Count,
							Active = activeIncidents,
							InReview = inReviewIncidents,
							Resolved = resolvedIncidents,
							Archived = archivedIncidents,
						};
					}
				}
			}
			catch (Exception exc) {
				// All failures are asserted and reported with the outer exception's message.
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}

		/// <summary>
		/// Projects the query into descriptors ordered by descending Timestamp and limited to 1000,
		/// then fills AlertName and IsAlertActive for entries linked to an alert. The caller
		/// supplies the scope; the alert lookup itself is not scoped.
		/// </summary>
		internal static async Task<List<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response.IncidentDescriptor>> LoadIncidentDescriptors(dbMasterSchemaContext db, IQueryable<Incident> query) {
			var incidents = await query.OrderByDescending(i => i.Timestamp).Select(m => new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List.Response.IncidentDescriptor() {
				Id = m.Id,
				Type = m.IncidentType,
				Flags = m.IncidentFlags,
				Timestamp = m.Timestamp,
				Category = m.Category,
				Title = m.Title,
				Description = m.Description,
				DataType = m.DataType,
				Data = m.Data,
				ReportedByEntityId = m.ReportedByEntityId,
				ReportedByEntityType = m.ReportedByEntityType2,
				TargetDeploymentId = m.TargetDeploymentId,
				TargetService = m.TargetService,
				TargetModule = m.TargetModule,
				TargetEndpoint = m.TargetEndpoint,
				TargetRayId = m.TargetRayId,
				TargetPhotonId = m.TargetPhotonId,
				Count = m.Count,
				AlertId = m.AlertId,
				AppJobQueueId = m.AppJobQueueId,
				AppJobId = m.AppJobId,

			}).Take(1000).ToListAsync().ConfigureAwait(false);

			// Runs one extra query per incident that has an AlertId, one after another on the same
			// context, so 1000 linked incidents mean up to 1000 round trips.
			foreach (var entry in incidents) {
				if (entry.AlertId != null) {
					var alert = await db.Alerts.Where(x => x.Id == entry.AlertId).Select(x => new { x.Name, x.AlertState }).FirstOrDefaultAsync().ConfigureAwait(false);
					// If the alert row is gone, AlertName and IsAlertActive keep their default
					// values.
					if (alert != null) {
						entry.AlertName = alert.Name;
						// Only Active counts as active; every other alert state reports false.
						entry.IsAlertActive = alert.AlertState == API.Internal.AlertStates.Active;
					}
				}
			}

			return incidents;
		}

		/// <summary>
		/// Moves the listed incidents to Archived with a single bulk UPDATE limited to the caller's
		/// scope. Ids outside the scope are skipped without error, so Changed can be smaller
		/// than the list. Example: IncidentIds [5, 9, 12] where 12 belongs to another user gives
		/// Changed 2.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Response> Incidents_Archive(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						var selectQuery = db.Incidents as IQueryable<Incident>;
						// The query is composed before the admin check, but nothing runs against
						// the database until after it.
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation",
							};
						}

						// Scope precedence is qSpaceId first, then systemIncidents, then the
						// caller's own incidents.
						if (qSpaceId != null) {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}
						// No state condition is applied, so incidents in any current state are
						// moved to Archived.
						var updated = await selectQuery.Where(x => req.IncidentIds!.Contains(x.Id)).ExecuteUpdateAsync(x => x.SetProperty(u => u.State, Welbelio.Glow.API.Internal.IncidentStates.Archived)).ConfigureAwait(false);
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Response() {
							IsSuccess = true,
							Changed = updated
						};
					}

				};
			} catch (Exception exc) {
				// PermissionDeniedException is flagged without an assert; a wrapped exception
				// reports its inner message.
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

		/// <summary>
		/// Deletes incidents in the scope: all Archived ones when PurgeArchived is set, otherwise
		/// those whose ids are listed. It reports the number of rows removed.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Response> Incidents_Delete(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation",
							};
						}

						var query = db.Incidents as IQueryable<Incident>;
						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}
						// Example: PurgeArchived true with IncidentIds [3] deletes every archived
						// incident in the scope, whether or not 3 is among them, and leaves a
						// non-archived incident 3 in place.
						if (req.PurgeArchived) {
							query = query.Where(g => g.State == Welbelio.Glow.API.Internal.IncidentStates.Archived);
						} else {
							// A null list returns Deleted 0 without a query, while an empty list
							// runs a DELETE that matches nothing.
							if (req.IncidentIds != null) {
								query = query.Where(g => req.IncidentIds.Contains(g.Id));
							}
							else {
								return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Response() {
									IsSuccess = true,
									Deleted = 0
								};
							}
						}
						// The DELETE runs directly in the database, and its row count becomes
						// Deleted.
						int deleted = await query.ExecuteDeleteAsync();

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Response() {
							IsSuccess = true,
							Deleted = deleted
						};
					}
				};
			} catch (Exception exc) {
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}

		/// <summary>
		/// Reports the highest IncidentType among the scope's Active incidents and how many there
		/// are. With none, IncidentType is null and ActiveIncidents is 0.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response> Incidents_HasIncident(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						// Only Active incidents are considered; InReview, Resolved and Archived
						// ones do not count.
						var query = db.Incidents.Where(g => g.State == Welbelio.Glow.API.Internal.IncidentStates.Active);
						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}
						// Results are cached for 10 seconds absolute, so a new or archived
						// incident can take up to 10 seconds to show. The maximum follows the
						// numeric order of the IncidentTypes values; with none it is null.
						Welbelio.Glow.SDK.IncidentTypes? incidents = await query.Cacheable(EFCoreSecondLevelCacheInterceptor.CacheExpirationMode.Absolute, TimeSpan.FromSeconds(10)).MaxAsync(g => (Welbelio.Glow.SDK.IncidentTypes?)g.IncidentType).ConfigureAwait(false);
						// The count is cached separately from the maximum, so the two values can
						// come from cache entries made at different moments within the 10 seconds.
						int count = await query.Cacheable(EFCoreSecondLevelCacheInterceptor.CacheExpirationMode.Absolute, TimeSpan.FromSeconds(10)).CountAsync();

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response() {
							IsSuccess = true,
							IncidentType = incidents,
							ActiveIncidents = count
						};
					}
				};
			} catch (Exception exc) {
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}

		/// <summary>
		/// Moves the listed incidents in the scope to InReview. No state condition is applied, so
		/// Resolved or Archived incidents can be moved back, and ids outside the scope are skipped.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Response> Incidents_InReview(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						var selectQuery = db.Incidents as IQueryable<Incident>;
						// The denial is returned before the composed query is ever executed.
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation",
							};
						}

						// The same three-way scope as the other handlers; qSpaceId wins over
						// systemIncidents.
						if (qSpaceId != null) {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}
						// Sent and applied directly by ExecuteUpdateAsync; Changed is the
						// number of rows that matched.
						var updated = await selectQuery.Where(x => req.IncidentIds!.Contains(x.Id)).ExecuteUpdateAsync(x => x.SetProperty(u => u.State, Welbelio.Glow.API.Internal.IncidentStates.InReview)).ConfigureAwait(false);
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Response() {
							IsSuccess = true,
							Changed = updated
						};
					}

				};
			} catch (Exception exc) {
				// PermissionDeniedException is flagged without an assert; a wrapped exception
				// reports its inner message.
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

		/// <summary>
		/// Moves the listed incidents in the scope to Resolved from any state, skipping ids outside
		/// the scope; Changed tells how many rows moved.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Response> Incidents_Resolved(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						var selectQuery = db.Incidents as IQueryable<Incident>;
						// Non-admins asking for the system scope are refused before any statement
						// runs.
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation",
							};
						}

						// Space and system incidents are those with UserId null; personal ones
						// match the caller's Id with no space.
						if (qSpaceId != null) {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							selectQuery = selectQuery.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}
						// Sent and applied directly by ExecuteUpdateAsync; Changed is the
						// number of rows that matched.
						var updated = await selectQuery.Where(x => req.IncidentIds!.Contains(x.Id)).ExecuteUpdateAsync(x => x.SetProperty(u => u.State, Welbelio.Glow.API.Internal.IncidentStates.Resolved)).ConfigureAwait(false);
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Response() {
							IsSuccess = true,
							Changed = updated
						};
					}

				};
			} catch (Exception exc) {
				// PermissionDeniedException is flagged without an assert; other exceptions are
				// asserted and report the inner message when there is one.
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

	}
}

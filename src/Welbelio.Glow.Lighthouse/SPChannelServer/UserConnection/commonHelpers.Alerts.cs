/*
 * Serves list, view, add/edit and delete requests for alert definitions stored in the master
 * database, and each method opens its own short-lived context from Registry.DB_Master. Every
 * method picks one of three scopes from its arguments: a quantum space's shared alerts when
 * qSpaceId is set, system-wide alerts when systemIncidents is set, and otherwise the caller's
 * personal alerts. The system scope needs an admin and is refused before any query, even when
 * qSpaceId also selects a space. Reads use untracked queries, while add/edit loads a tracked
 * entity so that SaveChangesAsync persists the edits. No exception leaves these methods; each
 * failure becomes a response with IsSuccess false and a message.
 */
using Microsoft.EntityFrameworkCore;
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection {
	internal static partial class commonHelpers {
		/// <summary>
		/// Returns the summary fields of every alert in the chosen scope, ordered by Id, without
		/// rule, timing or action data. An empty scope gives IsSuccess true and an empty list.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Response> Alerts_List(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						// Checked before any query, so a non-admin asking for system alerts gets
						// the denial response and the database is never read.
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						var query = db.Alerts.AsNoTracking();

						// qSpaceId takes precedence over systemIncidents, so with both set the
						// space's rows are returned. Space and system rows both have UserId null,
						// which keeps personal alerts out of them.
						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						} else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						} else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}
						// The projection runs in the database, so only the listed columns are
						// fetched.
						var alerts = await query.OrderBy(k => k.Id).Select(k => new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Response.Alert() {
							Id = k.Id,
							Name = k.Name,
							Description = k.Description,
							IsEnabled =k.IsEnabled,
							IsFaulted = k.IsFaulted,
							FaultMessage = k.FaultMessage,
							State = k.AlertState,
						}).ToListAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Response() {
							IsSuccess = true,
							Alerts = alerts
						};
					}
				}
			}
			catch (Exception exc) {
				// Every failure is asserted in debug builds and reported with the outer
				// exception's own message.
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}

		/// <summary>
		/// Returns the full definition of one alert, looked up by id under the same scope rules as
		/// the list, so an id from another scope reads as not found.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Response> Alerts_View(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Request req, CancellationToken cancellationToken) {
			try {
				long? alertId = req.Id;
				long userId = user.Id;
				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						var query = db.Alerts.AsNoTracking();

						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						} else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						} else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}

						// A null req.Id matches no row and ends in the not-found exception below.
						var requestedAlert = await query.Where(k => k.Id == alertId).FirstOrDefaultAsync().ConfigureAwait(false);
						if (requestedAlert == null) {
							// Caught below and returned as IsSuccess false with this text as the
							// message.
							throw new Exception("Alert not found");
						}

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Response() {
							IsSuccess = true,
							Id = requestedAlert.Id,
							Name = requestedAlert.Name,
							Description = requestedAlert.Description,
							IsEnabled = requestedAlert.IsEnabled,
							AlertState = requestedAlert.AlertState,

							WarmupTime = requestedAlert.WarmupTime,
							Cooldowntime = requestedAlert.Cooldowntime,

							AlertTriggerCategory = requestedAlert.AlertTriggerCategory,
							ActivationRule = requestedAlert.ActivationRule,
							DeactivationRule = requestedAlert.DeactivationRule,
							ActionJson = requestedAlert.ActionJson
						};
					}
				}
			}
			catch (Exception exc) {
				// A PermissionDeniedException skips the debug assert and sets IsPermissionDenied;
				// any other exception is asserted. When an exception wraps another, such as a
				// database update failure, the inner message is reported.
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

		/// <summary>
		/// Creates an alert when req.Id is null, and otherwise updates the alert with that id
		/// inside the scope; it returns the alert's Id. Name validation, a case-insensitive
		/// uniqueness check within the scope and the state resets all run in that order before a
		/// single SaveChangesAsync.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Response> Alerts_AddEdit(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Request req, CancellationToken cancellationToken) {
			try {
				req.Name = req.Name?.TrimOrNull();
				req.Description = req.Description?.TrimOrNull();

				// This check runs before the admin check, so a non-admin who sends a blank name
				// gets this message rather than the denial.
				if (string.IsNullOrWhiteSpace(req.Name)) {
					throw new Exception("No name specified");
				}

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						// The query is left tracked so that an edited alert loaded from it is
						// saved by SaveChangesAsync. The same scoped query also limits the
						// name-uniqueness check to this scope.
						var query = db.Alerts as IQueryable<Alert>;

						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == user.Id);
						}

						Alert? alert;
						bool edit = req.Id != null;
						
						if (!edit) {
							// A new alert belongs to the space or to the system when either of
							// those scopes is requested, and to the caller otherwise. Its Id is
							// assigned on save and read back for the response.
							alert = new Alert() {
								CreatedByUserId = user.Id,
								CreatedDate = DateTime.UtcNow,
								UserId = qSpaceId != null || systemIncidents ? null : user.Id,
								QuantumSpaceId = qSpaceId,
							};
						} else {
							// Loading through the scoped query means that an id belonging to
							// another user, another space or the system scope gives Not found.
							alert = await query.FirstOrDefaultAsync(k => k.Id == req.Id).ConfigureAwait(false);
							if (alert == null) {
								throw new Exception("Not found");
							}
						}

						if (!Extensions.IsCharacterSet(req.Name, Extensions.AlphaNumeric_WithUnderscore)) {
							throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
						}
						if (req.Name.Length > 512) {
							throw new Exception($"Name too long (max:{512})");
						}

						string reqKeyNameUpper = req.Name.ToUpper();
						// The uniqueness check is skipped only when editing and the normalized
						// name is unchanged. Renaming cpu_high to CPU_HIGH therefore passes, while
						// a new alert, or a rename to a name another alert in the scope already
						// holds, fails.
						if (!(edit && (edit && reqKeyNameUpper == alert.NameNormalized))) {
							if (await query.AnyAsync(k => k.NameNormalized == reqKeyNameUpper).ConfigureAwait(false)) {
								throw new Exception("Name already exists");
							}
						}
						// Computed before the fields are overwritten. It is true only for a
						// disabled-to-enabled transition, which clears any earlier fault below.
						bool start = alert.IsEnabled == false && req.IsEnabled == true;

						alert.Name = req.Name;
						alert.NameNormalized = reqKeyNameUpper;
						// Longer descriptions are cut by Clamp to 1024 with "..." as the marker.
						alert.Description = req.Description?.Clamp(1024, "...");
						alert.IsEnabled = req.IsEnabled;
						alert.AlertState = req.AlertState;

						alert.WarmupTime = req.WarmupTime;
						alert.Cooldowntime = req.Cooldowntime;

						alert.AlertTriggerCategory = req.AlertTriggerCategory;
						alert.ActivationRule = req.ActivationRule;
						alert.DeactivationRule = req.DeactivationRule;
						alert.ActionJson = req.ActionJson;

						alert.EditedByUserId = user.Id;
						alert.EditDate = DateTime.UtcNow;

						if (start) {
							alert.IsFaulted = false;
							alert.FaultMessage = null;
						}
						// A disabled alert always ends Idle with no warmup or cooldown deadlines,
						// overriding the requested AlertState; for example, IsEnabled false with
						// AlertState Active is stored as Idle.
						if (!alert.IsEnabled) {
							alert.CooldownEndAts = null;
							alert.WarmupEndAts = null;
							alert.AlertState = API.Internal.AlertStates.Idle;
						}

						if (!edit) {
							// Only new alerts are added here, because edited ones are already
							// tracked by this context.
							await db.Alerts.AddAsync(alert);
						}
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Response() {
							IsSuccess = true,
							Id = alert.Id
						};
					}
				}
			}
			catch (Exception exc) {
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

		/// <summary>
		/// Deletes the alert with req.Id inside the scope using a direct DELETE. An id outside the
		/// scope, or one already gone, deletes nothing and still reports IsSuccess true.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Response> Alerts_Delete(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Request req, CancellationToken cancellationToken) {
			try {
				long reqKeyId = req.Id;
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						var query = db.Alerts as IQueryable<Alert>;

						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}

						// ExecuteDeleteAsync sends the DELETE at once, outside the change tracker.
						await query.Where(k => k.Id == reqKeyId).ExecuteDeleteAsync().ConfigureAwait(false);
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Response() {
							IsSuccess = true,
						};
					}
				}
			}
			catch (Exception exc) {
				if (exc is not PermissionDeniedException) {
					// PermissionDeniedException is flagged rather than asserted; a wrapped
					// exception reports its inner message.
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}
	}
}

/*
 * Serves list, view, add/edit and delete requests for incident filters, which are records with a
 * name, a description, an enabled flag and a set of Filter_ fields, stored in the master database.
 * Each method opens its own context, applies the three-way scope of space rows, system rows or the
 * caller's own rows, and refuses the system scope to non-admins before querying. Add/edit trims
 * and validates the name, checks that its uppercase form is unique within the scope, and then
 * copies every Filter_ field from the request. Failures come back as responses with IsSuccess
 * false, never as exceptions.
 */
using Microsoft.EntityFrameworkCore;
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection {
	internal static partial class commonHelpers {
		/// <summary>
		/// Returns the Id, name, description and enabled flag of each filter in the scope, ordered
		/// by Id. The Filter_ fields are returned only by the view call.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response> IncidentFilters_List(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						// Refused before any query runs, so non-admins never read system filters.
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						var query = db.IncidentFilters.AsNoTracking();

						// With qSpaceId set, the space's filters are chosen even when
						// systemIncidents is also true; the admin check above still applies in
						// that case.
						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}
						var filters = await query.OrderBy(k => k.Id).Select(k => new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response.Filter() {
							Id = k.Id,
							Name = k.Name,
							Description = k.Description,
							IsEnabled = k.IsEnabled,
						}).ToListAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response() {
							IsSuccess = true,
							Filters = filters
						};
					}
				}
			}
			catch (Exception exc) {
				// Every failure is asserted in debug builds and reported with the outer
				// exception's message.
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}

		/// <summary>
		/// Returns one filter with all of its Filter_ fields. An id outside the scope, or a null
		/// id, produces the Filter not found failure.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Response> IncidentFilters_View(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Request req, CancellationToken cancellationToken) {
			try {
				long? filterId = req.Id;
				long userId = user.Id;
				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						var query = db.IncidentFilters.AsNoTracking();

						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}

						// Filtering by id on top of the scope means a row that exists but belongs
						// elsewhere yields null here.
						var requestedIncident = await query.Where(k => k.Id == filterId).FirstOrDefaultAsync().ConfigureAwait(false);
						if (requestedIncident == null) {
							throw new Exception("Filter not found");
						}

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Response() {
							IsSuccess = true,
							Id = requestedIncident.Id,
							Name = requestedIncident.Name,
							Description = requestedIncident.Description,
							IsEnabled = requestedIncident.IsEnabled,

							Filter_HashCode = requestedIncident.Filter_HashCode,
							Filter_IncidentType = requestedIncident.Filter_IncidentType,
							Filter_Title = requestedIncident.Filter_Title,
							Filter_Category = requestedIncident.Filter_Category,
							Filter_Description = requestedIncident.Filter_Description,
							Filter_Data = requestedIncident.Filter_Data,
							Filter_DataType = requestedIncident.Filter_DataType,
							Filter_ReportedByEntityType = requestedIncident.Filter_ReportedByEntityType,
							Filter_ReportedByEntityId = requestedIncident.Filter_ReportedByEntityId,
							Filter_TargetService = requestedIncident.Filter_TargetService,
							Filter_TargetModule = requestedIncident.Filter_TargetModule,
							Filter_TargetEndpoint = requestedIncident.Filter_TargetEndpoint
						};
					}
				}
			}
			catch (Exception exc) {
				// PermissionDeniedException is flagged through IsPermissionDenied without an
				// assert; other exceptions are asserted, and a wrapped exception reports its inner
				// message.
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

		/// <summary>
		/// Creates a filter when req.Id is null, or updates the scoped filter with that id,
		/// replacing every Filter_ field with the request's value. A field the request leaves null
		/// is therefore stored as null on an edit.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Response> IncidentFilters_AddEdit(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Request req, CancellationToken cancellationToken) {
			try {
				req.Name = req.Name?.TrimOrNull();
				req.Description = req.Description?.TrimOrNull();
				
				// This check runs before the admin check, so a blank name is reported even to a
				// non-admin asking for the system scope.
				if (string.IsNullOrWhiteSpace(req.Name)) {
					throw new Exception("No name specified");
				}

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						// Tracked, so an edited filter loaded from this query is written by
						// SaveChangesAsync; the query also bounds the uniqueness check.
						var query = db.IncidentFilters as IQueryable<IncidentFilter>;

						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == user.Id);
						}

						IncidentFilter? filter;
						bool edit = req.Id != null;

						if (!edit) {
							// QuantumSpaceId is not set here; it is assigned further down for new
							// and edited filters alike.
							filter = new IncidentFilter() {
								CreatedByUserId = user.Id,
								CreatedDate = DateTime.UtcNow,
								UserId = qSpaceId != null || systemIncidents ? null : user.Id,
							};
						} else {
							// A filter from another user, another space or the system scope is not
							// visible through this query and gives Not found.
							filter = await query.FirstOrDefaultAsync(k => k.Id == req.Id).ConfigureAwait(false);
							if (filter == null) {
								throw new Exception("Not found");
							}
						}

						// The name must consist of alphanumerics and underscores and may be at
						// most 512 characters long.
						if (!Extensions.IsCharacterSet(req.Name, Extensions.AlphaNumeric_WithUnderscore)) {
							throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
						}
						if (req.Name.Length > 512) {
							throw new Exception($"Name too long (max:{512})");
						}
						string reqKeyNameUpper = req.Name.ToUpper();
						// When an edit keeps the same uppercase name, the lookup is skipped so
						// that the filter does not collide with itself; any other name must be
						// unused in the scope.
						if (!(edit && (edit && reqKeyNameUpper == filter.NameNormalized))) {
							if (await query.AnyAsync(k => k.NameNormalized == reqKeyNameUpper).ConfigureAwait(false)) {
								throw new Exception("Name already exists");
							}
						}
						// For an edit, the scoped lookup already matched this QuantumSpaceId, so
						// the value is unchanged. For a new filter, this line places it in the
						// space, or in no space when qSpaceId is null.
						filter.QuantumSpaceId = qSpaceId;
						filter.Name = req.Name;
						filter.NameNormalized = reqKeyNameUpper;
						filter.Description = req.Description?.Clamp(1024, "...");
						filter.IsEnabled = req.IsEnabled;
						// Zero is stored as null: a request with Filter_HashCode 0 clears the
						// stored value, and 42 is stored as 42.
						filter.Filter_HashCode = req.Filter_HashCode == 0 ? null : req.Filter_HashCode;
						filter.Filter_IncidentType = req.Filter_IncidentType;
						filter.Filter_Title = req.Filter_Title;
						filter.Filter_Category = req.Filter_Category;
						filter.Filter_Description = req.Filter_Description;
						filter.Filter_Data = req.Filter_Data;
						filter.Filter_DataType = req.Filter_DataType;
						filter.Filter_ReportedByEntityType = req.Filter_ReportedByEntityType;
						filter.Filter_ReportedByEntityId = req.Filter_ReportedByEntityId;
						filter.Filter_TargetService = req.Filter_TargetService;
						filter.Filter_TargetModule = req.Filter_TargetModule;
						filter.Filter_TargetEndpoint = req.Filter_TargetEndpoint;
						filter.EditedByUserId = user.Id;
						filter.EditDate = DateTime.UtcNow;
						// Only new filters are added; edited ones are already tracked.
						if (!edit) {
							await db.IncidentFilters.AddAsync(filter);
						}
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Response() {
							IsSuccess = true,
							Id = filter.Id
						};
					}
				}
			}
			catch (Exception exc) {
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

		/// <summary>
		/// Deletes the filter with req.Id inside the scope. An id outside the scope removes nothing
		/// and still reports success.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Response> IncidentFilters_Delete(User user, bool systemIncidents, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Request req, CancellationToken cancellationToken) {
			try {
				long reqKeyId = req.Id;
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						if (systemIncidents && !user.IsAdmin) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Response() {
								IsSuccess = false,
								Message = "Access Denied. You are not authorized to perform this operation"
							};
						}

						var query = db.IncidentFilters as IQueryable<IncidentFilter>;

						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId && g.UserId == null);
						}
						else if (systemIncidents) {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == null);
						}
						else {
							query = query.Where(g => g.QuantumSpaceId == null && g.UserId == userId);
						}

						// ExecuteDeleteAsync issues the DELETE immediately, bypassing the change
						// tracker.
						await query.Where(k => k.Id == reqKeyId).ExecuteDeleteAsync().ConfigureAwait(false);
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Response() {
							IsSuccess = true,
						};
					}
				}
			}
			catch (Exception exc) {
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}
	}
}

/*
 * Stores and returns named data records that users save, each with a type and subtype, flags, a
 * public flag and a Data payload, optionally tied to a quantum space. Reads cover the caller's own
 * rows and, where asked, public rows of other users; writes and deletes touch only rows the caller
 * owns in exactly the given space, or with no space when qSpaceId is null. Unlike the alert and
 * filter handlers, these methods have no admin check and no system scope. Each method uses its own
 * context and returns failures as IsSuccess false.
 */
using Microsoft.EntityFrameworkCore;
namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection {
	internal static partial class commonHelpers {
		/// <summary>
		/// Lists the records matching req.DataType, and req.SubDataType when given, without their
		/// Data payload. Results are ordered by Id and capped at the first 1000.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Response> UserGenericData_List(User user, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						var query = db.UserGenericData as IQueryable<UserGenericData>;
						// When qSpaceId is null, no space filter is added, so records from every
						// space and from none are listed.
						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId);
						}
						query = query.Where(g => g.DataType == req.DataType);
						if (req.SubDataType != null) {
							query = query.Where(g => g.DataSubType == req.SubDataType.Value);
						}
						// IncludePublic adds other users' public records to the caller's own;
						// without it, only the caller's records are listed.
						if (req.IncludePublic) {
							query = query.Where(g => g.IsPublic == true || g.UserId == userId);
						}
						else {
							query = query.Where(g => g.UserId == userId);
						}
						var userData = await query.OrderBy(k => k.Id).Select(m => new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Response.cUserData() {
							Id = m.Id,
							Name = m.Name,
							Description = m.Description,
							DataType = m.DataType,
							SubDataType = m.DataSubType,
							Flags = m.Flags,
							IsPublic = m.IsPublic,
							CreatedDate = m.CreatedDate,
							EditDate = m.EditDate,
						}).Take(1000).ToListAsync().ConfigureAwait(false);



						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Response() {
							IsSuccess = true,
							UserData = userData
						};
					}
				}
			}
			catch (Exception exc) {
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}

		/// <summary>
		/// Returns one record, Data included, if it is the caller's or is public. When no row
		/// matches, userData is null and the field reads below throw; the catch turns that into
		/// IsSuccess false with the exception message.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Response> UserGenericData_Get(User user, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						var query = db.UserGenericData as IQueryable<UserGenericData>;
						if (qSpaceId != null) {
							query = query.Where(g => g.QuantumSpaceId == qSpaceId);
						}
						// Any user's public record is readable here; with qSpaceId null, the space
						// is not constrained.
						query = query.Where(g => g.IsPublic == true || g.UserId == userId);

						var userData = await query.Where(d => d.Id == req.Id).FirstOrDefaultAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Response() {
							IsSuccess = true,

							Id = userData.Id,
							Name = userData.Name,
							Description = userData.Description,
							DataType = userData.DataType,
							SubDataType = userData.DataSubType,
							Flags = userData.Flags,
							IsPublic = userData.IsPublic,
							Data = userData.Data,
							CreatedDate = userData.CreatedDate,
							EditDate = userData.EditDate,
						};
					}
				}
			}
			catch (Exception exc) {
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}

		/// <summary>
		/// Creates a record when req.Id is null, or updates the caller's record with that id; the
		/// response carries no Id.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Response> UserGenericData_AddUpdate(User user, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;
				long? reqId = req.Id;
				
				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						req.Name = req.Name?.TrimOrNull();
						req.Description = req.Description?.TrimOrNull();
						if (string.IsNullOrWhiteSpace(req.Name)) {
							throw new Exception("No name specified");
						}

						var query = db.UserGenericData as IQueryable<UserGenericData>;
						// Writes are limited to the caller's rows in exactly this space, or to
						// space-less rows when qSpaceId is null, even though the list may show
						// public rows of other users.
						if (qSpaceId != null) {
							query = query.Where(g => g.UserId == userId && g.QuantumSpaceId == qSpaceId);
						} else {
							query = query.Where(g => g.UserId == userId && g.QuantumSpaceId == null);
						}

						UserGenericData? userData;
						bool edit = reqId != null;

						if (!edit) {
							userData = new UserGenericData() {
								UserId = userId,
								QuantumSpaceId = qSpaceId,
								CreatedDate = DateTime.UtcNow,
							};
						} else {
							// A record owned by someone else, or one in a different space, is not
							// visible here and gives Not found.
							userData = await query.FirstOrDefaultAsync(k => k.Id == req.Id).ConfigureAwait(false);
							if (userData == null) {
								throw new Exception("Not found");
							}
						}

						if (!Extensions.IsCharacterSet(req.Name, Extensions.AlphaNumeric_WithUnderscore)) {
							throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
						}
						// Names here may be up to 1024 characters, and descriptions are clamped to
						// 4096 with "...".
						if (req.Name.Length > 1024) {
							throw new Exception($"Name too long (max:{1024})");
						}
						string reqKeyNameUpper = req.Name.ToUpper();
						// Uniqueness of the uppercase name holds only among the caller's rows in
						// this exact scope; an edit that keeps its own name skips the lookup.
						if (!(edit && (edit && reqKeyNameUpper == userData.NameNormalized))) {
							if (await query.AnyAsync(k => k.NameNormalized == reqKeyNameUpper).ConfigureAwait(false)) {
								throw new Exception("Name already exists");
							}
						}
						userData.Name = req.Name;
						userData.NameNormalized = reqKeyNameUpper;
						userData.Description = req.Description?.Clamp(4096, "...");
						userData.DataType = req.DataType;
						userData.DataSubType = req.SubDataType;
						userData.Flags = req.Flags;
						userData.IsPublic = req.IsPublic;
						userData.Data = req.Data;
						userData.EditDate = DateTime.UtcNow;

						if (!edit) {
							await db.UserGenericData.AddAsync(userData);
						}
						await db.SaveChangesAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Response() {
							IsSuccess = true
						};
					}
				}
			}
			catch (Exception exc) {
				if (exc is not PermissionDeniedException) {
					DebugEx.Assert(exc);
				}
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate.Response() {
					IsSuccess = false,
					IsPermissionDenied = exc is PermissionDeniedException,
					Message = exc.InnerException?.Message ?? exc.Message
				};
			}
		}

		/// <summary>
		/// Deletes the caller's records whose Id is in req.Ids, within the same exact scope as
		/// AddUpdate. Ids that are missing or belong to others are left alone, and the call still
		/// succeeds.
		/// </summary>
		public static async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Response> UserGenericData_Delete(User user, long? qSpaceId, Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Request req, CancellationToken cancellationToken) {
			try {
				long userId = user.Id;
				long[]idsToDelete = req.Ids;

				{
					using (dbMasterSchemaContext db = Registry.DB_Master.GetDB()) {
						// A null or empty id list succeeds at once without a query.
						if (idsToDelete == null || idsToDelete.Length == 0) {
							return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Response() {
								IsSuccess = true
							};
						}

						var query = db.UserGenericData as IQueryable<UserGenericData>;
						if (qSpaceId != null) {
							query = query.Where(g => g.UserId == userId && g.QuantumSpaceId == qSpaceId);
						} else {
							query = query.Where(g => g.UserId == userId && g.QuantumSpaceId == null);
						}

						// Contains is translated into an IN list sent to the database together
						// with the scope filter.
						query = query.Where(g => idsToDelete.Contains(g.Id));
						await query.ExecuteDeleteAsync().ConfigureAwait(false);

						return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Response() {
							IsSuccess = true
						};
					}
				}
			}
			catch (Exception exc) {
				DebugEx.Assert(exc);
				return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete.Response() {
					IsSuccess = false,
					Message = exc.Message
				};
			}
		}
	}
}

/*
 * Handles the user-management requests of a channel connection: creating, updating, enabling or
 * disabling, resetting passwords for and deleting users, and listing roles. Each handler checks
 * the caller's user.IsAdmin and Id and validates the input. It then works against
 * Registry.DB_Master, either through ExecuteQueryAsync lambdas or through a context from GetDB
 * that it disposes in finally. Each handler that changes data writes a timeline entry through
 * Helpers.SubmitTimelineEntry after the change is saved. No handler lets an exception escape;
 * failures come back as IsSuccess false with a message. Usernames are trimmed and lowercased
 * before any lookup or store, and root is shielded from creation, renaming, disabling and
 * deletion.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio.Cryptography;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement;
using ListRoles = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles;
using ResetPassword = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ResetPassword;
using Create = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create;
using Update = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Update;
using Delete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Delete;
using EnableDisable = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.EnableDisable;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
	internal sealed partial class mainChannel
	{
		/// <summary>
		/// Rejects non-admins, then lets Helpers.CheckUserCreateRequest veto the request by
		/// returning a non-null message, before the root name check runs.
		/// </summary>
		private async Task<Create.Response> handle_userManagement_Create(Create.Request req, CancellationToken cancellationToken)
		{
			try
			{
				string reqUserName = req.UserName;
				string reqUserNameLower = reqUserName?.TrimOrNull()?.ToLowerInvariant();
				long reqRoleId = req.RoleId;

				if (!user.IsAdmin)
					return new Create.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

				// Check username
				string error = await Helpers.CheckUserCreateRequest(req);
				if (error != null)
					return new Create.Response() { IsSuccess = false, Message = error };
				// reqUserNameLower is already trimmed and lowercased, so for example "ROOT "
				// arrives here as "root" and is refused.
				if (string.Equals(reqUserNameLower, "root", System.StringComparison.OrdinalIgnoreCase))
					return new Create.Response() { IsSuccess = false, Message = "Cannot create root user manually" };


				// Create user
				User newUser = null;
				long userID;
				try
				{
					var db_master = Registry.DB_Master;

					ConsoleEx.WriteLine($"Creating user {reqUserNameLower}...");
					// The server stores ComputeSha512 of the hash the client sent, not the sent
					// value itself. New users start enabled with both notification kinds on.
					newUser = new User
					{
						IsEnabled = true,

						Username = reqUserNameLower,
						Name = req.Name,
						Email = req.Email,
						PasswordHash = req.PasswordHash.ComputeSha512(),
						AllowedIp = req.AllowedIP,
						Description = req.Description?.Clamp(1014),

						RoleId = reqRoleId,
						Avatar = req.Avatar,

						CreatedTimestamp = System.DateTime.UtcNow,
						LastUpdateTimestamp = System.DateTime.UtcNow,

						AllowCreatingNewQuantumSpaces = req.AllowCreatingNewQuantumSpaces,
						AllowLighthouseWebAPI = req.AllowLighthouseWebAPI,

						PushNotifications = true,
						EmailNotifications = true,
					};
					// A key is attached only in SSHKey mode and only when the key text is not
					// blank. The key row points back at newUser through its User property, and its
					// fingerprint is computed on the server from the key text.
					if (req.AuthenticationMode == Create.Request.AuthenticationModes.SSHKey && !string.IsNullOrWhiteSpace(req.SSHKey))
					{
						var k = new System.Collections.Generic.List<UserAuthKey>()
						{
							new UserAuthKey
							{
								User = newUser,
								PublicKey = req.SSHKey,
								Comment = req.SSHKeyComment,
								Fingerprint = Welbelio.Cryptography.Asymmetric.Common.GetFingerprint(req.SSHKey),
								Name = "Default",
							},
						};

						newUser.UserAuthKeys = k;
					}

					// InsertAndReturnIdAsync yields the generated Id through the m => m.Id
					// selector. Any failure while building or inserting the user is caught below
					// and returned with its message, so no timeline entry is written.
					userID = await db_master.ExecuteQueryAsync((db) => db.InsertAndReturnIdAsync(newUser, m => m.Id)).ConfigureAwait(false);
				}
				catch (System.Exception ex)
				{
					ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while creating user({ex.Message})");
					return new Create.Response() { IsSuccess = false, Message = $"Unhandled exception occurred while creating user ({ex.Message})" };
				}

				// WithChangeSet(null, newUser) records the new user as the after-state with no
				// before-state. If this submission throws, the outer catch returns IsSuccess false
				// even though the insert has already run.
				await Helpers.SubmitTimelineEntry
				(
				   null,
				   user.Id,
				   API.Internal.Lighthouse.Timeline.eMessages.user_added_user
				)
				.WithValue_User("user", user)
				.WithValue_User("targetUser", newUser)
				.WithChangeSet(null, newUser)
				.SubmitAsync(Registry.DB_Master);

				return new Create.Response() { IsSuccess = true, userID = userID };
			}
			catch (System.Exception ex)
			{
				// The inner exception's message is preferred when one exists, otherwise the
				// exception's own message is used.
				return new Create.Response() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
		/// <summary>
		/// Validates username, name, email and avatar, then loads the target on a context this
		/// handler owns. It refuses to rename root or to move onto a taken name, snapshots the row,
		/// overwrites the editable fields and saves.
		/// </summary>
		private async Task<Update.Response> handle_userManagement_Update(Update.Request req, CancellationToken cancellationToken)
		{
			try
			{
				// Example: with caller Id 7 and req.Id null, reqId is 7 and both isSelf and
				// isSelfEditing are true, so role and quantum-space flags are left alone. With
				// req.Id 7, isSelf is true but isSelfEditing is false, so an admin can change its
				// own role.
				long reqId = req.Id ?? user.Id;
				string reqUserName = req.Username?.TrimOrNull()?.ToLowerInvariant();
				// A blank Name falls back to the trimmed Username in its original case, so Name
				// fails its check only when Username is blank too.
				string reqName = req.Name?.TrimOrNull() ?? req.Username?.TrimOrNull();
				string reqNewPasswordHash = req.NewPasswordHash?.TrimOrNull();
				bool isSelf = user.Id == reqId;
				bool isSelfEditing = req.Id is null;

				// Non-admins may edit only themselves. Which flags the caller may change is
				// decided separately further down.
				if (!user.IsAdmin && !isSelf)
					return new Update.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

				// Check username
				if (string.IsNullOrEmpty(reqUserName))
					return new Update.Response() { IsSuccess = false, Message = "Invalid Username" };
				if (reqUserName?.Length > 512)
					return new Update.Response() { IsSuccess = false, Message = $"Username length exceed maximum ({512})" };
				// FilterCharacterSet is used as a test here: if filtering to UsernameCharacterSet
				// changes the string, some character lay outside the set.
				if (reqUserName != reqUserName.FilterCharacterSet(API.Internal.Helpers.NamingHelpers.UsernameCharacterSet))
					return new Update.Response() { IsSuccess = false, Message = $"Username contains invalid characters" };

				// Check name
				if (string.IsNullOrEmpty(reqName))
					return new Update.Response() { IsSuccess = false, Message = "Invalid Name" };
				if (reqName?.Length > 512)
					return new Update.Response() { IsSuccess = false, Message = $"Name length exceed maximum ({512})" };

				// Check email
				if (req.Email?.Length > 512)
					return new Update.Response() { IsSuccess = false, Message = $"Email length exceed maximum ({512})" };

				// Avatar
				if (req.Avatar is { Length: > 1048576 })
					return new Update.Response() { IsSuccess = false, Message = $"Avatar file size exceeds maximum size ({1048576})" };

				// Exec
				var db = Registry.DB_Master.GetDB();
				try
				{
					// The role is checked only in the same case where it is written at the RoleId
					// assignment below. A self-edit skips the check because req.RoleId is ignored
					// then.
					if (user.IsAdmin && !isSelfEditing)
					{
						if (!(await db.Roles.AnyAsync(r => r.Id == req.RoleId)))
							return new Update.Response() { IsSuccess = false, Message = "Invalid Role" };
					}

					var targetUser = await db.Users.FirstOrDefaultAsync(u => u.Id == reqId);
					if (targetUser == null)
						return new Update.Response() { IsSuccess = false, Message = $"User with id:{reqId} does not exist" };

					// Root may keep its name but not be renamed. The request name is already
					// lowercased, so a stored "Root" with a request of "ROOT" passes.
					if (string.Equals(targetUser.Username, "root", StringComparison.OrdinalIgnoreCase))
					{
						if (reqUserName != "root")
							return new Update.Response() { IsSuccess = false, Message = "Cannot rename root user" };
					}

					// True only when the requested name differs from the target's current one and
					// some user already holds it. Keeping one's own name never collides.
					bool usernameChanged = targetUser.Username != reqUserName && await db.Users.AnyAsync(u => u.Username == reqUserName);
					if (usernameChanged)
						return new Update.Response() { IsSuccess = false, Message = $"Username '{reqUserName}' already exists" };

					// Serialized before any field changes, so the change set can compare old and
					// new values.
					var changeset_Before = targetUser?.ToJSON(false, false);

					// These fields are replaced outright, so a null Email, Description, AllowedIp
					// or Avatar in the request clears the stored value.
					targetUser.Email = req.Email;
					targetUser.Username = reqUserName;
					targetUser.Name = reqName;
					targetUser.Description = req.Description?.Clamp(1014);
					targetUser.PushNotifications = req.PushNotifications;
					targetUser.EmailNotifications = req.EmailNotifications;
					targetUser.AllowedIp = req.AllowedIp;
					targetUser.Avatar = req.Avatar;
					targetUser.LastUpdateTimestamp = System.DateTime.UtcNow;

					if (user.IsAdmin && !isSelfEditing)
						targetUser.RoleId = req.RoleId;

					if (user.IsAdmin && !isSelfEditing)
						targetUser.AllowCreatingNewQuantumSpaces = req.AllowCreatingNewQuantumSpaces;

					// Depends on the admin flag alone, so an admin editing itself without an Id
					// still sets it.
					if (user.IsAdmin)
						targetUser.AllowLighthouseWebAPI = req.AllowLighthouseWebAPI;

					// The sentinel string keeps the current hash. Any other value, after trimming,
					// is hashed with SHA-512 and stored.
					if (reqNewPasswordHash != "----preserve-password----")
					{
						targetUser.PasswordHash = reqNewPasswordHash.ComputeSha512();
					}

					await db.UpdateAsync(targetUser);
					await db.SaveChangesAsync();

					// Editing one's own account leaves no timeline entry. Edits of other users
					// record their before and after states.
					if (!isSelf)
						await Helpers.SubmitTimelineEntry(
							null, user.Id,
							API.Internal.Lighthouse.Timeline.eMessages.user_edited_user
						)
						.WithValue_User("user", user)
						.WithValue_User("targetUser", targetUser)
						.WithChangeSet(changeset_Before, targetUser)
						.SubmitAsync(Registry.DB_Master);

					return new Update.Response() { IsSuccess = true };
				}
				finally
				{
					// The GetDB context belongs to this handler and is disposed on every exit,
					// early returns included.
					if (db != null)
						await db.DisposeAsync();
				}
			}
			catch (System.Exception ex)
			{
				return new Update.Response() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
		/// <summary>
		/// Admin only. A non-blank Username overrides Id: for example " Alice " is lowercased and
		/// trimmed to "alice", looked up, and its Id replaces req.Id.
		/// </summary>
		private async Task<EnableDisable.Response> handle_userManagement_EnableDisable(EnableDisable.Request req, CancellationToken cancellationToken)
		{
			try
			{
				if (!user.IsAdmin)
					return new EnableDisable.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

				var db = Registry.DB_Master.GetDB();
				try
				{
					long reqId = req.Id;

					// Validate
					if (req.Username?.TrimOrNull() != null)
					{
						string reqUsernameLower = req.Username.ToLowerInvariant().Trim();
						var u_userid = await db.Users.Where(u => u.Username == reqUsernameLower).Select(u => (long?)u.Id).FirstOrDefaultAsync();
						if (u_userid is null)
							return new EnableDisable.Response() { IsSuccess = false, Message = $"User '{reqUsernameLower}' does not exist" };

						reqId = u_userid.Value;
					}
					var targetUser = await db.Users.FirstOrDefaultAsync(u => u.Id == reqId);
					if (targetUser == null)
						return new EnableDisable.Response() { IsSuccess = false, Message = $"User with id:{reqId} does not exist" };

					// Root can be enabled but not disabled. The test compares exactly against the
					// stored username.
					if (targetUser.Username == "root" && !req.NewState)
						return new EnableDisable.Response() { IsSuccess = false, Message = "Cannot disable root user" };

					targetUser.IsEnabled = req.NewState;
					targetUser.LastUpdateTimestamp = System.DateTime.UtcNow;

					await db.UpdateAsync(targetUser);
					await db.SaveChangesAsync();

					await Helpers.SubmitTimelineEntry
					(
						null,
						user.Id,
						req.NewState ? API.Internal.Lighthouse.Timeline.eMessages.user_enabled_user : API.Internal.Lighthouse.Timeline.eMessages.user_disabled_user
					)
					.WithValue_User("user", user)
					.WithValue_User("targetUser", targetUser)
					.SubmitAsync(Registry.DB_Master);

					// Once a disable is saved and logged, any live connection of the target is
					// closed without waiting. Errors from the lookup or the close are ignored, so
					// the response still reports success.
					if (!req.NewState)
					{
						try
						{
							if ((Registry.SPChannelServer?.Connections?.TryGetOrDefault(targetUser.Id)) is var conn and not null)
								conn.Close("Your user has been disabled"); // Intentionally _not_ awaited
						}
						catch {  }
					}

					return new EnableDisable.Response() { IsSuccess = true };
				}
				finally
				{
					if (db != null)
						await db.DisposeAsync();
				}
			}
			catch (System.Exception ex)
			{
				return new EnableDisable.Response() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
		/// <summary>
		/// The access check comes after the Username lookup because a non-admin may reset only its
		/// own password, and the target id is known only then. With neither Id nor Username given,
		/// reqId is 0.
		/// </summary>
		private async Task<ResetPassword.Response> handle_userManagement_ResetPassword(ResetPassword.Request req, CancellationToken cancellationToken)
		{
			try
			{
				var db = Registry.DB_Master.GetDB();
				try
				{
					long reqId = req.Id ?? 0;
					if (req.Username?.TrimOrNull() != null)
					{
						string reqUsernameLower = req.Username.ToLowerInvariant().Trim();
						var u_userid = await db.Users.Where(u => u.Username == reqUsernameLower).Select(u => (long?)u.Id).FirstOrDefaultAsync();
						if (u_userid is null)
							return new ResetPassword.Response() { IsSuccess = false, Message = $"User '{reqUsernameLower}' does not exist" };

						reqId = u_userid.Value;
					}

					if (!user.IsAdmin && reqId != user.Id)
						return new ResetPassword.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

					var targetUser = await db.Users.FirstOrDefaultAsync(u => u.Id == reqId);
					if (targetUser == null)
						return new ResetPassword.Response() { IsSuccess = false, Message = $"User with id:{reqId} does not exist" };

					// The stored value is SHA-512 of the client-supplied hash, as in Create and
					// Update.
					targetUser.PasswordHash = req.NewPasswordHash.ComputeSha512();
					targetUser.LastUpdateTimestamp = System.DateTime.UtcNow;

					await db.SaveChangesAsync();

					// Logged as user_edited_user, with no change set, even when the caller resets
					// its own password.
					await Helpers.SubmitTimelineEntry
					(
						null,
						user.Id,
						API.Internal.Lighthouse.Timeline.eMessages.user_edited_user
					)
					.WithValue_User("user", user)
					.WithValue_User("targetUser", targetUser)
					.SubmitAsync(Registry.DB_Master);

					return new ResetPassword.Response() { IsSuccess = true };
				}
				finally
				{
					if (db != null)
						await db.DisposeAsync();
				}
			}
			catch (System.Exception ex)
			{
				return new ResetPassword.Response() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
		/// <summary>
		/// Checks run in this order: blank or ill-formed name, admin rights, then the root guard.
		/// The existence count, the fetch and the delete are three separate ExecuteQueryAsync
		/// calls.
		/// </summary>
		private async Task<Delete.Response> handle_userManagement_Delete(Delete.Request req, CancellationToken cancellationToken)
		{
			try
			{
				string userName = req.UserName?.TrimOrNull();

				string userNameLower = userName?.ToLowerInvariant();
				if (string.IsNullOrWhiteSpace(userNameLower))
					return new Delete.Response() { IsSuccess = false, Message = "Invalid Username" };

				if (userNameLower != userNameLower.FilterCharacterSet(API.Internal.Helpers.NamingHelpers.UsernameCharacterSet))
					return new Delete.Response() { IsSuccess = false, Message = $"Username contains invalid characters" };

				if (!user.IsAdmin)
					return new Delete.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };

				if (userNameLower == "root")
					return new Delete.Response() { IsSuccess = false, Message = "Cannot delete root user" };

				User targetUser = null;
				try
				{
					var db_master = Registry.DB_Master;

					if (await db_master.ExecuteQueryAsync(async (db) => await db.Users.Where(_u => _u.Username == userNameLower).CountAsync()).ConfigureAwait(false) == 0)
						return new Delete.Response() { IsSuccess = false, Message = $"User {userName} not found." };

					targetUser = await db_master.ExecuteQueryAsync(async (db) => await db.Users.Where(_u => _u.Username == userNameLower).FirstOrDefaultAsync()).ConfigureAwait(false);

					ConsoleEx.WriteLine($"Deleting user {userNameLower}...");
					// Deletes through a stub User that carries only the fetched Id. A result of
					// zero or less is reported as a failure.
					if (await db_master.ExecuteQueryAsync(async (db) => await db.DeleteAsync(new User() { Id = targetUser.Id })).ConfigureAwait(false) <= 0)
						return new Delete.Response() { IsSuccess = false, Message = $"Could not delete user from db" };
				}
				catch (System.Exception ex)
				{
					ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while creating user({ex.Message})");
					return new Delete.Response() { IsSuccess = false, Message = $"Unhandled exception occurred ({ex.Message})" };
				}

				// targetUser was fetched before the delete, so the timeline entry can still name
				// the removed user.
				await Helpers.SubmitTimelineEntry
				(
				   null,
				   user.Id,
				   API.Internal.Lighthouse.Timeline.eMessages.user_deleted_user
				)
				.WithValue_User("user", user)
				.WithValue_User("targetUser", targetUser)
				.SubmitAsync(Registry.DB_Master);

				return new Delete.Response() { IsSuccess = true };
			}
			catch (System.Exception ex)
			{
				return new Delete.Response() { IsSuccess = false, Message = ex.InnerException?.Message ?? ex.Message };
			}
		}
		/// <summary>
		/// Returns every role keyed by Id, with only Id, Name and Privileges projected. A repeated
		/// Id would make Dictionary.Add throw, and the catch turns that into a failure response.
		/// </summary>
		private async Task<ListRoles.Response> handle_userManagement_ListRoles(ListRoles.Request req, CancellationToken cancellationToken)
		{
			try
			{
				var db_master = Registry.DB_Master;

				var roles = new System.Collections.Generic.Dictionary<long, ListRoles.Response.RoleInfo>();
				foreach (var qr in await db_master.ExecuteQueryAsync(async (db) => await db.Roles.Select(r => new { r.Id, r.Name, r.Privileges }).ToListAsync()).ConfigureAwait(false))
				{
					roles.Add(qr.Id, new ListRoles.Response.RoleInfo()
					{
						Id = qr.Id,
						Name = qr.Name,
						Privileges = qr.Privileges,
					});
				}

				return new ListRoles.Response() { IsSuccess = true, Roles = roles };
			}
			catch (System.Exception ex)
			{
				ConsoleEx.WriteLine($"*** ERROR : Unhandled exception occurred while listing roles ({ex.Message})");
				return new ListRoles.Response() { IsSuccess = false, Message = $"Unhandled exception occurred ({ex.Message})" };
			}
		}
	}
}

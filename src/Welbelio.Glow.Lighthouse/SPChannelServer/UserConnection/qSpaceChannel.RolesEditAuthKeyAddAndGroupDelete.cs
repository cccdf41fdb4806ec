/*
 * Holds three request handlers of the channel, each scoped to the channel's current quantum space:
 * one edits a role's name, description and permission fields, one creates a service auth key, and
 * one deletes a service group. Each handler first awaits a permission check, then opens a master
 * database context, validates and writes, and returns a response object. Any exception, a
 * permission failure included, is caught and turned into a failed response. Only failures other
 * than permission denials reach the debug assertion. The handlers share no state beyond the
 * qSpaceId and qSpace read from the channel.
 */
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.Base;
using Welbelio.Glow.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response> handle_qSpace_Manage_Roles_Edit(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // Runs before any database work. A PermissionDeniedException thrown here lands in
                // the catch below and sets IsPermissionDenied.
                await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ManagementRolesPermissions.Edit);

                // The query lambdas below use this local copy rather than the member.
                long _qSpaceId = qSpaceId;

                await using (var db = Registry.DB_Master.GetDB())
                {
                    // Trimming happens before the checks below, so surrounding whitespace counts
                    // toward neither the character check nor the 256-character limit.
                    req.Name = req.Name?.TrimOrNull();
                    req.Description = req.Description?.TrimOrNull();

                    if (string.IsNullOrWhiteSpace(req.Name))
                        throw new Exception("No name specified");

                    // Only letters, digits and underscore pass.
                    if (!req.Name.IsCharacterSet(Extensions.AlphaNumeric_WithUnderscore))
                        throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
                    if (req.Name.Length > 256)
                        throw new Exception($"Name too long (max:{256})");

                    // The upper-cased form is what uniqueness is checked against, so "Admin" and
                    // "ADMIN" count as the same name.
                    var reqKeyNameUpper = req.Name.ToUpper();

                    // Excluding the role's own Id lets a role keep its name or change only its
                    // case, such as "admin" to "Admin". This check runs before the existence
                    // check, so an unknown Id with a taken name reports "Name already exists".
                    if (await db.QuantumSpaceRoles.AnyAsync(k => k.QuantumSpaceId == _qSpaceId && k.Id != req.Id && k.NameNormalized == reqKeyNameUpper))
                    {
                        throw new Exception("Name already exists");
                    }

                    // Matching on QuantumSpaceId as well means an Id belonging to another space
                    // gives "Not found".
                    var role = await db.QuantumSpaceRoles.FirstOrDefaultAsync(k => k.QuantumSpaceId == _qSpaceId && k.Id == req.Id);

                    if (role == null)
                    {
                        throw new Exception("Not found");
                    }

                    // Every stored field is overwritten from the request, so whatever the request
                    // carries for each permission group replaces the saved value.
                    role.Name = req.Name;
                    role.NameNormalized = reqKeyNameUpper;
                    // Clamp limits the description to 1024 with a "..." marker, and a null
                    // description stays null.
                    role.Description = req.Description?.Clamp(1024, "...");
                    role.General = req.General;
                    role.Logs = req.Logs;
                    role.Entities = req.Entities;
                    role.Holograms = req.Holograms;
                    role.Services = req.Services;
                    role.Management = req.Management;
                    role.Incidents = req.Incidents;
                    role.Management_Jobs = req.Management_Jobs;
                    role.Management_Alerts = req.Management_Alerts;
                    role.Management_Users = req.Management_Users;
                    role.Management_Roles = req.Management_Roles;
                    role.Management_IPFiltering = req.Management_IPFiltering;
                    role.App_AppFeatureFlags = req.App_AppFeatureFlags;
                    role.App_AppCaches = req.App_AppCaches;
                    role.App_AppJobs = req.App_AppJobs;
                    role.App_AppStateMachines = req.App_AppStateMachine;

                    // One save commits the rename and all permission changes together.
                    await db.SaveChangesAsync();

                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response()
                    {
                        IsSuccess = true,
                    };
                }
            }
            catch (Exception ex)
            {
                // Permission denials are expected outcomes and are not asserted.
                if (ex is not PermissionDeniedException)
                {
                    DebugEx.Assert(ex, "Unhandled exception");
                }

                // The message prefers the inner exception's text, which for wrapped errors is
                // usually the more specific one.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }
        async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Response> handle_qSpace_Manage_ServiceAuthKey_Add(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // Requires the create permission for service auth keys, which is separate from the
                // role edit permission above.
                await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Create);

                long _qSpaceId = qSpaceId;

                await using (var db = Registry.DB_Master.GetDB())
                {
                    req.KeyName = req.KeyName?.TrimOrNull();
                    req.ServiceName = req.ServiceName?.TrimOrNull();

                    // Both names are required after trimming.
                    if (string.IsNullOrWhiteSpace(req.KeyName))
                        throw new Exception("No key name specified");
                    if (string.IsNullOrWhiteSpace(req.ServiceName))
                        throw new Exception("No service name specified");

                    // Only the key name is restricted. The service name may hold any characters
                    // and is filtered only when the prefix is built.
                    if (!req.KeyName.IsCharacterSet(Extensions.AlphaNumeric_WithUnderscore))
                    {
                        throw new Exception("Key name contains invalid characters (only alphanumeric and '_' are allowed)");
                    }

                    var reqKeyNameUpper = req.KeyName.ToUpper();

                    // Key names are unique per quantum space without regard to case. There is no
                    // Id to exclude, since the key is new.
                    if (await db.ServiceAuthKeys.AnyAsync(k => k.QuantumSpaceId == _qSpaceId && k.NameNormalized == reqKeyNameUpper))
                    {
                        throw new Exception("Key name already exists");
                    }

                    // Disallowed characters are stripped, then the result is clamped to 72. For
                    // example, "billing api!" becomes "billingapi", 10 characters, and is kept.
                    var entityIdPrefix = req.ServiceName.FilterCharacterSet(Welbelio.Extensions.AlphaNumeric_WithUnderscore).Clamp(72, null);

                    // A prefix under 6 characters is replaced by a random 6-character one. For
                    // example, "a.b" filters to "ab", which is too short.
                    if (string.IsNullOrWhiteSpace(entityIdPrefix) || entityIdPrefix.Length < 6)
                    {
                        entityIdPrefix = Welbelio.Cryptography.Tools.GenerateRandomAlphaNumericString(6, true, true);
                    }

                    // Prepending the space id ties the prefix to this space, so space 42 with
                    // "billingapi" gives "42-billingapi".
                    entityIdPrefix = $"{qSpaceId}-{entityIdPrefix}";

                    // The same 48-character nonce goes into the serialized key and into the
                    // KeyNonce column.
                    var nonce = Welbelio.Cryptography.Tools.GenerateRandomAlphaNumericString(48, true, true);

                    // KaleidoscopePublicKey is null when Registry.AuthKey is null.
                    var keyObj = new Welbelio.Glow.API.Internal.ServiceAuthKey()
                    {
                        QuantumSpaceId = qSpaceId,
                        QuantumSpaceName = qSpace.Name,
                        ServiceName = req.ServiceName,
                        Nonce = nonce,
                        KaleidoscopePublicKey = Registry.AuthKey?.AuthorityPublicKey,
                        EntityIdPrefix = entityIdPrefix,
                    };

                    // This one string is both stored as SerializedKey and returned to the caller
                    // as Key.
                    var key = keyObj.SerializeToString();

                    // The comment is stored as received, without trimming or a length check.
                    var authKey = new Welbelio.Glow.Lighthouse.ServiceAuthKey()
                    {
                        QuantumSpaceId = _qSpaceId,
                        Name = req.KeyName,
                        NameNormalized = reqKeyNameUpper,
                        Comment = req.Comment,
                        ServiceName = req.ServiceName,
                        KeyNonce = nonce,
                        CreatedAt = DateTime.UtcNow,
                        SerializedKey = key,
                    };

                    await db.ServiceAuthKeys.AddAsync(authKey);

                    // Id is read only after saving, so that a store-generated key value has been
                    // filled in.
                    await db.SaveChangesAsync();

                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Response()
                    {
                        IsSuccess = true,
                        KeyId = authKey.Id,
                        Key = key,
                    };
                }
            }
            catch (Exception ex)
            {
                if (ex is not PermissionDeniedException)
                {
                    DebugEx.Assert(ex, "Unhandled exception");
                }

                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message
                };
            }
        }
        async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response> handle_qSpace_ServiceGroups_Delete(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // Deleting a group needs its own permission.
                await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.ServiceGroup_Delete);

                await using (var dbService = Registry.DB_Master.GetDB())
                {
                    // The group must belong to the current space. Any other Id, including one from
                    // another space, gives "Service does not exist".
                    var service = await dbService.ServiceGroups.FirstOrDefaultAsync(f => f.QuantumSpaceId == qSpaceId && f.Id == req.Id);
                    if (service == null)
                        throw new Exception("Service does not exist");

                    // Remove only marks the entity, and the delete is sent to the database by the
                    // save that follows.
                    dbService.Remove(service);

                    await dbService.SaveChangesAsync();

                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                    {
                        IsSuccess = true,
                    };
                }
            }
            catch (Exception ex)
            {
                if (ex is not PermissionDeniedException)
                {
                    DebugEx.Assert(ex, "Unhandled exception");
                }

                // Builds the same failure shape as the other two handlers, with IsPermissionDenied
                // set only for permission failures.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message,
                };
            }
        }
    }
}

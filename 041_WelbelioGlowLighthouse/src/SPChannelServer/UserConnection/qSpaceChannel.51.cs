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
        /// <summary>
        /// Renames a role in the current space and replaces all of its permission settings.
        /// </summary>
        async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response> handle_qSpace_Manage_Roles_Edit(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Request req, CancellationToken cancellationToken)
        {
            try
            {
                await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ManagementRolesPermissions.Edit);

                // Copied once so every query below filters on the same space id.
                long _qSpaceId = qSpaceId;

                await using (var db = Registry.DB_Master.GetDB())
                {
                    req.Name = req.Name?.TrimOrNull();
                    req.Description = req.Description?.TrimOrNull();

                    if (string.IsNullOrWhiteSpace(req.Name))
                        throw new Exception("No name specified");

                    if (!req.Name.IsCharacterSet(Extensions.AlphaNumeric_WithUnderscore))
                        throw new Exception("Name contains invalid characters (only alphanumeric and '_' are allowed)");
                    if (req.Name.Length > 256)
                        throw new Exception($"Name too long (max:{256})");

                    // Names are compared upper-cased, so "Admin" and "ADMIN" count as the same
                    // name.
                    var reqKeyNameUpper = req.Name.ToUpper();

                    // The duplicate check skips the role being edited, so keeping a name or
                    // changing only its letter case passes. It runs before the lookup, so an
                    // unknown id with a clashing name reports "Name already exists" rather than
                    // "Not found".
                    if (await db.QuantumSpaceRoles.AnyAsync(k => k.QuantumSpaceId == _qSpaceId && k.Id != req.Id && k.NameNormalized == reqKeyNameUpper))
                    {
                        throw new Exception("Name already exists");
                    }

                    var role = await db.QuantumSpaceRoles.FirstOrDefaultAsync(k => k.QuantumSpaceId == _qSpaceId && k.Id == req.Id);

                    if (role == null)
                    {
                        throw new Exception("Not found");
                    }

                    role.Name = req.Name;
                    role.NameNormalized = reqKeyNameUpper;
                    // Long descriptions are clamped to 1024 characters with a "..." marker. A null
                    // description stays null.
                    role.Description = req.Description?.Clamp(1024, "...");
                    // Every permission field is overwritten from the request. A field left at its
                    // default in the request clears that permission.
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

                    await db.SaveChangesAsync();

                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response()
                    {
                        IsSuccess = true,
                    };
                }
            }
            catch (Exception ex)
            {
                // Permission denials are an expected result and are not asserted. Every other
                // failure asserts but still returns an error response instead of throwing.
                if (ex is not PermissionDeniedException)
                {
                    DebugEx.Assert(ex, "Unhandled exception");
                }

                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit.Response()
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
                await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.ServiceGroup_Delete);

                await using (var dbService = Registry.DB_Master.GetDB())
                {
                    // The lookup is scoped to the current space, so a group id from another space
                    // reads as missing.
                    var service = await dbService.ServiceGroups.FirstOrDefaultAsync(f => f.QuantumSpaceId == qSpaceId && f.Id == req.Id);
                    if (service == null)
                        throw new Exception("Service does not exist");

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

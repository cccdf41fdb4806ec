/*
 * Handles a connected user's requests to manage their own public authentication keys (add, delete)
 * and their registered devices (list, enable or disable, edit, delete). Every handler takes the
 * acting user's id from the connection's `user` field and scopes each query by it, so records of
 * other users are never read or changed. Each handler validates the request, writes to the master
 * database through `Registry.DB_Master`, then records a timeline entry describing the change.
 * Failures come back as a response with `IsSuccess` false and a message rather than as exceptions.
 * Unexpected exceptions are also written to the console. The key handlers run each query as a
 * separate `ExecuteQueryAsync` call, while the device handlers open one context with `GetDB` and
 * rely on change tracking for `SaveChangesAsync`.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Cryptography.Asymmetric;
using static Welbelio.Database;
using static Welbelio.DB_Extensions;
using static Welbelio.Extensions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Base.Entities;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using AuthKey = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey;
using Device = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
internal sealed partial class mainChannel : IDisposable
{
    /// <summary>
    /// Adds a key in a fixed order: reject a blank name or key, reject a duplicate name, reject a
    /// duplicate key value, compute the fingerprint, insert the row, and log the timeline entry.
    /// Each step returns early on failure, so nothing is written unless every check passes.
    /// </summary>
    private async Task<AuthKey.Add.Response> handle_userManagement_AuthKey_Add(AuthKey.Add.Request req, CancellationToken cancellationToken)
    {
        try
        {
            Database<dbMasterSchemaContext> db_master = Registry.DB_Master;

            long userId = user.Id;

            if (string.IsNullOrWhiteSpace(req.KeyName))
                return new AuthKey.Add.Response { IsSuccess = false, Message = "Invalid key name." };

            if (string.IsNullOrWhiteSpace(req.PublicKey))
                return new AuthKey.Add.Response { IsSuccess = false, Message = "Invalid public key." };

            // Counts this user's keys with the requested name. For example, if the user already
            // has a key named "laptop", the count is 1 and the request is refused; other users'
            // keys with that name are not counted.
            long userAuthKeyCount = await db_master.ExecuteQueryAsync(async (db) => await db.UserAuthKeys.Where(_k => _k.UserId == userId && _k.Name == req.KeyName).CountAsync()).ConfigureAwait(false);

            if (userAuthKeyCount > 0)
                return new AuthKey.Add.Response { IsSuccess = false, Message = "A key with this name already exists." };

            // Reuses the counter for the second uniqueness rule: the same public key text may not
            // be stored twice for one user, even under a different name.
            userAuthKeyCount = await db_master.ExecuteQueryAsync(async (db) => await db.UserAuthKeys.Where(_k => _k.UserId == userId && _k.PublicKey == req.PublicKey).CountAsync()).ConfigureAwait(false);

            if (userAuthKeyCount > 0)
                return new AuthKey.Add.Response { IsSuccess = false, Message = "A key with this value already exists." };

            // A null fingerprint means the key text could not be parsed, so unparseable keys are
            // never stored. The ":" argument is the separator used inside the returned fingerprint
            // string.
            string? fingerprint = Welbelio.Cryptography.Asymmetric.Common.GetFingerprint(req.PublicKey, separator: ":");
            if (fingerprint is null)
                return new AuthKey.Add.Response { IsSuccess = false, Message = "Could not parse key." };

            // The entity is built only after all checks pass; the timeline changeset below is also
            // built from this object.
            UserAuthKey keyInfo = new()
            {
                UserId = userId,
                Name = req.KeyName,
                PublicKey = req.PublicKey,
                Fingerprint = fingerprint,
                Comment = req.Comment
            };

            // This inner catch lets a failed insert report a database-specific message that
            // includes the exception text, instead of the generic message from the outer catch.
            try
            {
                await db_master.ExecuteQueryAsync(async (db) => await db.InsertAsync(keyInfo)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return new AuthKey.Add.Response { IsSuccess = false, Message = "Could not add key to db (" + ex.Message + ")" };
            }

            // Both "user" and "srcUser" are the acting user, because users manage their own keys
            // here. The key name goes into the entry together with its fingerprint as JSON. The
            // changeset from null to the new entity records a creation. This runs only after the
            // insert succeeded; an exception thrown here reaches the outer catch, which then
            // reports failure even though the key row is already stored.
            await Helpers.SubmitTimelineEntry(null, user.Id, eMessages.user_added_authkey_for_user)
                                                .WithValue_User("user", user)
                                                .WithValue_User("srcUser", user)
                                                .WithValue("authKey", req.KeyName, new { Fingerprint = fingerprint }.ToJSON())
                                                .WithChangeSet(null, keyInfo)
                                                .SubmitAsync(Registry.DB_Master);

            return new AuthKey.Add.Response { IsSuccess = true };
        }
        catch (Exception ex)
        {
            // Logged to the console as well as returned, so unexpected failures are visible on the
            // server side.
            ConsoleEx.WriteLine("*** ERROR : Unhandled exception occurred while adding auth key for user(" + ex.Message + ")");
            return new AuthKey.Add.Response { IsSuccess = false, Message = "Unhandled exception occurred (" + ex.Message + ")" };
        }
    }
    /// <summary>
    /// Deletes a key found by the user's id and the key name. `PublicKey` must be non-blank to pass
    /// validation, but only the name is used in the lookup.
    /// </summary>
    private async Task<AuthKey.Delete.Response> handle_userManagement_AuthKey_Delete(AuthKey.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            Database<dbMasterSchemaContext> db_master = Registry.DB_Master;

            long userId = user.Id;

            if (string.IsNullOrWhiteSpace(req.KeyName))
                return new AuthKey.Delete.Response { IsSuccess = false, Message = "Invalid key name." };

            if (string.IsNullOrWhiteSpace(req.PublicKey))
                return new AuthKey.Delete.Response { IsSuccess = false, Message = "Invalid public key." };

            // The Add handler refuses duplicate names per user, so at most one matching row is
            // expected; if more existed, `FirstOrDefaultAsync` would pick one of them.
            UserAuthKey? key = await db_master.ExecuteQueryAsync(async (db) => await db.UserAuthKeys.Where(_k => _k.UserId == userId && _k.Name == req.KeyName).FirstOrDefaultAsync());

            if (key is null)
                return new AuthKey.Delete.Response { IsSuccess = false, Message = "Key not found." };

            try
            {
                await db_master.ExecuteQueryAsync(async (db) => await db.DeleteAsync(key)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return new AuthKey.Delete.Response { IsSuccess = false, Message = "Could not delete key from db (" + ex.Message + ")" };
            }

            // The fingerprint is taken from the stored row, not the request, so the entry
            // describes the key that was actually removed. No changeset is attached.
            await Helpers.SubmitTimelineEntry(null, user.Id, eMessages.user_deleted_authkey_from_user)
                                            .WithValue_User("user", user)
                                            .WithValue_User("srcUser", user)
                                            .WithValue("authKey", req.KeyName, new { key.Fingerprint }.ToJSON())
                                            .SubmitAsync(Registry.DB_Master);

            return new AuthKey.Delete.Response { IsSuccess = true };
        }
        catch (Exception ex)
        {
            ConsoleEx.WriteLine("*** ERROR : Unhandled exception occurred while removing auth key for user(" + ex.Message + ")");
            return new AuthKey.Delete.Response { IsSuccess = false, Message = "Unhandled exception occurred (" + ex.Message + ")" };
        }
    }

    /// <summary>
    /// Lists all of the user's devices ordered by `Id`; an empty list is still returned with
    /// `IsSuccess` true.
    /// </summary>
    private async Task<Device.List.Response> handle_userManagement_Device_List(Device.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            long userId = user.Id;

            Database<dbMasterSchemaContext> db_master = Registry.DB_Master;

            await using dbMasterSchemaContext db = db_master.GetDB();
            {
                // The current time is captured once, so every device's online state is judged
                // against the same instant.
                var now = DateTime.UtcNow;

                // `AsNoTracking` is used because the rows are only read and copied into response
                // objects.
                List<UserDevice> devices = await db.UserDevices.Where(d => d.UserId == userId)
                                                                .OrderBy(k => k.Id)
                                                                .AsNoTracking()
                                                                .ToListAsync();

                // A device counts as online when its last ping was under 25 seconds before `now`.
                // For example, a ping 10 seconds ago gives 10 < 25, so the device is online; one
                // 30 seconds ago gives 30 < 25, which is false, so it is offline.
                return new Device.List.Response()
                {
                    IsSuccess = true,
                    Devices = [.. devices.Select(d => new Device.List.Response.DeviceInfo
                    {
                        Id = d.Id,
                        DeviceId = d.DeviceId,
                        IsEnabled = d.IsEnabled,
                        IsOnline = (now - d.LastOnlinePingTimestamp).TotalSeconds < 25,
                        Name = d.Name,
                        Description = d.Description,
                        Comment = d.Comment,
                        DevicePlatform = d.DevicePlatform,
                        DeviceType = d.DeviceType,
                        NotificationsEnabled = d.NotificationsEnabled,
                        NotificationFilter_Incidents_MinLevel = d.NotificationFilter_Incidents_MinLevel,
                        LastKnownIP = d.LastKnownIP,
                        LastKnownLoginTimestamp = d.LastKnownLoginTimestamp,
                    }
                    )],
                };
            }
        }
        catch (Exception ex)
        {
            ConsoleEx.WriteLine("*** ERROR : Unhandled exception occurred while listing for user devices (" + ex.Message + ")");
            return new Device.List.Response { IsSuccess = false, Message = "Unhandled exception occurred (" + ex.Message + ")" };
        }
    }
    /// <summary>
    /// Sets a device's enabled flag. The device is looked up by both user id and device id, so an
    /// id belonging to another user yields "Device not found."
    /// </summary>
    private async Task<Device.EnableDisable.Response> handle_userManagement_Device_EnableDisable(Device.EnableDisable.Request req, CancellationToken cancellationToken)
    {
        try
        {
            long userId = user.Id;
            long devId = req.Id;

            // Used only to word the database error message.
            string actionStr = req.Enable ? "Enable" : "Disable";

            Database<dbMasterSchemaContext> db_master = Registry.DB_Master;

            await using dbMasterSchemaContext db = db_master.GetDB();
            {
                // The entity is loaded with tracking, which is what lets the property change below
                // be written by `SaveChangesAsync`.
                var dev = await db.UserDevices.FirstOrDefaultAsync(k => k.UserId == userId && k.Id == devId);

                if (dev is null)
                    return new Device.EnableDisable.Response { IsSuccess = false, Message = "Device not found." };

                try
                {
                    dev.IsEnabled = req.Enable;

                    await db.SaveChangesAsync();
                }
                catch (Exception ex1)
                {
                    return new Device.EnableDisable.Response { IsSuccess = false, Message = $"Could not {actionStr} device (db) ({ex1.Message})" };
                }

                // The timeline message type follows `req.Enable`. The device is described by a
                // JSON snapshot in which `DeviceType` is stored as its enum name.
                await Helpers.SubmitTimelineEntry(null, user.Id, req.Enable ? eMessages.user_enabled_device : eMessages.user_disabled_device)
                                                .WithValue_User("user", user)
                                                .WithValue("device", dev.Name, new { dev.Id, dev.DeviceId, dev.Name, dev.DevicePlatform, DeviceType = dev.DeviceType.ToString(), dev.LastKnownIP }.ToJSON())
                                                .SubmitAsync(Registry.DB_Master);

                return new Device.EnableDisable.Response { IsSuccess = true };
            }
        }
        catch (Exception ex)
        {
            ConsoleEx.WriteLine("*** ERROR : Unhandled exception occurred while applying device changes (" + ex.Message + ")");
            return new Device.EnableDisable.Response { IsSuccess = false, Message = "Unhandled exception occurred (" + ex.Message + ")" };
        }
    }
    /// <summary>
    /// Overwrites every editable field from the request, so a null `Name`, `Description` or
    /// `Comment` in the request clears the stored value. Callers must send current values for
    /// fields they do not mean to change.
    /// </summary>
    private async Task<Device.Update.Response> handle_userManagement_Device_Update(Device.Update.Request req, CancellationToken cancellationToken)
    {
        try
        {
            long userId = user.Id;
            long devId = req.Id;

            Database<dbMasterSchemaContext> db_master = Registry.DB_Master;

            await using dbMasterSchemaContext db = db_master.GetDB();
            {
                var dev = await db.UserDevices.FirstOrDefaultAsync(k => k.UserId == userId && k.Id == devId);

                if (dev is null)
                    return new Device.Update.Response { IsSuccess = false, Message = "Device not found." };

                // The pre-change state is serialized to JSON before any property changes, because
                // `dev` is then modified in place. The changeset below needs this JSON to compare
                // old and new values.
                string? changeset_Before = dev?.ToJSON(removeNulls: true, ignoreDefault: true);

                try
                {
                    // Text is trimmed before clamping, so surrounding whitespace does not count
                    // toward the limit. The "..." string is passed to `Clamp` as the marker for
                    // shortened text.
                    dev.Name = req.Name?.TrimOrNull()?.Clamp(1021, "...");
                    dev.Description = req.Description?.TrimOrNull()?.Clamp(4093, "...");
                    dev.Comment = req.Comment?.TrimOrNull()?.Clamp(4093, "...");
                    // Notification settings are copied as-is, with no validation of the minimum
                    // level.
                    dev.NotificationsEnabled = req.NotificationsEnabled;
                    dev.NotificationFilter_Incidents_MinLevel = req.NotificationFilter_Incidents_MinLevel;
                    await db.SaveChangesAsync();
                }
                catch (Exception ex1)
                {
                    return new Device.Update.Response { IsSuccess = false, Message = "Could not update device (db) (" + ex1.Message + ")" };
                }

                // The changeset pairs the JSON taken before the edit with the updated entity, so
                // the entry shows what changed. The "device" value reflects the new name.
                await Helpers.SubmitTimelineEntry(null, user.Id, eMessages.user_edited_device)
                                                .WithValue_User("user", user)
                                                .WithValue("device", dev.Name, new { dev.Id, dev.DeviceId, dev.Name, dev.DevicePlatform, DeviceType = dev.DeviceType.ToString(), dev.LastKnownIP }.ToJSON())
                                                .WithChangeSet(changeset_Before, dev)
                                                .SubmitAsync(Registry.DB_Master);

                return new Device.Update.Response { IsSuccess = true };
            }
        }
        catch (Exception ex)
        {
            ConsoleEx.WriteLine("*** ERROR : Unhandled exception occurred while applying device changes (" + ex.Message + ")");
            return new Device.Update.Response { IsSuccess = false, Message = "Unhandled exception occurred (" + ex.Message + ")" };
        }
    }
    /// <summary>
    /// Removes a device after confirming it belongs to the user. A missing or foreign id yields
    /// "Device not found."
    /// </summary>
    private async Task<Device.Delete.Response> handle_userManagement_Device_Delete(Device.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            long userId = user.Id;
            long devId = req.Id;

            Database<dbMasterSchemaContext> db_master = Registry.DB_Master;

            await using dbMasterSchemaContext db = db_master.GetDB();
            {
                var dev = await db .UserDevices.FirstOrDefaultAsync(k => k.UserId == userId && k.Id == devId);

                if (dev is null)
                    return new Device.Delete.Response { IsSuccess = false, Message = "Device not found." };

                try
                {
                    // `Remove` only marks the tracked entity; the row is deleted when
                    // `SaveChangesAsync` runs.
                    db.UserDevices.Remove(dev);

                    await db.SaveChangesAsync();
                }
                catch (Exception ex1)
                {
                    return new Device.Delete.Response { IsSuccess = false, Message = "Could not delete device from db (" + ex1.Message + ")" };
                }

                // The removed entity object still holds its values in memory, so its id, name and
                // other details can be logged after the row is gone.
                await Helpers.SubmitTimelineEntry(null, user.Id, eMessages.user_deleted_device)
                                                .WithValue_User("user", user)
                                                .WithValue("device", dev.Name, new { dev.Id, dev.DeviceId, dev.Name, dev.DevicePlatform, DeviceType = dev.DeviceType.ToString(), dev.LastKnownIP }.ToJSON())
                                                .SubmitAsync(Registry.DB_Master);

                return new Device.Delete.Response { IsSuccess = true };
            }
        }
        catch (Exception ex)
        {
            ConsoleEx.WriteLine("*** ERROR : Unhandled exception occurred while removing device from user(" + ex.Message + ")");
            return new Device.Delete.Response { IsSuccess = false, Message = "Unhandled exception occurred (" + ex.Message + ")" };
        }
    }
}

using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Firefly;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.GlowMeta;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Common;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Backup.Common;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Channels;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Cargo;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.DRP;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Locks;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Permissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Push;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Routes;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Services;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Settings;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Volumes;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Collections.Ingress;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.DNS.Servers;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.DNS.Zones;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Functions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Functions.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Functions.Service;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Functions.Task;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Functions.User;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Users;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Users.PasswordReset;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.SystemServices;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.TaskExecution;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.EntryDetails;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.InfoProvider;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.Info;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.Router;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.Router.Common;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.Router.Support;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Services.Glow.Report.v1.API;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse.API.Logger;
using Welbelio.Glow.Lighthouse.Networking;
using Welbelio.Glow.Lighthouse.WebUI.API.Hosting;
using Welbelio.Glow.Lighthouse.WebUI.API.RoundAgent;
using Welbelio.Glow.Lighthouse.Helpers;
using Welbelio.Glow.Lighthouse.SPChannelServer.EntityDiscovery.Transport.Query;
using Welbelio.Glow.SDK.DataEvents;
using Welbelio.Glow.SDK.EntityState;
using Welbelio.Glow.Snapshots;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages;
using EntityTypes = Welbelio.Glow.API.Firefly.EntityTypes;
using VerifyVolumeCompatibilityRequestResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Cargo.VolumeReservationRequestResponse;
using Welbelio.Glow.Lighthouse.Orchestration;
using Welbelio.Glow.Lighthouse.WebUI.API;
using Welbelio.ExpressionParser;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        #region handle_qSpace_ServiceGroups_Delete
        /// <summary>
        /// Deletes a service group in this space. It refuses the default group and any group still
        /// named by a deployed service, then records a timeline entry and broadcasts the change.
        /// </summary>
        private async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response> handle_qSpace_ServiceGroups_Delete(API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Request req)
        {
            try
            {
                // A denial throws PermissionDeniedException, which the outer catch turns into
                // IsPermissionDenied. No database work happens before this check.
                await CheckPermission(API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions.QS_SG_DELETE);

                var gId = req.Id;

                // dbMaster starts as null so the finally block disposes it only if GetDB returned
                // one.
                dbMasterSchemaContext? dbMaster = null;
                try
                {
                    dbMaster = Registry.DB_Master.GetDB();

                    // Filtering on qSpaceId makes a group id from another space look the same as a
                    // missing one. Include loads the group's entities into the context, so they
                    // are tracked when the group is removed.
                    var g = await dbMaster.ServiceGroups.Where(g => g.QuantumSpaceId == qSpaceId && g.Id == req.Id).Include(g => g.Entities).FirstOrDefaultAsync();

                    if (g == null)
                    {
                        return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                        {
                            IsSuccess = false,
                            Message = "Could not find service group",
                        };
                    }

                    // A group named "*" is the space's default group and must never be removed,
                    // whatever its contents.
                    if (g.Name == "*")
                    {
                        return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                        {
                            IsSuccess = false,
                            Message = "Cannot delete default service group",
                        };
                    }

                    var groupNameLower = g.NameLower;

                    // Services name their group in lower case, so the match uses NameLower. A
                    // missing hologram, schema or service list counts as not in use, because "==
                    // true" turns null into false.
                    if (qSpace.Hologram?.FireflySchema?.Services?.Any(s => s.ServiceGroup == groupNameLower) == true)
                    {
                        return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                        {
                            IsSuccess = false,
                            Message = "Service group is already in use. Deploy a new version of services that does not require it.",
                        };
                    }

                    // Remove only marks the group as deleted. Nothing reaches the database until
                    // SaveChangesAsync succeeds.
                    dbMaster.Remove(g);
                    try
                    {
                        await dbMaster.SaveChangesAsync();
                    }
                    catch
                    {
                        // A failed save returns a fixed message instead of the exception text. It
                        // returns before the timeline entry and the announcement, so neither is
                        // recorded for a group that still exists.
                        return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                        {
                            IsSuccess = false,
                            Message = "Group delete failed",
                        };
                    }

                    // The timeline entry is written only after the delete is saved. g.Name and
                    // g.Id can still be read from the tracked object after removal.
                    await Helpers.SubmitTimelineEntry(qSpaceId, User.Id, eMessages.SG_Deleted)
                        .WithValue_User("user", User)
                        .WithValue_QuantumSpace("qspace", qSpace)
                        .WithValue("srvGroup", g.Name, new { id = g.Id }.ToJSON())
                        .SubmitAsync(Registry.DB_Master);

                    // A failed broadcast is logged here and swallowed. The group is already gone,
                    // so the caller still receives success.
                    try
                    {
                        var fiber = Registry.SystemFiberMQ;
                        // The announcement carries only the space id, not the group, so receivers
                        // must reload the space's groups themselves.
                        var announcement = new API.Internal.Lighthouse.FiberMessages.ServiceGroupChangedAnnouncement()
                        {
                            QuantumSpaceId = qSpaceId,
                        };
                        await fiber.SendMessage(API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true), announcement);
                    }
                    catch (Exception ex)
                    {
                        if (ex is PermissionDeniedException == false)
                        {
                            DebugEx.Assert(ex, "Unhandled exception while NewDeploymentAnnouncement");
                        }
                    }

                    return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                    {
                        IsSuccess = true,
                    };
                }
                finally
                {
                    if (dbMaster != null)
                    {
                        await dbMaster.DisposeAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Permission denials are an expected outcome, so only other exceptions raise an
                // assert.
                if (ex is PermissionDeniedException == false)
                {
                    DebugEx.Assert(ex, "Unhandled exception");
                }
                // The inner exception's message is preferred, since the outer one often only wraps
                // it.
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Delete.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message,
                };
            }
        }
        #endregion

        #region handle_qSpace_ServiceGroups_Get
        /// <summary>
        /// Returns one group of this space with its name, description, entity ids and service
        /// names.
        /// </summary>
        private async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Response> handle_qSpace_ServiceGroups_Get(API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Request req)
        {
            try
            {
                long gId = req.Id;

                dbMasterSchemaContext? dbMaster = null;
                try
                {
                    dbMaster = Registry.DB_Master.GetDB();

                    // The projection runs in the database, so only ids and names are loaded, not
                    // whole entities or services. An id from another space gives null, as a
                    // missing one does.
                    var group = await dbMaster.ServiceGroups.Where(group => group.QuantumSpaceId == qSpaceId && group.Id == gId).Select(g => new
                    {
                        Id = g.Id,
                        Name = g.Name,
                        Description = g.Description,
                        Entities = g.Entities.Select(s => s.Id).ToList(),
                        Services = g.Services.Select(s => s.Name).ToList(),
                    }).FirstOrDefaultAsync();

                    // A missing group is reported as a failed response rather than thrown.
                    if (group == null)
                    {
                        return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Response()
                        {
                            IsSuccess = false,
                            Message = "Could not get service group from db",
                        };
                    }
                    else
                    {
                        return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Response()
                        {
                            IsSuccess = true,
                            Name = group.Name,
                            Description = group.Description,
                            Entities = group.Entities,
                            Services = group.Services,
                        };
                    }
                }
                finally
                {
                    if (dbMaster != null)
                    {
                        await dbMaster.DisposeAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Permission denials are expected, so only other exceptions raise an assert.
                if (ex is PermissionDeniedException == false)
                {
                    DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_ServiceGroups_Get");
                }
                return new API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Response()
                {
                    IsSuccess = false,
                    IsPermissionDenied = ex is PermissionDeniedException,
                    Message = ex.InnerException?.Message ?? ex.Message,
                };
            }
        }
        #endregion
    }
}

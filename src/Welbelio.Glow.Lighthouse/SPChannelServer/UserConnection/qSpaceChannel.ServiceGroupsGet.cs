/*
 * Answers a request for one service group in this channel's quantum space by reading it from the
 * master database and mapping it into a Get response. The query projects only the group's name,
 * description, entity ids and service names, so no full entity graph is loaded. A missing group
 * and any thrown exception both come back as a response with IsSuccess false rather than as an
 * exception.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Services.Glow.Report.v1.API;
using Welbelio.Glow.Fiber.Kaleidoscope;
using static Welbelio.Glow.Lighthouse.Helpers;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages;
using Welbelio.ExpressionParser;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        #region handle_qSpace_ServiceGroups_Delete
        #endregion

        #region handle_qSpace_ServiceGroups_Get
        /// <summary>
        /// req.Id selects the group; the result carries the group's fields only when IsSuccess is
        /// true.
        /// </summary>
        private async Task<API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Response> handle_qSpace_ServiceGroups_Get(API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Get.Request req, CancellationToken cancellationToken)
        {
            try
            {
                long gId = req.Id;

                dbMasterSchemaContext? dbMaster = null;
                try
                {
                    dbMaster = Registry.DB_Master.GetDB();

                    // Filtering on both qSpaceId and gId scopes the lookup, so an id that belongs
                    // to another quantum space yields null just like an id that does not exist.
                    var group = await dbMaster.ServiceGroups.Where(group => group.QuantumSpaceId == qSpaceId && group.Id == gId).Select(g => new
                    {
                        Id = g.Id,
                        Name = g.Name,
                        Description = g.Description,
                        Entities = g.Entities.Select(s => s.Id).ToList(),
                        Services = g.Services.Select(s => s.Name).ToList(),
                    }).FirstOrDefaultAsync();

                    // Null also covers a group from a different space, so the caller gets the same
                    // generic message in both cases.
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
                    // dbMaster stays null if GetDB throws, and this guard keeps the finally block
                    // from dereferencing it.
                    if (dbMaster != null)
                    {
                        await dbMaster.DisposeAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // A permission denial is treated as expected, so only other exceptions trigger the
                // debug assertion.
                if (ex is PermissionDeniedException == false)
                {
                    DebugEx.Assert(ex, "Unhandled exception in handle_qSpace_ServiceGroups_Get");
                }
                // When an exception wraps another, the inner message is reported because it
                // usually names the actual cause.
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

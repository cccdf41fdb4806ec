/*
 * Returns the signed-in user's most recent logins, newest first and capped at 1000. Repeated
 * device descriptions are replaced by small numeric ids assigned within this response.
 */
using Microsoft.EntityFrameworkCore;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit.UserLogins.Response;
using Welbelio.VFSharp;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    partial class mainChannel
    {
        private async Task HandleRequest_UserLogins_List(string actionUri, ValueMap valueMap)
        {
            // UserId is copied to a local, and the query lambda captures that local.
            var userId = UserId;
            var result = await Registry.DB_Master.ExecuteQueryAsync(async db =>
                            await db.Audit_UserLogins
                            .Where(e => e.UserId == userId)
                            .OrderByDescending(e => e.Timestamp)
                            .Take(1000)
                            .Select(e => new
                            {
                                e.Timestamp,
                                e.IP,
                                e.DeviceInfo,
                                e.DeviceType,
                                e.AuthMethod,
                            })
                            .ToListAsync());

            if (result.TryGetValue(out var deviceInfos) == false)
            {
                await SendResponse(new Response_UserLogins_List_Fail() { Exception = result.Exception.Message, ReasonCode = ResponseCode.InternalError });
                return;
            }

            // Each distinct non-null DeviceInfo gets an id in order of first appearance, starting
            // at 1, and a null DeviceInfo maps to 0. Example: devices X, null, Y, X give ids 1, 0,
            // 2, 1.
            var devInfo_lookup = new Dictionary<string, int>();
            foreach (var e in deviceInfos)
                if (e.DeviceInfo is not null)
                    devInfo_lookup.TryAdd(e.DeviceInfo, devInfo_lookup.Count + 1);
            var response = new Response_UserLogins_List_OK()
            {
                Logins = [.. deviceInfos.Select(e => new LoginInfo()
                {
                    Timestamp = e.Timestamp,
                    IP = e.IP,
                    DeviceInfoMetadataId = e.DeviceInfo is null ? 0 : devInfo_lookup[e.DeviceInfo],
                    DeviceType = e.DeviceType,
                    AuthMethod = e.AuthMethod,
                })]
            };

            await SendResponse(response);
        }
    }
}

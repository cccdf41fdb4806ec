/*
 * Returns the list of blocked entity auth keys to an admin. It reads every row of the master
 * database's BlockedEntityAuthKeys set and maps each row to its key id and comment.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Get;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_BlockedEntityAuthKeys_Get(Request req, CancellationToken cancellationToken)
    {
        try
        {
            await using var db = Registry.DB_Master.GetDB();

            // The admin check needs no query. A non-admin gets IsPermissionDenied set, a null key
            // list and the access-denied message.
            if (!user.IsAdmin)
                return new Response { BlockedKeys = default, IsPermissionDenied = true, IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // The mapping runs as one query. An empty table gives an empty list, not null.
            return new Response
            { IsPermissionDenied = false, Message = default,
                IsSuccess = true,

                BlockedKeys = await db.BlockedEntityAuthKeys.Select(e => new BlockAuthKeyInfo
                {
                    KeyId = e.KeyId,
                    Comment = e.Comment
                }).ToListAsync(),
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            // Errors come back in Message with IsPermissionDenied false, so callers can tell a
            // failure from a refusal.
            return new Response { BlockedKeys = default, IsPermissionDenied = false, IsSuccess = false, Message = ex.Message };
        }
    }
}

/*
 * Replaces the whole blocked auth key list with the one an admin sends. Inside one transaction it
 * deletes every existing row, adds each requested key and then saves.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Update;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_BlockedEntityAuthKeys_Update(Request req, CancellationToken cancellationToken)
    {
        try
        {
            await using var db = Registry.DB_Master.GetDB();

            if (!user.IsAdmin)
                return new Response { IsPermissionDenied = true, IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // The transaction covers both the bulk delete and the inserts. If saving throws, the
            // transaction is disposed without commit and the old list is not lost.
            await using var transaction = await db.Database.BeginTransactionAsync(cancellationToken);

            // ExecuteDeleteAsync runs its delete right away in the database, without going through
            // the change tracker.
            await db.BlockedEntityAuthKeys.ExecuteDeleteAsync();

            // An empty BlockedKeys list leaves the table empty. Duplicate KeyIds are passed on to
            // the database as sent.
            foreach (var iBlock in req.BlockedKeys)
            {
                db.BlockedEntityAuthKeys.Add(new BlockedEntityAuthKey
                {
                    KeyId = iBlock.KeyId,
                    Comment = iBlock.Comment

                });
            }

            await db.SaveChangesAsync();

            // Reached only after SaveChangesAsync has succeeded.
            await transaction.CommitAsync(cancellationToken);

            return new Response { IsPermissionDenied = false, Message = default, IsSuccess = true };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsPermissionDenied = false, IsSuccess = false, Message = ex.Message };
        }
    }
}

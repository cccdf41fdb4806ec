/*
 * Saves the email delivery settings an admin submits. Each of the six request fields is written to
 * the config key that the email get handler reads for it.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Update;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_Email_Update(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var mainConfigs = Registry.Configs;

            if (user.IsAdmin == false)
                return new Response { IsPermissionDenied = true, IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // Each value is trimmed with TrimOrNull, and a null field is written as null, so every
            // save touches all six keys. The writes are separate calls, so an exception partway
            // leaves the earlier keys already written.
            await Registry.WriteConfig("Email", req.Sender_Email?.TrimOrNull());
            await Registry.WriteConfig("SG_AK", req.Sendgrid_ApiKey?.TrimOrNull());
            await Registry.WriteConfig("SMTP_HN", req.Email_SMTP_Host?.TrimOrNull());
            // The port is stored as text with no number check here. The get handler converts it
            // later with ParseToInt32.
            await Registry.WriteConfig("SMTP_HP", req.Email_SMTP_Port?.TrimOrNull());
            await Registry.WriteConfig("SMTP_U", req.Email_SMTP_Username?.TrimOrNull());
            await Registry.WriteConfig("SMTP_P", req.Email_SMTP_Password?.TrimOrNull());

            return new Response { IsPermissionDenied = false, Message = default, IsSuccess = true };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsPermissionDenied = false, IsSuccess = false, Message = ex.Message };
        }
    }
}

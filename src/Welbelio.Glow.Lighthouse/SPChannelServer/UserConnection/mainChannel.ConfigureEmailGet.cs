/*
 * Returns the stored email delivery settings to an admin: sender address, SendGrid API key, and
 * the SMTP host, port, user and password. Each setting is read from the registry config under its
 * own short key.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Get;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_Email_Get(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var mainConfigs = Registry.Configs;

            // A refusal nulls every setting field and sets IsPermissionDenied.
            if (user.IsAdmin == false)
                return new Response { Email_SMTP_Host = default, Email_SMTP_Password = default, Email_SMTP_Port = default, Email_SMTP_Username = default, IsPermissionDenied = true, Sender_Email = default, Sendgrid_ApiKey = default, IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // The reads run one after another. The port is the only value changed before it is
            // returned: the stored text goes through ParseToInt32 with 587 passed in, and the
            // result is turned back into a string.
            return new()
            { IsPermissionDenied = false, Message = default,
                IsSuccess = true,

                Sender_Email = await Registry.ReadConfig("Email"),
                Sendgrid_ApiKey = await Registry.ReadConfig("SG_AK"),
                Email_SMTP_Host = await Registry.ReadConfig("SMTP_HN"),
                Email_SMTP_Port = (await Registry.ReadConfig("SMTP_HP")).ParseToInt32(587).ToString(),
                Email_SMTP_Username = await Registry.ReadConfig("SMTP_U"),
                Email_SMTP_Password = await Registry.ReadConfig("SMTP_P"),
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            // On error every setting is nulled and ex.Message is returned.
            return new Response { Email_SMTP_Host = default, Email_SMTP_Password = default, Email_SMTP_Port = default, Email_SMTP_Username = default, IsPermissionDenied = false, Sender_Email = default, Sendgrid_ApiKey = default, IsSuccess = false, Message = ex.Message };
        }
    }
}

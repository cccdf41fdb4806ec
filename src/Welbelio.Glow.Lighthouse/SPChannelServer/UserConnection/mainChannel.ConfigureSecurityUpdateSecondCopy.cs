/*
 * Lets an admin set the console password by writing the request's ConsolePassword to the config
 * key whose presence the security get handler reports.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Update;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_Security_Update(Request req, CancellationToken cancellationToken)
    {
        try
        {
            if (user.IsAdmin == false)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // Stored exactly as sent, without the TrimOrNull step used by the email and general
            // handlers.
            await Registry.WriteConfig("lighthouse.console_pass", req.ConsolePassword);

            return new Response { IsSuccess = true, };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsSuccess = false, Message = ex.Message };
        }
    }
}

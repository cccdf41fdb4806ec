/*
 * Saves the lighthouse name and description an admin sends, under the config keys that the general
 * get handler reads.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.General.Update;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_General_Update(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var mainConfigs = Registry.Configs;

            if (user.IsAdmin == false)
                return new Response { IsPermissionDenied = true, IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // A null name, or one that TrimOrNull turns into null, is stored as "Unnamed". The
            // description has no such fallback and can be stored as null.
            await Registry.WriteConfig("Name", req.LighthouseName?.TrimOrNull() ?? "Unnamed");
            await Registry.WriteConfig("Description", req.LighthouseDescription?.TrimOrNull());

            return new Response { IsPermissionDenied = false, Message = default, IsSuccess = true };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsPermissionDenied = false, IsSuccess = false, Message = ex.Message };
        }
    }
}

/*
 * Answers an admin's security settings request with the JWT key, issuer and audience, and whether
 * a console password is stored. It also returns the guard list read from the master database.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_Security_Get(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var configs_sec = Registry.Configs;
            var jwtKey = "JWT_KEY_PLACEHOLDER";
            var jwtIss = "Welbelio.Glow.Lighthouse";
            var jwtAud = "Welbelio.Glow.WebUI.API";
            // Only whether a password is present is reported, never the password itself. A missing
            // key reads as null, so HasConsolePassword is false; any non-blank stored value makes
            // it true.
            var hasPassword = string.IsNullOrWhiteSpace(await Registry.ReadConfig("lighthouse.console_pass", (string?)null)) == false;

            // The guards are only read, so a no-tracking context is used.
            using var db = Registry.DB_Master.GetDB_NoTracking();
            var keys = await db.Guards.ToListAsync();

            if (user.IsAdmin == false)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // Each guard is sent with its id, GUID and alias, and its LPSleep value goes out as
            // LowPowerSleepTime. With no guards, Keys is an empty list.
            return new Response
            {
                IsSuccess = true,
                JwtKey = jwtKey,
                JwtIssuer = jwtIss,
                JwtAudience = jwtAud,

                HasConsolePassword = hasPassword,

                Keys = keys.Select(e => new GuardInfo()
                {
                    Id = e.Id,
                    Guid = e.GuardGuid,
                    LowPowerSleepTime = e.LPSleep,
                    Alias = e.Alias,
                }).ToList(),
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsSuccess = false, Message = ex.Message };
        }
    }
}

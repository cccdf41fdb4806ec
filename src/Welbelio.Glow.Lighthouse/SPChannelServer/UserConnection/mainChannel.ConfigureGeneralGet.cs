/*
 * Gives an admin the lighthouse's general settings. Name and description come from the registry
 * config, and the engine of each of the four database connections (master, app data, logging,
 * metrics) is returned as text.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.General.Get;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_General_Get(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var mainConfigs = Registry.Configs;

            // A refusal nulls every field and sets IsPermissionDenied.
            if (user.IsAdmin == false)
                return new Response { AppData_DBEngine = default, IsPermissionDenied = true, LighthouseDescription = default, LighthouseName = default, Logging_DBEngine = default, Main_DBEngine = default, Metrics_DBEngine = default, IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // Name and description are stored values. The engine names come from the live
            // connection objects through ToString, so they report what those objects hold at call
            // time.
            return new()
            { IsPermissionDenied = false, Message = default,
                IsSuccess = true,

                LighthouseName = await Registry.ReadConfig("Name"),
                LighthouseDescription = await Registry.ReadConfig("Description"),

                Main_DBEngine = Registry.DB_Master.DatabaseEngine.ToString(),
                AppData_DBEngine = Registry.DB_AppData.DatabaseEngine.ToString(),
                Logging_DBEngine = Registry.DB_Logging.DatabaseEngine.ToString(),
                Metrics_DBEngine = Registry.DB_Metrics.DatabaseEngine.ToString(),
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            // Any exception, such as a failed config read, comes back as ex.Message with all
            // fields nulled.
            return new Response { AppData_DBEngine = default, IsPermissionDenied = false, LighthouseDescription = default, LighthouseName = default, Logging_DBEngine = default, Main_DBEngine = default, Metrics_DBEngine = default, IsSuccess = false, Message = ex.Message };
        }
    }
}

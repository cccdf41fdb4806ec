/*
 * Returns the four MaLi anomaly-detector settings to an admin: CPU and memory threshold and
 * sensitivity. Each is read from the registry config as a nullable float.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Get;
using static Welbelio.Glow.Lighthouse.Configs;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_MaLi_Get(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var mainConfigs = Registry.Configs;

            // A refusal sets only IsSuccess false and the access-denied message.
            if (!user.IsAdmin)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // Each read passes null as its fallback, so a key that was never set comes back as
            // null rather than 0. This lets callers tell an unset value from a zero.
            return new Response
            {
                IsSuccess = true,

                MaLi_AnomalyDetector_CPU_Threshold = await Registry.ReadConfig<float?>("mali.cpu.threshold", null),
                MaLi_AnomalyDetector_CPU_Sensitivity = await Registry.ReadConfig<float?>("mali.cpu.sensitivity", null),
                MaLi_AnomalyDetector_Memory_Threshold = await Registry.ReadConfig<float?>("mali.mem.threshold", null),
                MaLi_AnomalyDetector_Memory_Sensitivity = await Registry.ReadConfig<float?>("mali.mem.sensitivity", null),
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsSuccess = false, Message = ex.Message };
        }
    }
}

/*
 * Writes the four MaLi anomaly-detector values from an admin's request to the config keys that the
 * MaLi get handler reads.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.MaLi.Update;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_MaLi_Update(Request req, CancellationToken cancellationToken)
    {
        try
        {
            var mainConfigs = Registry.Configs;

            if (!user.IsAdmin)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // Values are written as given, with no range check. A null in the request is passed to
            // WriteConfig too.
            await Registry.WriteConfig($"mali.cpu.threshold", req.MaLi_AnomalyDetector_CPU_Threshold);
            await Registry.WriteConfig($"mali.cpu.sensitivity", req.MaLi_AnomalyDetector_CPU_Sensitivity);

            await Registry.WriteConfig($"mali.mem.threshold", req.MaLi_AnomalyDetector_Memory_Threshold);
            await Registry.WriteConfig($"mali.mem.sensitivity", req.MaLi_AnomalyDetector_Memory_Sensitivity);

            return new Response { IsSuccess = true };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsSuccess = false, Message = ex.Message };
        }
    }
}

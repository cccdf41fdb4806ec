/*
 * Saves an admin's web UI settings into config keys and finds the chosen system certificate by
 * name. It then calls ApplyConfigChanges, and the reply tells the caller the changes take effect
 * on restart.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Update;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_WebUI_Update(Request req, CancellationToken cancellationToken)
    {
        try
        {
            // admins only
            if (user.IsAdmin == false)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            await Registry.WriteConfig("server.http.enable", req.IsEnabled);
            // Port lists and allowed IPs are stored as JSON text. The ports are cast to int first,
            // so the stored JSON is a list of integers.
            await Registry.WriteConfig("server.http.port", JSON.ser(req.HttpPort.Cast<int>().ToList()));
            await Registry.WriteConfig("server.http.port_s", JSON.ser(req.HttpsPort.Cast<int>().ToList()));

            await Registry.WriteConfig("server.http.ip_allow_exc", JSON.ser(req.AllowedIPs));
            await Registry.WriteConfig("server.http.https_redirect", req.RedirectToHTTPS);

            using var db = Registry.DB_Master.GetDB();

            // The certificate id is written only when a certificate with that exact name exists.
            // If none matches, the stored id keeps its old value while the name is still
            // overwritten.
            var iSystemCertificate = await db.Certificates.FirstOrDefaultAsync(e => e.Name == req.SystemCertificateName);
            if (iSystemCertificate is not null) await Registry.WriteConfig(SystemVariables.SSLCertificateId, iSystemCertificate.Id);

            await Registry.WriteConfig(SystemVariables.SSLCertificateName, req.SystemCertificateName);
            // SNI use is switched off on every save of these settings.
            await Registry.WriteConfig("http.certificate_use_sni", false);

            // Called last, once every key above has been written.
            await Registry.ApplyConfigChanges();

            return new Response() { IsSuccess = true, Message = "Changes will take effect when the system restarts" };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsSuccess = false, Message = ex.Message };
        }
    }
}

/*
 * Returns the web UI settings held in Registry.Configs.WebUI. It also returns the names of all
 * certificates in the master database, which are the choices for the system certificate.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Get;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Glow.Lighthouse.Configs;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

partial class mainChannel
{
    private async Task<Response> handle_Configure_WebUI_Get(Request req, CancellationToken cancellationToken)
    {
        try
        {
            // A null WebUI section is replaced by a new instance, so the field reads below need no
            // null checks.
            WebUIInfo webUI = Registry.Configs.WebUI ?? new();

            await using var db = Registry.DB_Master.GetDB_NoTracking();

            // admins only
            if (user.IsAdmin == false)
                return new Response { IsSuccess = false, Message = SPC_StandardError.Access_Denied };

            // Port lists missing from the config fall back to 15001 for HTTP and 15002 for HTTPS.
            // The certificate names are queried fresh on every call.
            return new Response
            {
                IsSuccess = true,
                IsEnabled = webUI.IsEnabled,
                HttpPort = webUI.HttpPort ?? [15001],
                HttpsPort = webUI.HttpsPort ?? [15002],
                AllowedIPs = webUI.AllowedIPs,
                RedirectToHTTPS = webUI.RedirectToHTTPS,
                SystemCertificateName = webUI.SystemCertificateName,
                AvailableCertificates = await db.Certificates.Select(s => s.Name).ToListAsync(),
            };
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Unhandled exception");
            return new Response { IsSuccess = false, Message = ex.Message };
        }
    }
}

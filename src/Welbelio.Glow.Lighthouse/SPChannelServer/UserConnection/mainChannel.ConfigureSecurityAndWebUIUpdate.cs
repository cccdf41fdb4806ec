using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Configure = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {
        /// <summary>
        /// Handles the Configure.Security.Update request and updates the security configuration settings of the system.
        /// </summary>
        /// <param name="req">The request containing the updated security configuration settings, including access-related properties.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A task representing the asynchronous operation, with a response indicating the success or failure of the update operation.</returns>
        private async Task<Configure.Security.Update.Response> handle_Configure_Security_Update(
            Configure.Security.Update.Request req,
            CancellationToken cancellationToken = default
        )
        {
            try
            {
                var configs = Registry.Configs;
                var runtime = Registry.RuntimeConfigs;
                // Non-admins are refused before anything is written, so a denied request changes
                // neither the saved nor the in-memory settings.
                if (!user.IsAdmin)
                    return new Configure.Security.Update.Response()
                    {
                        IsSuccess = false,
                        Message = "Access Denied. You are not authorized to perform this operation",
                    };

                // The setting is saved before the in-memory config changes, so if Save throws, the
                // running config keeps its old value and the caller gets the exception message.
                runtime.Set("Security:AcceptOnlyLocalhostPrism", req.AcceptOnlyLocalhostPrism);
                runtime.Save();

                // Security may be unset in the loaded config; the assignment below needs an
                // instance to write into.
                if (Registry.Configs.Security == null)
                {
                    Registry.Configs.Security = new Configs.SecurityInfo();
                }
                configs.Security.AcceptOnlyLocalhostPrism = req.AcceptOnlyLocalhostPrism;

                return new Configure.Security.Update.Response() { IsSuccess = true };
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception", false);
                return new Configure.Security.Update.Response() { IsSuccess = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Handles the configuration update for the WebUI settings based on the incoming request.
        /// </summary>
        /// <param name="req">The request containing the updated WebUI configuration settings.</param>
        /// <param name="cancellationToken">A token to monitor for operation cancellation.</param>
        /// <returns>A task representing the asynchronous operation, providing a response indicating the success or failure of the WebUI configuration update.</returns>
        private async Task<Configure.WebUI.Update.Response> handle_Configure_WebUI_Update(
            Configure.WebUI.Update.Request req,
            CancellationToken cancellationToken = default
        )
        {
            try
            {
                var configs = Registry.Configs;
                var runtime = Registry.RuntimeConfigs;
                if (!user.IsAdmin)
                    return new Configure.WebUI.Update.Response()
                    {
                        IsSuccess = false,
                        Message = "Access Denied. You are not authorized to perform this operation",
                    };


                // All six values are set before a single Save, and only then is the in-memory
                // config touched. A throwing Save leaves the running WebUI settings unchanged.
                runtime.Set("WebUI:IsEnabled", req.IsEnabled);
                // A missing port list is stored as null here, while the in-memory config below
                // falls back to 15001 and 15002.
                runtime.Set("WebUI:HttpPort", req.HttpPort?.ToArray());
                runtime.Set("WebUI:HttpsPort", req.HttpsPort?.ToArray());
                runtime.Set("WebUI:AllowedIPs", req.AllowedIPs?.ToArray());
                runtime.Set("WebUI:RedirectToHTTPS", req.RedirectToHTTPS);
                runtime.Set("WebUI:SystemCertificateName", req.SystemCertificateName);
                runtime.Save();


                if (Registry.Configs.WebUI == null)
                {
                    Registry.Configs.WebUI = new Configs.WebUIInfo();
                }
                configs.WebUI.IsEnabled = req.IsEnabled;
                // These fallbacks apply only in memory; the saved setting holds whatever the
                // request sent, including null.
                configs.WebUI.HttpPort = req.HttpPort ?? [15001];
                configs.WebUI.HttpsPort = req.HttpsPort ?? [15002];
                // AllowedIPs is copied as given, with no fallback, so null stays null.
                configs.WebUI.AllowedIPs = req.AllowedIPs;
                configs.WebUI.RedirectToHTTPS = req.RedirectToHTTPS;
                configs.WebUI.SystemCertificateName = req.SystemCertificateName;

                return new Configure.WebUI.Update.Response() { IsSuccess = true };
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception", false);
                return new Configure.WebUI.Update.Response() { IsSuccess = false, Message = ex.Message };
            }
        }

    }
}

/*
 * Mounts the client-logging and maintenance-cookie middleware on their own fixed paths under
 * "/$glow$/". Each Map branch handles only requests on its path, and the Map strips that prefix
 * from the path.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

using Welbelio.Glow.Prism.REST.Middleware.GlowFunctions.ClientLogging;
using Welbelio.Glow.Prism.REST.Middleware.GlowFunctions.Maintenance;


namespace Welbelio.Glow.Prism.REST
{
    internal static class GlowFunctionsBuilderExtensions
    {
        public static void UseGlowFunctions_ClientLogging(this IApplicationBuilder mainApp)
        {
            _ = mainApp.Map("/$glow$/logging/submit", app =>
            {
                _ = app.Use(ClientLoggingMiddleware.InvokeAsync);
            });
        }

        public static void UseGlowFunctions_MaintenanceCookie(this IApplicationBuilder mainApp)
        {
            _ = mainApp.Map("/$glow$/maintenance/cookie/set", app =>
            {
                _ = app.Use(MaintenanceCookieMiddleware.InvokeAsync);
            });
        }
    }
}

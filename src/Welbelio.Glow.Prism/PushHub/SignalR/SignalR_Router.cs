/*
 * Middleware that sends push-hub SignalR requests into the SignalR pipeline held in signalR_app
 * and passes every other request to next.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

using Welbelio.Glow.Prism.REST;

namespace Welbelio.Glow.Prism.PushHub.SignalR
{
    internal static class SignalR_Router
    {
        /// <summary>
        /// Must be assigned before any matching request arrives, since it is invoked without a null
        /// check.
        /// </summary>
        internal static RequestDelegate? signalR_app;
        public static Task InvokeAsync(HttpContext context, RequestDelegate next)
        {
            var requestAnalyzerData = context.GetRequestAnalyzerData();
            if (requestAnalyzerData != null && requestAnalyzerData.ModuleInfo != null && requestAnalyzerData.ModuleInfo.IsPushHub)
            {
                // A push-hub request with no hook, or with one of the four SignalR hook methods,
                // goes to SignalR; other hooks fall through to next.
                if (requestAnalyzerData.Hook == null ||
                    requestAnalyzerData.Hook.Method == Welbelio.Glow.SDK.Methods.SIGNALR_HUB ||
                    requestAnalyzerData.Hook.Method == Welbelio.Glow.SDK.Methods.SIGNALR_POST ||
                    requestAnalyzerData.Hook.Method == Welbelio.Glow.SDK.Methods.SIGNALR_NEGOTIATION ||
                    requestAnalyzerData.Hook.Method == Welbelio.Glow.SDK.Methods.SIGNALR_STREAM
                    )
                {
                    return signalR_app!(context);
                }
            }
            return next.Invoke(context);
        }
    }
}

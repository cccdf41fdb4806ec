/*
 * Builds a separate SignalR pipeline and hooks it into the main app through SignalR_Router. That
 * pipeline rewrites the path from the request analyzer's arguments, runs
 * WebSocketAuthTokenToHeaders, then routes to the hub. The built delegate is stored in a static
 * field before SignalR_Router.InvokeAsync is added, so the router already has it when requests
 * arrive.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Connections;

using Welbelio.Glow.Prism.PushHub.SignalR;
using Welbelio.Glow.Prism.REST.Middleware;


namespace Welbelio.Glow.Prism.REST
{
    internal static class SignalRRouterBuilderExtensions
    {
        public static void UsePrismSignalR(this IApplicationBuilder mainApp)
        {
            var signalR_app = mainApp.New();
            _ = signalR_app.Use(next =>
            {
                return context =>
                {
                    var data = context.GetRequestAnalyzerData();

                    // The hub is mapped at a fixed root path, so PathBase is cleared and the path
                    // is rebuilt. For example, the args "abc" and "negotiate" become
                    // "/Glow.SignalR/abc/negotiate".
                    context.Request.PathBase = PathString.Empty;

                    if (data.Args.Count > 0)
                        context.Request.Path = new PathString("/Glow.SignalR/" + data.Args.Build(separator: '/'));
                    else
                        context.Request.Path = new PathString("/Glow.SignalR");

                    return next(context);
                };
            });

            _ = signalR_app.Use(WebSocketAuthTokenToHeaders.InvokeAsync);

            _ = signalR_app.UseRouting();
            _ = signalR_app.UseEndpoints(endpoints =>
            {
                _ = endpoints.MapHub<Hub>("/Glow.SignalR", options =>
                {
                    HttpTransportType transport = HttpTransportType.None;
                    // Each transport is on unless the config turns it off, and a missing SignalR
                    // config enables all three.
                    if (Registry.Configs?.SignalR?.Transports_WebSockets ?? true)
                        transport |= HttpTransportType.WebSockets;
                    if (Registry.Configs?.SignalR?.Transports_LongPolling ?? true)
                        transport |= HttpTransportType.LongPolling;
                    if (Registry.Configs?.SignalR?.Transports_ServerSentEvents ?? true)
                        transport |= HttpTransportType.ServerSentEvents;

                    options.Transports = transport;
                });
            });

            SignalR_Router.signalR_app = signalR_app.Build();

            _ = mainApp.Use(SignalR_Router.InvokeAsync);
        }
    }
}

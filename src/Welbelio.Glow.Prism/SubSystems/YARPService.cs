/*
 * Feeds a reverse proxy with routes and clusters gathered from every registered quantum space, and
 * runs it as an inner pipeline. AddServices registers one shared in-memory config provider and
 * fills it through Update. Start builds the proxy pipeline, and it must run before Run, which
 * invokes that pipeline and falls back to the caller's delegate when no route matched. Update can
 * be called again at any time to swap the whole config at once.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;

using Welbelio.Glow.Prism.REST.Middleware;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Yarp.ReverseProxy.Configuration;

namespace Welbelio.Glow.Prism.SubSystems
{
    internal static class YARPService
    {
        private static readonly object locker = new();
        private static readonly InMemoryConfigProvider configProvider = new(new List<RouteConfig>(0), new List<ClusterConfig>(0));

        #region Callbacks

        private static RequestDelegate middlewareDelegate;

        #endregion

        public static void AddServices(IServiceCollection services)
        {
            services.AddSingleton
            (
                configProvider
            );

            // Resolves to the same instance as the concrete registration, so calls to Update reach
            // the provider that the proxy reads.
            services.AddSingleton<IProxyConfigProvider>(s => s.GetRequiredService<InMemoryConfigProvider>());

            services.AddReverseProxy();

            Update();
        }

        public static void Start(IApplicationBuilder app)
        {
            // A separate builder keeps the proxy's routing apart from the main app's endpoints.
            var appBuilder = new ApplicationBuilder(app.ApplicationServices);

            appBuilder.UseRouting().UseEndpoints(static endpoints => endpoints.MapReverseProxy());

            middlewareDelegate = appBuilder.Build();
        }

        public static void Update()
        {
            // The lock keeps concurrent rebuilds from overlapping, so the last snapshot written is
            // a complete one.
            lock (YARPService.locker)
            {
                var allRoutes = new List<RouteConfig>();
                var allClusters = new List<ClusterConfig>();

                foreach (var quantumInfo in Registry.QuantumSpaces.Values)
                {
                    var rpDesc = quantumInfo.RESTHookRouter?.ReverseProxyDescriptor;
                    if (rpDesc == null) continue;
                    if (rpDesc.Routes == null || rpDesc.Clusters == null) continue;
                    // A space counts only if it has both routes and clusters, and a space without
                    // one of them adds neither.
                    if (rpDesc.Routes.Count == 0 || rpDesc.Clusters.Count == 0) continue;

                    var domains = quantumInfo.Domains.Keys.ToList();

                    foreach (var (routeName, routeConfig) in rpDesc.Routes)
                    {
                        // Records are copied with `with`, so the descriptor's own entries stay
                        // unchanged. IDs get the space Id as a prefix to keep names from clashing
                        // across spaces: in space "q1", route "api" that points to cluster
                        // "backend" becomes "q1:api" pointing to "q1:backend". Hosts limits the
                        // route to that space's domains.
                        var rcClone = routeConfig with
                        {
                            RouteId = $"{quantumInfo.Id}:{routeName}",
                            ClusterId = $"{quantumInfo.Id}:{routeConfig.ClusterId}",
                            Match = routeConfig.Match with
                            {
                                Hosts = domains
                            }
                        };

                        allRoutes.Add(rcClone);
                    }

                    foreach (var (clusterName, clusterConfig) in rpDesc.Clusters)
                    {
                        var ccClone = clusterConfig with
                        {
                            ClusterId = $"{quantumInfo.Id}:{clusterName}"
                        };

                        allClusters.Add(ccClone);
                    }
                }

                YARPService.configProvider.Update(allRoutes, allClusters);
            }
        }

        public static async Task Run(QuantumSpaceInfo qSpaceInfo, IncomingRequestAnalyzerMiddleware.Data data, HttpContext context, RequestDelegate next_notHandled)
        {
            var startTimestamp = TimespanEx.GetTimeStamp();
            var inspecting = data.Inspecting;

            await YARPService.middlewareDelegate!.Invoke(context);

            // An endpoint is set only when the proxy routing matched, so no endpoint means the
            // request was not proxied.
            bool handled = context.GetEndpoint() != null;

            if (!handled)
            {
                if (next_notHandled != null)
                {
                    // The inner pipeline's end sets 404 when nothing matched, so the status is
                    // reset before the fallback handles the request.
                    context.Response.StatusCode = StatusCodes.Status200OK;
                    await next_notHandled(context);
                }

                return;
            }

            // Only proxied requests are counted, and the duration is measured from before the
            // proxy call, in milliseconds.
            _ = MathTools.ApproximatedCount(ref qSpaceInfo.Metrics_RequestCounter);
            qSpaceInfo.AddRequestStatusSample(context.Response.StatusCode);
            qSpaceInfo.AddRequestDurationSample((TimespanEx.GetTimeStamp() - startTimestamp).MillisecondsUInt);

            // No body is passed, because the proxy already streamed it to the client.
            REST.Server.LogResponseResult(qSpaceInfo, data, ref data.PhotonId, null, inspecting, startTimestamp,
                statusCode: context.Response.StatusCode,
                contentType: context.Response.ContentType?.ToString(),
                bodyPayload: null,
                contentLength: context.Response.ContentLength);
        }
    }
}

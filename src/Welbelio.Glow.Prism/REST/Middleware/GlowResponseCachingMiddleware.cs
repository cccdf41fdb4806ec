/*
 * Sends a request through its qSpace's response caching middleware only when three conditions
 * hold: the hook is a GET marked HasCacheControl, the client's Cache-Control header allows
 * caching, and the qSpace's caching policy is enabled or absent. Otherwise the next delegate runs
 * directly. InitPoolProvider must store the DI object pool provider before requests arrive,
 * because that provider is passed to GetResponseCachingMiddleware.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.ObjectPool;
using Welbelio.Glow.Prism.REST;

namespace Welbelio.Glow.Prism.REST.Middleware
{
    internal static class GlowResponseCachingMiddleware
    {
        private static ObjectPoolProvider? poolProvider;

        public static void InitPoolProvider(IServiceProvider services)
        {
            // This fetches the ObjectPoolProvider the DI container is already using
            poolProvider = services.GetRequiredService<ObjectPoolProvider>();
        }

        public static Task InvokeAsync(HttpContext context, RequestDelegate next)
        {
            var requestAnalyzerData = context.GetRequestAnalyzerData();
            if (requestAnalyzerData == null || requestAnalyzerData.qSpaceInfo == null) throw new System.ArgumentNullException("Null RequestAnalyzer Data");
            var qSpace = requestAnalyzerData.qSpaceInfo;
            if (qSpace == null) return next.Invoke(context);

            // Only GET hooks carrying the HasCacheControl flag are eligible.
            bool HasSingleCacheAction = requestAnalyzerData?.Hook?.Method == SDK.Methods.GET && requestAnalyzerData?.Hook != null && requestAnalyzerData.Hook.Flags.HasFlag(SDK.HologramDescriptors.Prism.RestRoute.ActionFlags.HasCacheControl);
            bool RequestWantsCache = false;
            if (HasSingleCacheAction == true && requestAnalyzerData?.Hook != null)
            {
                var cacheControl = context.Request.Headers.CacheControl;
                // The header is compared as a whole. Only a single exact "max-age=0" or "no-cache"
                // opts out, so an absent header or "no-cache, no-store" still counts as wanting
                // the cache.
                RequestWantsCache = cacheControl != "max-age=0" && cacheControl != "no-cache";
            }

            bool cacheEnabledAtAction = HasSingleCacheAction && RequestWantsCache;

            var responseCachingPolicy = qSpace.ResponseCaching;
            bool hologramCacheEnabled = responseCachingPolicy?.Enabled ?? true;
            if (!hologramCacheEnabled || !cacheEnabledAtAction)
                return next.Invoke(context);

            // A null result means the qSpace has no caching middleware to offer, and the request
            // proceeds uncached.
            var middleware = qSpace.GetResponseCachingMiddleware(next, poolProvider);
            if (middleware == null) return next.Invoke(context);
            return middleware.Invoke(context!);
        }
    }
}

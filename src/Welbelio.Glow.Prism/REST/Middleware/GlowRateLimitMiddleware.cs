/*
 * Rate-limits requests per qSpace. It chooses a policy key, resolves it to a limiter through
 * Helpers.GetRateLimiterInfo and holds one permit while the rest of the pipeline runs. Requests
 * with no qSpace, key or limiter pass straight through.
 */
using System.Threading.RateLimiting;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Prism.REST.Middleware
{
    internal static class GlowRateLimitMiddleware
    {
        public static PartitionedRateLimiter<HttpContext> GlobalLimiter { get; set; }

        public static Task InvokeAsync(HttpContext context, RequestDelegate next)
        {
            var requestAnalyzerData = context.GetRequestAnalyzerData();
            // Missing analyzer data is an error, so this middleware must run after the analyzer
            // data has been attached to the context.
            if (requestAnalyzerData == null) throw new System.ArgumentNullException("Null RequestAnalyzer Data");

            var qSpace = requestAnalyzerData!.qSpaceInfo;
            if (qSpace == null) return next.Invoke(context);

            var rl_skey = requestAnalyzerData.Hook?.RateLimitPolicy ?? requestAnalyzerData.ServiceInfo?.Default_RateLimit_Policy;
            // File-send requests always use the service's static-file policy, even when it is
            // null, and in that case they pass through unlimited.
            if (requestAnalyzerData.FileSendInfo.FilePath != null)
                rl_skey = requestAnalyzerData.ServiceInfo?.StaticFiles_RateLimit_DefaultPolicy;
            if (rl_skey == null) return next.Invoke(context);

            var partitioner = Helpers.GetRateLimiterInfo(qSpace, requestAnalyzerData?.ServiceInfo, rl_skey, requestAnalyzerData?.Hook, requestAnalyzerData?.IP, requestAnalyzerData);
            if (partitioner == null) return next.Invoke(context);
            return context.getLeaseAndInvokeAsync(next, partitioner);
        }

        static async Task getLeaseAndInvokeAsync(this HttpContext context, RequestDelegate next, RateLimiter limiter)
        {
            // The lease is disposed only after next completes, so the permit is held for the whole
            // downstream call. Waiting stops if the client aborts.
            using var lease = await limiter.AcquireAsync(1/*permitCount*/, context.RequestAborted);

            // Refused requests get a 429 with the default text and never reach the next
            // middleware.
            if (!lease.IsAcquired)
            {
                var text = Helpers.GetDefaultHtmls().TooManyRequests;
                await context.Response.AsText(text, HttpStatusCode.TooManyRequests, "text/plain; charset=UTF-8");
            }
            else
                await next(context);
        }
    }
}

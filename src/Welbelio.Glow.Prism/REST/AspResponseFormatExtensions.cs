/*
 * Sets the status code and content type on ASP.NET Core responses and writes text, HTML, JSON or
 * problem-details bodies. It also adds CORS headers to a response from a router's policy. The
 * format helpers only touch the response they are given and share no state. ApplyCORS reads the
 * request's Origin and preflight headers and then writes the matching Access-Control-* headers,
 * and it must run before the body starts to stream so that the headers still go out.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using Microsoft.Extensions.Primitives;

using Welbelio.Glow.SDK;

using System;
using System.Threading.Tasks;


namespace Welbelio.Glow.Prism.REST
{
    internal static class AspResponseFormatExtensions
    {
        /// <summary>
        /// Sent as-is when a policy's methods include Set_All, so that common case builds no new
        /// string per request.
        /// </summary>
        private static readonly StringValues _cached_Cors_AllMethods = "OPTIONS, GET, POST, PUT, DELETE, PATCH, HEAD";

        /// <summary>
        /// Writes no body: it only sets the content type and status and finishes at once, so the
        /// caller can write to Response.Body after it. A null ContentType falls back to the UTF-8
        /// plain-text default.
        /// </summary>
        public static ValueTask AsText(this HttpResponse Response, HttpStatusCode StatusCode = HttpStatusCode.OK, string ContentType = "text/plain; charset=UTF-8")
        {
            Response.ContentType = ContentType ?? "text/plain; charset=UTF-8";
            Response.StatusCode = (int)StatusCode;

            return ValueTask.CompletedTask;
        }

        public static Task AsText(this HttpResponse Response, string Text, HttpStatusCode StatusCode = HttpStatusCode.OK, string ContentType = "text/plain; charset=UTF-8")
        {
            Response.ContentType = ContentType ?? "text/plain; charset=UTF-8";
            Response.StatusCode = (int)StatusCode;

            // A null Text writes an empty body, so the status and content type still go out.
            return Response.WriteAsync(Text ?? string.Empty);
        }

        public static ValueTask AsText(this HttpResponse Response, ReadOnlyMemory<byte> Text, HttpStatusCode StatusCode = HttpStatusCode.OK, string ContentType = "text/plain; charset=UTF-8")
        {
            Response.ContentType = ContentType ?? "text/plain; charset=UTF-8";
            Response.StatusCode = (int)StatusCode;

            // The bytes go straight to the body stream with no encoding step, so they must already
            // be in the charset that ContentType names.
            return Response.Body.WriteAsync(Text);
        }

        public static Task AsHtml(this HttpResponse Response, string Text, HttpStatusCode StatusCode = HttpStatusCode.OK, string ContentType = "text/html; charset=UTF-8")
        {
            Response.ContentType = ContentType ?? "text/html; charset=UTF-8";
            Response.StatusCode = (int)StatusCode;

            return Response.WriteAsync(Text);
        }

        public static ValueTask AsHtml(this HttpResponse Response, ReadOnlyMemory<byte> Text, HttpStatusCode StatusCode = HttpStatusCode.OK, string ContentType = "text/html; charset=UTF-8")
        {
            Response.ContentType = ContentType ?? "text/html; charset=UTF-8";
            Response.StatusCode = (int)StatusCode;

            return Response.Body.WriteAsync(Text);
        }

        public static Task AsJsonObject<T>(this HttpResponse Response, T obj, HttpStatusCode StatusCode = HttpStatusCode.OK, string ContentType = "text/plain; charset=UTF-8")
        {
            Response.StatusCode = (int)StatusCode;

            return Response.WriteAsJsonAsync(obj);
        }


        public static Task AsProblemDetails<T>(this HttpResponse Response, T obj, RayId rayId, string ContentType = "text/plain; charset=UTF-8") where T : ProblemDetails
        {
            // TryAdd leaves any "ray-id" entry already in Extensions as it is, and a null
            // Extensions adds nothing.
            _ = obj.Extensions?.TryAdd("ray-id", rayId.ToString());

            // A problem with no Status is sent as 500.
            Response.StatusCode = obj.Status ?? 500;

            return Response.WriteAsJsonAsync(obj);
        }
        /// <summary>
        /// Does nothing when the route has no policy. The origin is checked first, then
        /// credentials, max-age, headers, methods and exposed headers are each written only when
        /// the policy sets them.
        /// </summary>
        public static void ApplyCORS(this HttpResponse Response, HttpRequest Request, Methods method, RESTRouter.CORS_Policy cors)
        {
            if (cors == null) return;

            bool allowAnyOrigin = cors.HasAllowAnyOrigin;

            // With any origin allowed, the caller's Origin is echoed back rather than "*".
            if (allowAnyOrigin)
                Response.Headers.AccessControlAllowOrigin = Request.Headers.Origin;
            else
            {
                bool allow = false;
                // Origins are lower-cased and compared by exact string equality against the
                // policy's entries, so a match needs those entries to be lower case too.
                var clientOrigin = Request.Headers.Origin.ToString()?.ToLowerInvariant() ?? string.Empty;

                if (!allow && cors.OriginLower != null)
                {
                    allow = cors.OriginLower == clientOrigin;
                }

                if (!allow && cors.OriginsLower != null)
                {
                    foreach (var origin in cors.OriginsLower)
                    {
                        if (origin != clientOrigin) continue;

                        allow = true;
                        break;
                    }
                }

                if (!allow)
                {
                    var wildOrigins = cors.WildOriginsLower;
                    if (wildOrigins != null)
                    {
                        foreach (var (start, end) in wildOrigins)
                        {
                            if (!clientOrigin.EndsWith(end)) continue;
                            if (!clientOrigin.StartsWith(start)) continue;

                            allow = true;
                            break;
                        }
                    }
                }

                // When no rule matches, no Allow-Origin header is set, so the browser rejects the
                // cross-origin response.
                if (allow)
                    Response.Headers.AccessControlAllowOrigin = clientOrigin;
            }

            if (cors.Credentials != null)
                Response.Headers.AccessControlAllowCredentials = cors.Credentials.Value.ToStringInvariant().ToLowerInvariant();

            if (cors.MaxAge != null)
                Response.Headers.AccessControlMaxAge = cors.MaxAge.Value.ToStringInvariant();

            // Allowing any header echoes the headers the preflight asked for.
            if (cors.HasAllowAnyHeader)
                Response.Headers.AccessControlAllowHeaders = Request.Headers.AccessControlRequestHeaders;
            else if (cors.Headers != null)
                Response.Headers.SetCommaSeparatedValues("Access-Control-Allow-Headers", cors.Headers);

            // Apply Method policy

            if (cors.Methods != null)
            {
                var m = cors.Methods.Value;

                if (m.HasFlag(Methods.Set_All))
                    Response.Headers.AccessControlAllowMethods = _cached_Cors_AllMethods;
                else
                {
                    // OPTIONS is always listed. For example, GET|POST gives "OPTIONS, GET, POST".
                    var methodsStr = "OPTIONS";
                    if (m.HasFlag(Methods.GET)) methodsStr += ", GET";
                    if (m.HasFlag(Methods.POST)) methodsStr += ", POST";
                    if (m.HasFlag(Methods.PUT)) methodsStr += ", PUT";
                    if (m.HasFlag(Methods.DELETE)) methodsStr += ", DELETE";
                    if (m.HasFlag(Methods.PATCH)) methodsStr += ", PATCH";
                    if (m.HasFlag(Methods.HEAD)) methodsStr += ", HEAD";
                    if (m.HasFlag(Methods.QUERY)) methodsStr += ", QUERY";

                    Response.Headers.AccessControlAllowMethods = methodsStr;
                }
            }

            // Without an explicit list, the logging-token headers are exposed only when the
            // request sent that token, so browser scripts can read it back.
            if (cors.ExposedHeaders != null)
                Response.Headers.SetCommaSeparatedValues("Access-Control-Expose-Headers", cors.ExposedHeaders);
            else if (Request.Headers.ContainsKey(Constants.Headers.X_Ray_Logging_Token.Key))
                Response.Headers.SetCommaSeparatedValues("Access-Control-Expose-Headers", Constants.Headers.X_Ray_Logging_Token.CORS_ExposedHeaders);

            // Vary: Origin is added only when credentials are on or the origin is not wildcarded,
            // and more than one exact or wildcard origin is configured, so a cache keeps responses
            // to different origins apart.
            if (((cors.Credentials ?? false) || allowAnyOrigin == false) && (cors.WildOriginsLower?.Count > 1 || cors.OriginsLower?.Count > 1))
                Response.Headers.Append("Vary", "Origin");
        }

    }
}

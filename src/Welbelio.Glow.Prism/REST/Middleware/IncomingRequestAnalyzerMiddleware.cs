/*
 * Inspects every incoming HTTP request before the rest of the pipeline runs, and either answers it
 * directly or passes it on with a per-request Data record attached. It answers ACME challenges,
 * resolves the client IP and quantum space, and applies IP filters and a per-IP rate limit. It
 * then enforces HTTPS, sets trace ids and a fingerprint, masks the IP for logging, and resolves
 * the route, CORS, maintenance, disabled and inspect states. It also reads JWT claims and finally
 * hands off to the reverse proxy, the error responder or next. Later code reads the Data through
 * the httpctxdata table, and every early exit stores null there so no stale record is seen.
 */
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Threading.RateLimiting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Net.Http.Headers;
using Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Base.Lighthouse;
using Welbelio.Glow.Prism.REST.Middleware.GlowFunctions.Maintenance;
using Welbelio.Glow.Prism.SubSystems;
using Welbelio.Glow.Prism.Types;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;
#pragma warning disable CA2000
#pragma warning disable CA1303 // Do not pass literals as localized parameters
namespace Welbelio.Glow.Prism.REST.Middleware;

internal static class IncomingRequestAnalyzerMiddleware
{
    /// <summary>
    /// One handler instance is shared by all requests; it is only used here to read tokens into
    /// claims, not to validate them.
    /// </summary>
    private static readonly JwtSecurityTokenHandler tokenHandler = new();

    /// <summary>
    /// Links each HttpContext to its Data without keeping the context alive, since entries go away
    /// when the context is collected. A null value marks a request that was answered here and must
    /// not be treated as routed.
    /// </summary>
    internal static readonly ConditionalWeakTable<HttpContext, Data> httpctxdata = new();

    /// <summary>
    /// Built once: 365 days × 86400 s = 31536000, so the header value is "max-age=31536000".
    /// </summary>
    private static readonly StringValues _cached_StrictTransportSecurityMaxAge
        = new StringValues("max-age=" + Convert.ToInt64(Math.Floor(TimeSpan.FromDays(365).TotalSeconds)).ToStringInvariant());

    /// <summary>
    /// Caches parsed JWT claims keyed by the interned Authorization header string, so a repeated
    /// bearer token is parsed once while that string stays alive.
    /// </summary>
    internal static readonly ConditionalWeakTable<string, Dictionary<string, string>>
        _cache_JwtTokenClaims = new();

    /// <summary>
    /// A null exclusion set counts as "not excluded", so a matching filter with no exclusions
    /// always blocks.
    /// </summary>
    internal static bool isExcluded(string ip, HashSet<string> ips) => ips != null && ips.Contains(ip);

#pragma warning disable IDE0060

    /// <summary>
    /// The steps run in a fixed order, because later checks rely on values produced by earlier
    /// ones: the IP is needed by the filters, the quantum space by the rate limit, and the hook by
    /// the CORS and maintenance checks.
    /// </summary>
    public static Task InvokeAsync(HttpContext context, RequestDelegate next)
    {
        var Request = context.Request;
        var Response = context.Response;
        var headers = Request.Headers;
        var contentType = Request.ContentType;
        var contentLength = Request.ContentLength;
        var method = Request.Method;
        var protocol = Request.Protocol;

        if (Request is null)
        {
            httpctxdata.AddOrUpdate(context, null);
            return Response.AsText("Null Request detected", HttpStatusCode.InternalServerError);
        }

        // A client that already went away gets the 444 marker and no body, and no further work is
        // done.
        if (context.RequestAborted.IsCancellationRequested)
        {
            Response.StatusCode = 444; // NGINX's returned status code to signal client cancellation
            httpctxdata.AddOrUpdate(context, null);

            return Task.CompletedTask;
        }

        // Parse map url
        var url = Uri2.GetUrlFromHttpRequest(Request);
        // Routing, host lookup and ACME handling all need the parsed URL, so an invalid one ends
        // the request with a 500.
        if (!url.IsValid)
        {
            return Response.AsText("Could not get a valid uri from request", HttpStatusCode.InternalServerError);
        }

        // Handle Let's Encrypt Challenge
        if (url.AbsolutePath.Length > 20
            && url.AbsolutePath[1] == '.'
            && url.AbsolutePath.StartsWith(
                "/.well-known/acme-challenge/",
                StringComparison.OrdinalIgnoreCase
            )
        )
        {
            // The token is everything after the fixed prefix; the length check above (> 20) and
            // the '.' at index 1 make this branch rare before the full prefix compare runs.
            var challenge_token = url.AbsolutePath?.Substring("/.well-known/acme-challenge/".Length);

            DebugEx.TraceLog("Let's Encrypt challenge received, token=" + challenge_token);

            // Challenges are keyed by the lowercased host together with the token, so the same
            // token under another host finds nothing.
            var tuple = Server.letsencrypt_challenges?.TryGetOrDefault((url.Host?.ToLowerInvariant(), challenge_token));
            var authKey = tuple?.Item1;
            var expireDate = tuple?.Item2;

            // An unknown or blank key gives 404; an entry with no expiry date never expires.
            if (string.IsNullOrWhiteSpace(authKey))
            {
                DebugEx.TraceLog("Let's Encrypt challenge rejected (info not found), authkey=" + authKey);

                Response.StatusCode = 404;
                httpctxdata.AddOrUpdate(context, null);

                return Task.CompletedTask;
            }

            var now = DateTime.UtcNow;

            // An expired challenge answers 417 instead of returning the key.
            if (expireDate is DateTime expDate && now > expDate)
            {
                Response.StatusCode = 417;
                httpctxdata.AddOrUpdate(context, null);
                return Task.CompletedTask;
            }

            DebugEx.TraceLog("Let's Encrypt challenge answered");

            Response.StatusCode = 200;
            Response.ContentLength = authKey.Length;
            Response.ContentType = "application/octet-stream";
            httpctxdata.AddOrUpdate(context, null);

            // The key is written as the raw body; answering here keeps ACME requests free of
            // quantum space lookup, filtering and rate limiting.
            return Response.WriteAsync(authKey, context.RequestAborted);
        }

        // Get Ip From Http Request
        var ip = Helpers.GetIpFromHttpRequest(Request);
        if (ip is null)
        {
            httpctxdata.AddOrUpdate(context, null);
            return Response.AsText("Could not get client ip", HttpStatusCode.InternalServerError);
        }

        // Get Domain & QuantumSpace From Http Host Header
        var qSpaceInfo = Helpers.GetQuantumSpace(url.Host, headers, out var domainInfo);
        if (qSpaceInfo is null)
        {
            httpctxdata.AddOrUpdate(context, null);
            return Response.AsText($"Quantum space not found for domain {url.Host}", HttpStatusCode.NotFound);
        }
        // A disabled space is rejected here only when it is not in maintenance; a space in
        // maintenance goes on, so its maintenance page and cookie bypass can be handled further
        // down.
        if (qSpaceInfo.IsEnabledAndNotIntentsToDisable == false && qSpaceInfo.IsInMaintenance == false)
        {
            httpctxdata.AddOrUpdate(context, null);
            return Response.AsHtml(Helpers.GetDefaultHtmls().QuantumSpaceDisabled, HttpStatusCode.ServiceUnavailable).AsTask();
        }
        var isDevSpace = qSpaceInfo?.IsDevelopment == true;

        // Check IP Filters
        var ip_filters = qSpaceInfo.IPFilters;
        // The checks run in order and stop at the first block: DenyAll, then exact-IP rules, then
        // suffix rules, then prefix rules. Each rule can list IPs that are excluded from it.
        if (ip_filters is not null)
        {
            var block_request = false;

            if (!block_request && ip_filters.DenyAll)
            {
                // With DenyAll set, only IPs in its exclusion set get through this step.
                block_request = !isExcluded(ip, ip_filters.DenyAll_Exclusions);
            }
            if (!block_request && ip_filters.Absolute is not null && ip_filters.Absolute.TryGetValue(ip, out var absolute_list))
            {
                block_request = !isExcluded(ip, absolute_list);
            }
            if (!block_request && ip_filters.Wildchar_Start is not null)
            {
                foreach (var wcs_entry in ip_filters.Wildchar_Start)
                {
                    if (ip.EndsWithInvariant(wcs_entry.Key) && !isExcluded(ip, wcs_entry.Value))
                    {
                        block_request = true;
                        break;
                    }
                }
            }
            if (!block_request && ip_filters.Wildchar_End is not null)
            {
                foreach (var wce_entry in ip_filters.Wildchar_End)
                {
                    if (ip.StartsWithInvariant(wce_entry.Key) && !isExcluded(ip, wce_entry.Value))
                    {
                        block_request = true;
                        break;
                    }
                }
            }

            // A blocked client gets a bare 400, and the blocked-request metric is counted.
            if (block_request)
            {
                MathTools.ApproximatedCount(ref qSpaceInfo.Metrics_BlockedRequestCounter);
                Response.StatusCode = 400;
                httpctxdata.AddOrUpdate(context, null);
                return Task.CompletedTask;
            }
        }

        // Check Rate Limiting
        var rateLimit_DelayRequest = false;
        // A negative GlobalRateLimit switches rate limiting off; 0 rejects every counted request.
        if (qSpaceInfo is not null && qSpaceInfo.GlobalRateLimit >= 0)
        {
            var dict = qSpaceInfo.RateLimiterIncomingRequestCounter;
            var accesses_count = dict.TryGetOrDefault(ip);
            // The counter stops at uint.MaxValue instead of wrapping back to 0.
            var accesses_count_after = accesses_count == uint.MaxValue ? uint.MaxValue : accesses_count + 1;

            // First an atomic compare-and-swap from the value just read. If another request
            // changed the entry in between, or the IP has no entry yet, it falls back to a locked
            // read-increment-write so the count is not lost.
            if (!dict.TryUpdate(ip, accesses_count_after, accesses_count))
            {
                lock (dict)
                {
                    accesses_count = dict.TryGetOrDefault(ip);
                    accesses_count_after = accesses_count == uint.MaxValue ? uint.MaxValue : accesses_count + 1;
                    dict[ip] = accesses_count_after;
                }
            }

            // With a limit of 100, the 101st request in the counting window gets 429.
            if (accesses_count_after > qSpaceInfo.GlobalRateLimit)
            {
                // An incident is filed at most once per IP, and only while the count stays under
                // limit + 100, so sustained floods add no further checks. The set is tested again
                // inside the lock, so concurrent requests add the IP only once.
                if (accesses_count_after < qSpaceInfo.GlobalRateLimit + 100
                    && !qSpaceInfo.RateLimiterIncidentsReportedForIPs.Contains(ip)
                )
                {
                    lock (qSpaceInfo.RateLimiterIncidentsReportedForIPs)
                    {
                        if (!qSpaceInfo.RateLimiterIncidentsReportedForIPs.Contains(ip))
                        {
                            qSpaceInfo.RateLimiterIncidentsReportedForIPs.Add(ip);

                            // Filing runs in the background so the 429 reply is not held up by
                            // incident reporting.
                            _ = Task.Run(() =>
                                IncidentReporting.Report(
                                    Registry.SystemFiberMQ,
                                    qSpaceInfo.Id,
                                    IncidentTypes.Security,
                                    "Client " + ip + " exceeded Global Rate-Limit threshold",
                                    $"Client with IP {ip} exceeded the Global Rate-Limit threshold for this QuantumSpace (value:{qSpaceInfo.GlobalRateLimit}) and is being rejected with status code 429 (TooManyRequests).",
                                    null,
                                    "Prism.GlobalRateLimit.ClientThrottled"
                                )
                            );
                        }
                    }
                }

                MathTools.ApproximatedCount(ref qSpaceInfo.Metrics_BlockedRequestCounter);
                httpctxdata.AddOrUpdate(context, null);

                return Response.AsHtml(Helpers.GetDefaultHtmls().TooManyRequests, HttpStatusCode.TooManyRequests).AsTask();
            }

            // Counts above three quarters of the limit mark the request for delay: with a limit of
            // 100, (100*3)>>2 = 75, so requests 76 to 100 carry Ratelimit_Delay.
            if (accesses_count_after > (qSpaceInfo.GlobalRateLimit * 3) >> 2)
            {
                rateLimit_DelayRequest = true;
            }
        }

        // Decide ifs going to use http or https
        if (domainInfo?.StrictTransportSecurity == true)
        {
            var portStr = Request.Host;
            var hostComplete = portStr.HasValue ? portStr : Helpers.DefaultHostString;

            if (Request.IsHttps == false)
            {
                hostComplete = Registry.HTTPS_PORT.Contains(443)
                    ? new(url.Host)
                    : new(url.Host, Registry.HTTPS_PORT.FirstOrDefault());

                var redirectTo
                    = UriHelper.BuildAbsolute(
                        "https",
                        hostComplete,
                        Request.PathBase,
                        Request.Path,
                        Request.QueryString
                    );

                // A permanent redirect keeps the path base, the path and the query string.
                Response.Redirect(redirectTo, permanent: true);
                httpctxdata.AddOrUpdate(context, null);
                return Task.CompletedTask;
            }
            else if (Server.ExcludedHSTSHosts.Count == 0 || !Server.ExcludedHSTSHosts.Contains(url.Host))
            {
                Response.Headers[HeaderNames.StrictTransportSecurity] = _cached_StrictTransportSecurityMaxAge;
            }
        }

        // Get Method
        var sdkMethod = Helpers.GetSdkMethodFromString(method);

        // Methods that the SDK does not know get a bare 405.
        if (sdkMethod == Methods.NONE)
        {
            httpctxdata.AddOrUpdate(context, null);
            Response.StatusCode = 405;
            return Task.CompletedTask;
        }

        // Check if HTTP2 request is for GRPC
        if (contentType == "application/grpc"
            ||
            contentType == "application/grpc-web"
            ||
            contentType == "application/grpc-web-text"
        )
        {
            var isWebText = contentType == "application/grpc-web-text";
            // gRPC content types need HTTP/2; over another protocol the reply is 426 with no body.
            if (protocol != "HTTP/2" && protocol != "HTTP/2.0")
            {
                Response.StatusCode = 426;
                httpctxdata.AddOrUpdate(context, null);

                return Task.CompletedTask;
            }

            sdkMethod = Methods.GRPC;
        }

        // Generate Photon Id
        var photonId = PhotonId.Generate();

        var contextMoniker = photonId.ToTraceParentHeader();

        Response.Headers["X-RayId"] = photonId.RayId.BuildString();
        context.TraceIdentifier = contextMoniker;
        if (Activity.Current is not null)
        {
            Activity.Current.TraceStateString = contextMoniker;
        }

        // Get Fargoat Cookie
        string fnp_cookie_val = null;
        _ = Request.Cookies.TryGetValue("__pg.fnp__", out fnp_cookie_val);

        // Hash Fingerprint
        var fingerprint = Helpers.ComputeClientFingerprint(
            ip,
            headers.TryGetOrDefault("User-Agent"),
            headers.TryGetOrDefault("X-Forwarded-For", default) + headers.TryGetOrDefault("Forwarded", default),
            fnp_cookie_val
        );

        // Apply Privacy Protection

        var loggingIp = ip;
        // Only loggingIp is masked; data.IP keeps the real address for routing and filtering.
        if (qSpaceInfo.LoggingHandlingMode_IP == PIIHandlingModes.Hash)
        {
            // Keeps the low 24 bits of the hash as six hex digits, e.g. hash 0x12ABCDEF becomes
            // "abcdef".
            var hashValue = ip.ComputeSimpleUHash() & 0x00ffffffu;
            loggingIp = hashValue.ToString("x6");
        }
        else if (qSpaceInfo.LoggingHandlingMode_IP == PIIHandlingModes.Prefix3And5PlainText)
        {
            loggingIp = ip.Length < 8
                ? "******"
                : ip.Substring(0, 3) + "******" + ip.Substring(ip.Length - 3, ip.Length - (ip.Length - 3));
        }
        else if (qSpaceInfo.LoggingHandlingMode_IP == PIIHandlingModes.Prefix3Plus3PlusPrefix3Hashed)
        {
            loggingIp = ip.Length < 8
                ? "******"
                : $"{ip.Substring(0, 3)}-{(ip[3..^3].ComputeSimpleUHash() & 0xffff).ToString("x4")}-{ip[^3..]}";
        }
        else if (qSpaceInfo.LoggingHandlingMode_IP == PIIHandlingModes.Delete)
        {
            loggingIp = "******";
        }

        // Create Request Data

        var reused = false;
        // A Data record already stored for this context is cleared and reused instead of being
        // reallocated; it is only added to the table when it is new.
        if (
            httpctxdata.TryGetValue(context, out var data)
            && data is not null
        )
        {
            Data.Reset(data);
            reused = true;
        }
        else
        {
            data = new Data();
        }

        data.PhotonId = photonId;
        data.Timestamp = TimespanEx.GetTimeStamp();

        data.Url = url;
        data.IP = ip;
        data.LoggingIP = loggingIp;
        data.qSpaceInfo = qSpaceInfo;
        data.IsDevSpace = isDevSpace;
        data.DomainInfo = domainInfo;
        data.Method = sdkMethod;

        data.ContentType = contentType;
        data.ContentLength = contentLength;
        data.Protocol = protocol;

        data.Fingerprint = fingerprint;

        data.DeploymentVersionOverride = qSpaceInfo?.RESTHookRouter?.DeploymentVersionOverride;

        data.Ratelimit_Delay = rateLimit_DelayRequest;

        if (!reused)
        {
            httpctxdata.AddOrUpdate(context, data);
        }

        // HTTP Catcher

        bool sendDefault = false;
        string ErrorMsg = null;
        HttpStatusCode? ErrorCode = null;
        ReadOnlyMemory<byte> ErrorHtml = ReadOnlyMemory<byte>.Empty;

        FileSendInfo sendFileInfo = default;
        string operationId;
        RESTRouter.CORS_Policy cors;

        RESTRouter.ServiceInfo srvInfo;
        RESTRouter.ModuleInfo modInfo;
        RESTRouter.ActionInfo actionInfo;

        RestRoute hook;

        // A ref to the record's own Args field, so routing consumes path segments straight into
        // data.Args.
        ref var args = ref data.Args;

        // Message Hook
        if (url.AbsolutePath.AsSpan().StartsWith("/$glow$".AsSpan()))
        {
            operationId = null;
            sendFileInfo = default;

            srvInfo = default;
            modInfo = default;
            actionInfo = default;

            hook = default;
            cors = default;
        }
        else
        {
            var accessControlMethod = Methods.NONE;
            // For a preflight the route is matched against the method in
            // Access-Control-Request-Method, not against OPTIONS.
            if (sdkMethod == Methods.OPTIONS)
            {
                var acrm = Request.Headers.AccessControlRequestMethod;
                accessControlMethod = Helpers.GetSdkMethodFromString(acrm.ToString());
            }

            // Routing may rewrite the URL and even replace the quantum space through the ref
            // arguments, so both are copied back below. It also reports errors, file sends, CORS,
            // the operation id and service/module/action info.
            hook = Helpers.GetHookFromUri(
                ref data.qSpaceInfo,
                ref url,
                sdkMethod,
                accessControlMethod,
                domainInfo?.DefaultService,
                ref args,
                Request.Headers,
                out ErrorMsg,
                out ErrorHtml,
                out ErrorCode,
                out sendFileInfo,
                out operationId,
                out cors,
                out srvInfo,
                out modInfo,
                out actionInfo
            );

            data.Url = url;

            qSpaceInfo = data.qSpaceInfo;

            if (qSpaceInfo is not null)
            {
                Interlocked.Increment(ref qSpaceInfo.Metrics_ConnectionsCount);
                // Marks that this request raised the connection count, so code that ends the
                // request knows it was counted.
                data.CounterUpConnection = true;
            }
        }


        if (cors is not null)
        {
            Response.ApplyCORS(Request, sdkMethod, cors);
            // A preflight whose route does not handle OPTIONS itself is answered here with 204
            // after the CORS headers are set.
            if (sdkMethod == Methods.OPTIONS)
            {
                if (hook == null || !hook.Method.HasFlag(Methods.OPTIONS))
                {
                    Response.StatusCode = 204;
                    return Task.CompletedTask;
                }
            }
        }

        // Security Options

        if ((hook?.Security?.XFrameOptions ?? qSpaceInfo?.XFrameOptions) is string frmOpts)
        {
            Response.Headers.XFrameOptions = frmOpts;
        }
        Response.Headers.XContentTypeOptions = "nosniff";
        Response.Headers["X-Permitted-Cross-Domain-Policies"] = "none";
        Response.Headers["Referrer-Policy"] = "no-referrer";

        // Maintenance Mode

        if (qSpaceInfo.IsInMaintenance)
        {
            var maintenanceCookieVerificationSuccess = false;
            // A verified maintenance cookie lets the client pass maintenance mode.
            if (Request.Cookies.TryGetValue("$_maintenance_$", out var maintenanceCookieValue))
            {
                maintenanceCookieVerificationSuccess = MaintenanceCookieMiddleware.VerifyCookie(qSpaceInfo, maintenanceCookieValue);
            }

            if (maintenanceCookieVerificationSuccess == false)
            {
                var devRootService = qSpaceInfo.RESTHookRouter?.DefaultService;
                if (devRootService is not null && devRootService.MaintenancePageFile is not null)
                {
                    // Cache Maintenance Page Html
                    if (devRootService.CACHED_MaintenancePageHTML is null)
                    {
                        try
                        {
                            var mntFile = devRootService.FileProvider?.GetFileInfo(devRootService.MaintenancePageFile);
                            Interlocked.Exchange(
                                ref devRootService.CACHED_MaintenancePageHTML,
                                File.ReadAllText(mntFile.PhysicalPath)
                            );
                        }
                        catch
                        {
                            devRootService.CACHED_MaintenancePageHTML = string.Empty;
                        }
                    }

                    if (!string.IsNullOrEmpty(devRootService.CACHED_MaintenancePageHTML))
                    {
                        return Response.AsHtml(devRootService.CACHED_MaintenancePageHTML, HttpStatusCode.ServiceUnavailable);
                    }
                }

                srvInfo?.AddRequestStatusSample(actionInfo, HttpStatusCode.ServiceUnavailable);

                Helpers.logInfo(
                    qSpaceInfo,
                    data,
                    hook?.ServiceName,
                    ref photonId,
                    "Quantum Space is in maintenance mode! (request ignored)"
                );
                return Response.AsHtml(Helpers.GetDefaultHtmls().Maintenance, HttpStatusCode.ServiceUnavailable).AsTask();
            }
        }

        // Disabled?

        if (qSpaceInfo.IsEnabledAndNotIntentsToDisable == false)
        {
            srvInfo?.AddRequestStatusSample(actionInfo, HttpStatusCode.ServiceUnavailable);


            Helpers.logInfo(
                qSpaceInfo,
                data,
                hook?.ServiceName,
                ref photonId,
                "Quantum Space is disabled! (request ignored)"
            );
            return Response.AsText(Helpers.GetDefaultHtmls().QuantumSpaceDisabled, HttpStatusCode.ServiceUnavailable).AsTask();
        }

        // Disabled Services?

        if (srvInfo is not null
            && qSpaceInfo?.DisabledServices?.Contains(srvInfo.NameLower) == true
            && srvInfo.qSpaceInfo?.AttachedDebuggerServices?.ContainsKey(srvInfo.NameLower) == false
        )
        {
            srvInfo?.AddRequestStatusSample(actionInfo, HttpStatusCode.ServiceUnavailable);

            Helpers.logInfo(
                qSpaceInfo,
                data,
                hook?.ServiceName,
                ref photonId,
                "Service is disabled! (request ignored)"
            );
            return Response.AsHtml(Helpers.GetDefaultHtmls().ServiceUnavailable, HttpStatusCode.ServiceUnavailable).AsTask();
        }

        // Inspect Flag

        if (qSpaceInfo.IsInInspect && url.AbsolutePath.StartsWith(qSpaceInfo?.Inspect_UrlFilter ?? string.Empty))
        {
            data.Inspecting = true;

            var logCategory = data.ActionInfo?.HookExtra?.LoggingCategory;

            if (logCategory == null)
            {
                // The fallback category turns slashes into dots, so "/api/users" gives
                // "Welbelio.Glow.Prism.Http.UnknownEndpoint_.api.users".
                logCategory = "Welbelio.Glow.Prism.Http.UnknownEndpoint_" + data.Url.AbsolutePath.Replace('/', '.');
            }

            // File sends are not logged as inspected requests here.
            if (sendFileInfo.FilePath is null)
            {
                Helpers.log(
                    LogLevel.Information,
                    qSpaceInfo,
                    data,
                    hook?.ServiceName,
                    ref photonId,
                    "Request marked for inspection!",
                    moduleName: hook?.ModuleName,
                    actionName: hook?.ActionName,
                    category: logCategory,

                    inspecting: true);
            }
        }

        // Default Route Handler

        if (hook is null && sendFileInfo.FilePath is null)
        {
            sendDefault = true;

            // "/$glow$" requests pass on to later middleware and carry no routing error.
            if (sendDefault && url.AbsolutePath.AsSpan().StartsWith("/$glow$".AsSpan()))
            {
                sendDefault = false;
                ErrorCode = default;
            }

            // When the first remaining argument is "$glow$", the path is rewritten to what RightOf
            // returns after the second '/', and the request passes on without an error.
            if (sendDefault && args.TryPeek(out var fargo) && fargo == "$glow$")
            {
                var newPath = '/' + Request.Path.ToString().RightOf('/', 2);
                Request.Path = newPath;
                sendDefault = false;
                ErrorCode = default;
            }

            // disable default hook when PUSH
            if (sendDefault && modInfo != null && modInfo.IsPushHub)
            {
                // On a push hub, a missing first argument, "negotiate" or "connect" passes on to
                // the push handling, which routing has not matched.
                var pushEntry = args.PeekOrDefault()?.ToLowerInvariant();
                if (pushEntry == null
                    || string.Equals(pushEntry, "negotiate", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(pushEntry, "connect", StringComparison.OrdinalIgnoreCase)
                )
                {
                    sendDefault = false;
                    ErrorCode = default;
                }
            }

            // handle
            if (sendDefault)
            {
                // handle default execution here
                if (
                    (srvInfo is null || srvInfo == qSpaceInfo.RESTHookRouter.DefaultService)
                    && qSpaceInfo.RESTHookRouter?.ReverseProxyDescriptor != null
                )
                {
                    return YARPService.Run(qSpaceInfo, data, context, (context) =>
                        handleResponse(context, Response, isDevSpace, qSpaceInfo, srvInfo, modInfo, actionInfo, data, ErrorMsg, ref ErrorCode, ref ErrorHtml, ref photonId)
                    );
                }
                else
                {
                    return handleResponse(context, Response, isDevSpace, qSpaceInfo, srvInfo, modInfo, actionInfo, data, ErrorMsg,  ref ErrorCode, ref ErrorHtml, ref photonId);
                }
            }
        }

        // handle push connection
        if (hook != null && modInfo != null && modInfo.IsPushHub && hook.ActionName == "Default")
        {
            var upgrade = Request.Headers.Upgrade.ToString().LeftOf(';');
            var accept = Request.Headers.Accept.ToString().LeftOf(';');
            var wsUpg = string.Equals(upgrade, "websocket", StringComparison.OrdinalIgnoreCase);
            var sseUpg = string.Equals(accept, "text/event-stream", StringComparison.OrdinalIgnoreCase);
            var idPresent = Request.Query["id"].Count == 1;

            if (wsUpg || sseUpg || sdkMethod == Methods.GET && idPresent)
            {
                hook = default;
                ErrorCode = default;
            }
        }

        // Get JWT Authorization Header Content

        string auth_header = null;

        if (headers.TryGetValue("Authorization", out var auth_header_value))
        {
            auth_header = auth_header_value.ToString().TrimOrNull();
        }

        Dictionary<string, string> jwt_token_claims = null;

        if (auth_header != null)
        {
            try
            {
                // Only "Bearer " tokens are read, and the claims are taken without checking the
                // signature. Any parse failure is swallowed and leaves the claims null.
                if (!string.IsNullOrWhiteSpace(auth_header) && auth_header.StartsWith("Bearer ", StringComparison.Ordinal))
                {
                    auth_header = auth_header.WeakInternSafe();

                    if (!_cache_JwtTokenClaims.TryGetValue(auth_header, out jwt_token_claims))
                    {
                        var authHeaderTokenRaw = auth_header["Bearer ".Length..];
                        if (tokenHandler.CanReadToken(authHeaderTokenRaw))
                        {
                            var pgJwt = tokenHandler.ReadToken(authHeaderTokenRaw) as JwtSecurityToken;


                            // Claim types are stored lowercase, so lookups must use lowercase
                            // keys.
                            jwt_token_claims = pgJwt.Claims.ToDictionaryEx(
                                claim => claim.Type.ToLower().WeakInternSafe(),
                                claim => claim.Value.WeakInternSafe()
                            );

                            _cache_JwtTokenClaims.AddOrUpdate(auth_header, jwt_token_claims);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        // Import Data

        data.Fingerprint = fingerprint;

        data.Hook = hook;
        data.OperationId = operationId;
        data.FileSendInfo = sendFileInfo;
        data.CORS = cors;
        data.ServiceInfo = srvInfo;
        data.ModuleInfo = modInfo;
        data.ActionInfo = actionInfo;

        data.IgnoreDeploymentVersion = srvInfo?.IgnoreDeploymentVersion ?? false;

        data.JwtTokenClaims = jwt_token_claims;
        data.AuthHeaderValue = auth_header;

        // Send error if HTTP code information was set
        if (ErrorCode != null)
        {
            Response.StatusCode = (int)ErrorCode;
        }

        // Transport Event Logging

        if (data.FileSendInfo.FilePath is null)
        {

            // LoggingEmitted is set when the request is inspected or passes the space's
            // Information filter, and only for non-file requests outside "/$glow".
            var inspect = data.Inspecting;
            var logLevel = data.ActionInfo?.HookExtra.LogLevel ?? LogLevel.Information;

            if (inspect || data.LoggingEmitted || logLevel <= LogLevel.Information)
            {
                var filterIn = Helpers.logLevelFilter(data.qSpaceInfo, LogLevel.Information) || data.LoggingEmitted;

                var dontLog = data.Url.AbsolutePath.AsSpan().StartsWith("/$glow");
                if (!dontLog
                    &&
                    (inspect || filterIn)
                    &&
                    (logLevel <= LogLevel.Information || inspect || filterIn)
                )
                {
                    data.LoggingEmitted = true;
                }
            }
        }

        // Reverse proxy the default action of the default service
        if (srvInfo == qSpaceInfo.RESTHookRouter.DefaultService
            && qSpaceInfo.RESTHookRouter?.ReverseProxyDescriptor != null
            && sendFileInfo.FilePath is null
            && string.Equals(modInfo?.Name, "default", StringComparison.OrdinalIgnoreCase)
            && string.Equals(actionInfo?.Name, "default", StringComparison.OrdinalIgnoreCase)
        )
        {
            return YARPService.Run(qSpaceInfo, data, context, (ctx) => next.Invoke(ctx));
        }


        // Builds the error reply when no route matched. It logs the message at a level chosen by
        // the status: 500 as error, 404 as debug, anything else as warning. A missing status means
        // 500.
        Task handleResponse(HttpContext context, HttpResponse Response, bool isDevSpace, QuantumSpaceInfo qSpaceInfo, RESTRouter.ServiceInfo srvInfo, RESTRouter.ModuleInfo modInfo, RESTRouter.ActionInfo actionInfo, Data data, string ErrorMsg, ref HttpStatusCode? ErrorCode, ref ReadOnlyMemory<byte> ErrorHtml, ref PhotonId photonId)
        {
            if (isDevSpace)
            {
                qSpaceInfo.Logger.TryWriteLog(LogLevel.Error, "Prism.REST.Server", ErrorMsg);
            }

            if (!string.IsNullOrWhiteSpace(ErrorMsg))
            {
                const int minDuration = 1;
                var duration = (TimespanEx.GetTimeStamp() - data.Timestamp).MillisecondsUInt;
                // The logged duration is at least 1 ms, so a reply measured at 0 ms still reports
                // 1.
                var durationAdjusted = uint.Max(minDuration, duration);
                var extra = new LogMsgBatch.LogMsg.ExitInfoDescriptor()
                {
                    ResultCode = (int)ErrorCode,
                    ProcessingDuration = durationAdjusted,
                    TotalDuration = durationAdjusted
                };

                if (ErrorCode == HttpStatusCode.InternalServerError)
                {
                    Helpers.logError(qSpaceInfo, data, null, ref photonId, ErrorMsg, exitInfo: extra);
                }
                else if (ErrorCode == HttpStatusCode.NotFound)
                {
                    Helpers.logDebug(qSpaceInfo, data, null, ref photonId, ErrorMsg, exitInfo: extra);
                }
                else
                {
                    Helpers.logWarning(qSpaceInfo, data, null, ref photonId, ErrorMsg, exitInfo: extra);
                }
            }

            srvInfo?.AddRequestStatusSample(actionInfo, ErrorCode ?? HttpStatusCode.InternalServerError);

            // Prepared error HTML is sent in place of the plain-text message when there is any.
            if (!ErrorHtml.IsEmpty)
            {
                return Response.AsHtml(ErrorHtml, ErrorCode ?? HttpStatusCode.InternalServerError).AsTask();
            }

            return Response.AsText(ErrorMsg, ErrorCode ?? HttpStatusCode.InternalServerError);
        }

        return next.Invoke(context);
    }

    /// <summary>
    /// Per-request state shared with later middleware through httpctxdata; it is filled in two
    /// stages, before and after routing.
    /// </summary>
    public sealed class Data
    {
        public TimespanEx Timestamp;

        public Uri2 Url;
        public string IP;
        public string LoggingIP;
        public QuantumSpaceInfo qSpaceInfo;
        public bool IsDevSpace;
        public DomainInfo DomainInfo;
        public Methods Method;

        public string ContentType;
        public long? ContentLength;
        public string Protocol;

        public PhotonId PhotonId;

        public string Fingerprint;

        public string OperationId;

        public FileSendInfo FileSendInfo;
        public RESTRouter.CORS_Policy CORS;

        public RESTRouter.ServiceInfo ServiceInfo;
        public RESTRouter.ModuleInfo ModuleInfo;
        public RESTRouter.ActionInfo ActionInfo;

        public RestRoute Hook;
        public StringSplitQueue.Reader Args;

        public ulong? DeploymentVersionOverride;

        public bool Ratelimit_Delay;
        public bool IgnoreDeploymentVersion;

        public bool LoggingEmitted;
        public bool CounterUpConnection;

        public bool Inspecting;

        public Dictionary<string, string> JwtTokenClaims;
        public string AuthHeaderValue;

        public void MarkLoggingEmitted() => LoggingEmitted = true;

        /// <summary>
        /// Clears every field so a reused record keeps nothing from an earlier request; a field
        /// added to the class must also be cleared here.
        /// </summary>
        public static void Reset(Data data)
        {
            if (data is null)
                return;
            data.Timestamp = default;
            data.Url = null;
            data.IP = null;
            data.LoggingIP = null;
            data.qSpaceInfo = null;
            data.IsDevSpace = false;
            data.DomainInfo = null;
            data.Method = Methods.NONE;
            data.ContentType = null;
            data.ContentLength = default;
            data.Protocol = null;
            data.PhotonId = default;
            data.Fingerprint = null;
            data.OperationId = null;
            data.FileSendInfo = default;
            data.CORS = null;
            data.ServiceInfo = null;
            data.ModuleInfo = null;
            data.ActionInfo = null;
            data.Hook = null;
            data.Args = default;
            data.DeploymentVersionOverride = default;
            data.Ratelimit_Delay = false;
            data.IgnoreDeploymentVersion = false;
            data.LoggingEmitted = false;
            data.JwtTokenClaims = null;
            data.AuthHeaderValue = null;
            data.CounterUpConnection = false;
            data.Inspecting = false;
        }
    }
}

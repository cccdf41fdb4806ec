/*
 * Runs the rest of the request pipeline, turns any failure into a logged 500 response unless the
 * client has gone, and records the request afterwards. InvokeAsync takes a UTC timestamp and calls
 * the next delegate. On an exception it logs and writes either exception JSON for dev spaces or a
 * bare 500. Its finally block reads the request analyzer data again, may emit one access log entry
 * through Helpers.logUnfiltered, and adds byte and disconnection counts to the shared service and
 * qSpace metrics. getResponseLogProperties supplies that entry's Method, Url and ContentType
 * properties from a weak per-key cache.
 */
using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using Welbelio.Glow.Base.Entities;

namespace Welbelio.Glow.Prism.REST.Middleware
{
    internal static class ExceptionHandlerMiddleware
    {
        /// <summary>
        /// ConditionalWeakTable compares keys by reference and drops an entry once its key string
        /// is no longer referenced elsewhere.
        /// </summary>
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<string, Dictionary<string, string>> __cache_Properties = new();
        static Dictionary<string, string> getResponseLogProperties(Methods method, string url, string contentType)
        {
            using var sb = Cysharp.Text.ZString.CreateStringBuilder(true);
            sb.Append((int)method);
            sb.Append(':');
            sb.Append(url);
            var key = Helpers.WeakInternSafe(sb.AsSpan());
            if (!__cache_Properties.TryGetValue(key, out var __cache_Properties_v))
            {
                __cache_Properties_v = new Dictionary<string, string>()
                {
                    { "Method", method.ToStringFast()},
                    { "Url", url},
                    { "ContentType", contentType}
                };
                // AddOrUpdate is used because Add throws when a concurrent request has already
                // inserted the same key; the later dictionary then replaces the earlier one.
                __cache_Properties.AddOrUpdate(key, __cache_Properties_v);
            }
            return __cache_Properties_v;
        }
        /// <summary>
        /// The outer try/finally makes the logging and metrics block run on every path, including
        /// the early return after a client abort.
        /// </summary>
        public async static Task InvokeAsync(HttpContext context, RequestDelegate next)
        {
            // Taken before the downstream call, so the access entry carries the request start time
            // rather than its completion time.
            var timestampUTC = Welbelio.TimespanEx.Get_DateTimeUTC_Timestamp();
            try
            {
                try
                {
                    await next.Invoke(context);
                } catch (OperationCanceledException e)
                {
                    // Cancellations are only debug-logged and swallowed, and no error response is
                    // written for them.
                    var requestAnalyzerData = context.GetRequestAnalyzerData();
                    var reqId = requestAnalyzerData?.PhotonId ?? default;
                    Helpers.logDebug(requestAnalyzerData?.qSpaceInfo, requestAnalyzerData, null, ref reqId, $"Operation canceled ({e.Message})", category: requestAnalyzerData?.ActionInfo?.HookExtra?.LoggingCategory);
                } catch (Exception e) {
                    var response = context.Response;
                    var requestAnalyzerData = context.GetRequestAnalyzerData();
                    var reqId = requestAnalyzerData?.PhotonId ?? default;
                    // An exception raised after the client disconnected is treated as a
                    // cancellation.
                    if (context.RequestAborted.IsCancellationRequested)
                    {
                        Helpers.logDebug(requestAnalyzerData?.qSpaceInfo, requestAnalyzerData, null, ref reqId, $"Operation canceled ({e.Message})", category: requestAnalyzerData?.ActionInfo?.HookExtra?.LoggingCategory);
                    }
                    else if (e.Message != "The client reset the request stream.")
                    {
                        // Any other exception is asserted and error-logged. The one whose message
                        // exactly matches the client stream reset text is not logged but still
                        // gets a 500 below.
                        Welbelio.DebugEx.Assert(e, "RESTHandler failed");
                        Helpers.logError(requestAnalyzerData?.qSpaceInfo, requestAnalyzerData, null, ref reqId, $"Unhandled exception caught ({e.Message})", null, null, null, e, null, null, null, category: requestAnalyzerData?.ActionInfo?.HookExtra?.LoggingCategory);
                    }

                    // Nothing is written to an aborted connection; the finally block still runs.
                    if (context.RequestAborted.IsCancellationRequested)
                        return;

                    try
                    {
                        if (requestAnalyzerData?.IsDevSpace == true)
                        {
                            try
                            {
                                await response.AsText(Helpers.getExceptionJson(e), HttpStatusCode.InternalServerError, "application/json").ConfigureAwait(false);
                            }
                            catch
                            {
                                // Fallback when building or writing the exception JSON fails: a
                                // minimal object with only Message and StackTrace.
                                var json = Welbelio.Tools.FastJsonStringBuilder.Create(false);
                                json = json.WriteEntry("Message", e.Message);
                                json = json.WriteEntry("StackTrace", e.StackTrace);
                                await response.AsText(json.ToString(), HttpStatusCode.InternalServerError, "application/json").ConfigureAwait(false);
                            }
                        }
                        else
                            await response.AsText(HttpStatusCode.InternalServerError, "text/plain; charset=UTF-8");
                    } catch { }
                }
            }
            finally
            {
                // Read again because the catch-block variables are out of scope here; without
                // analyzer data nothing is logged or counted.
                var requestAnalyzerData = context.GetRequestAnalyzerData();
                if (requestAnalyzerData != null)
                {
                    // With no action the level defaults to Information. An action at Warning that
                    // neither inspects nor has emitted logs gets no access entry.
                    var logLevel = requestAnalyzerData.ActionInfo?.HookExtra.LogLevel ?? Microsoft.Extensions.Logging.LogLevel.Information;
                    bool logLevelAccess = requestAnalyzerData.Inspecting || requestAnalyzerData.LoggingEmitted || logLevel <= Microsoft.Extensions.Logging.LogLevel.Information;
                    if (requestAnalyzerData.FileSendInfo.FilePath == null && (logLevelAccess))//dont log in file requests
                    {
                        var reqId = requestAnalyzerData.PhotonId;
                        bool highLogLevelFilterAccess = Helpers.logLevelFilter(requestAnalyzerData.qSpaceInfo, Microsoft.Extensions.Logging.LogLevel.Information);
                        // True only when the Information filter rejects the entry but the request
                        // already emitted logs; the entry is then sent as an enrichment of them.
                        bool requestAnalyzerDataLoggingEmitted = highLogLevelFilterAccess == false && requestAnalyzerData.LoggingEmitted;
                        // Requests to paths under /$glow never produce an access entry.
                        bool isLoggingEndpoint = requestAnalyzerData.Url.AbsolutePath.AsSpan().StartsWith("/$glow");
                        var entityLoggingService = Registry.EntityLoggingService;
                        if (entityLoggingService != null &&
                            !isLoggingEndpoint
                            && (requestAnalyzerData.Inspecting || highLogLevelFilterAccess || requestAnalyzerDataLoggingEmitted)
                            )
                        {
                            try
                            {
                                string method = context.Request.Method;
                                if (Microsoft.Extensions.Logging.LogLevel.Information >= logLevel
                                    || requestAnalyzerData.Inspecting
                                    || highLogLevelFilterAccess
                                    || requestAnalyzerDataLoggingEmitted)
                                {
                                    var url = requestAnalyzerData?.Url.ToString();
                                    string? userId = null;
                                    string? userEmail = null;
                                    string? userName = null;
                                    // Claims are read only when enabled in config. Any exception
                                    // while reading them is swallowed, leaving the remaining user
                                    // fields null.
                                    if (Registry.Configs.EnrichLoggingFromJwt && requestAnalyzerData.JwtTokenClaims != null)
                                    {
                                        try
                                        {
                                            var claims = requestAnalyzerData.JwtTokenClaims;
                                            userId = claims.TryGetOrDefault("sub");
                                            userEmail = claims.TryGetOrDefault("email") ?? claims.TryGetOrDefault("email_verified");
                                            userName = claims.TryGetOrDefault("name")
                                                ?? claims.TryGetOrDefault("given_name")
                                                ?? claims.TryGetOrDefault("nickname")
                                                ?? claims.TryGetOrDefault("preferred_username");
                                        }
                                        catch { }
                                    }

                                    // Actions without a configured category get one derived from
                                    // the path, for example /api/items becomes
                                    // Welbelio.Glow.Prism.Http.UnknownEndpoint_.api.items.
                                    string category = requestAnalyzerData.ActionInfo?.HookExtra?.LoggingCategory
                                            ?? "Welbelio.Glow.Prism.Http.UnknownEndpoint_" + requestAnalyzerData.Url.AbsolutePath.Replace('/', '.');

                                    var props = getResponseLogProperties(requestAnalyzerData.Method, url, requestAnalyzerData.ContentType);

                                    // The unfiltered call is used because the filtering decisions
                                    // were already made above.
                                    Helpers.logUnfiltered(Microsoft.Extensions.Logging.LogLevel.Information,
                                        requestAnalyzerData.qSpaceInfo,
                                        requestAnalyzerData,
                                        requestAnalyzerData?.ServiceInfo?.Name,
                                        ref reqId,
                                        "Incoming Rest Request.\n Method: {Method}\n Url: {Url}\n Content-Type : {ContentType}",
                                        props,
                                        timestamp: timestampUTC,
                                        category: category,
                                        isEnrichment: requestAnalyzerDataLoggingEmitted,
                                        entryInfo: new API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor()
                                        {
                                            TimestampTicks = timestampUTC.Ticks,
                                            Protocol = requestAnalyzerData.Protocol,
                                            Resource = requestAnalyzerData.Url.AbsolutePath,
                                            Method = requestAnalyzerData.Method,
                                            OperationId = requestAnalyzerData.OperationId,
                                            RemoteIP = requestAnalyzerData.LoggingIP,
                                            ClientId = null
                                        },
                                        moduleName: requestAnalyzerData?.ModuleInfo?.Name,
                                        actionName: requestAnalyzerData?.ActionInfo?.Name,
                                        app_userid: userId, app_useremail: userEmail, app_username: userName, inspecting: requestAnalyzerData.Inspecting
                                        );
                                }
                            }
                            catch (Exception inner)
                            {
                                // Logging failures are only traced, so the metrics updates below
                                // still run.
                                Welbelio.DebugEx.TraceWarning($"[ExceptionHandlerMiddleware] finalization failed. ({inner.Message})");
                            }
                        }
                    }

                    try
                    {
                        // A missing Content-Length counts as zero, so bodies sent without one add
                        // nothing to the byte metrics.
                        long total_bytes_Tx = context.Request.ContentLength ?? 0;
                        long total_bytes_Rx = context.Response.ContentLength ?? 0;
                        var serviceInfo = requestAnalyzerData.ServiceInfo;
                        if (serviceInfo != null)
                        {
                            // Interlocked because concurrent requests add to the same service
                            // counters.
                            System.Threading.Interlocked.Add(ref serviceInfo.Metrics_NetworkTx, total_bytes_Rx); //Tx is reversed here
                            System.Threading.Interlocked.Add(ref serviceInfo.Metrics_NetworkRx, total_bytes_Tx); //Rx is reversed here
                        }
                    } catch { }

                    if (requestAnalyzerData.qSpaceInfo != null)
                    {
                        if (requestAnalyzerData.CounterUpConnection)
                        {
                            System.Threading.Interlocked.Increment(ref requestAnalyzerData.qSpaceInfo.Metrics_DisconnectionsCount);
                        }
                    }
                }
            }
        }
    }
}

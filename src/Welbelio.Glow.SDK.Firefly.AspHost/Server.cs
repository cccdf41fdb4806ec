/*
 * Bridges Glow action requests into an ASP.NET Core IHttpApplication. StartAsync stores the
 * application, and HandleRequest needs it: without it the request ends as a 500. For each request,
 * HandleRequest fills the action context's feature collection with request and response features,
 * then races ProcessRequest against the response body feature's streaming signal. If the pipeline
 * finishes first, ProcessRequest copies the buffered body into the PhotonActionResponse. If the
 * app starts streaming first, the response head is copied and the photon response reads from the
 * body feature. The pipeline then keeps running in the background, and processingTaskObserver logs
 * its failures.
 */
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Welbelio.Glow.SDK.Firefly.AspHost.AspGlowHost;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.AspHost;

namespace Welbelio.Glow.SDK.Firefly.AspHost
{
    [HideApiDocumentation]
    internal sealed class Server : IServer
    {
        /// <summary>
        /// Set once from the constructor; the same provider is also stored in Features.
        /// </summary>
        public IServiceProvider Services { get; private set; } = null;

        public IFeatureCollection Features { get; } = new FeatureCollection();

        /// <summary>
        /// Null until StartAsync runs; each StartAsync call replaces it.
        /// </summary>
        private HttpApplicationWrapper httpApplication;

        private readonly ILogger<Server> logger;

        /// <summary>
        /// Set by StartAsync and cleared by StopAsync, both under lock(this).
        /// </summary>
        private bool _IsRunning;
        public bool IsRunning => _IsRunning;

        /// <summary>
        /// Created once in the constructor, so every streaming request's ContinueWith reuses the
        /// same delegate.
        /// </summary>
        private readonly Action<Task> processingTaskObserverCB;

        public Server(IServiceProvider serviceProvider, IOptions<ServerOptions> options, ILogger<Server> logger)
        {
            Services = serviceProvider;
            // The generic argument is inferred from the parameter's static type, so the provider
            // is stored under the IServiceProvider key.
            Features.Set(serviceProvider);
            this.logger = logger;
            processingTaskObserverCB = processingTaskObserver;
        }


        /// <summary>
        /// Opens no listener; it only wraps the generic application in
        /// HttpApplicationWrapper&lt;TContext&gt;, so the non-generic field can hold any TContext.
        /// Requests arrive later through HandleRequest.
        /// </summary>
        public async Task StartAsync<TContext>(IHttpApplication<TContext> application, CancellationToken cancellationToken)
        {
            lock (this)
            {
                _IsRunning = true;
                httpApplication = new HttpApplicationWrapper<TContext>(application);
            }
        }
        /// <summary>
        /// Only clears the running flag; a second call returns early.
        /// </summary>
        public async Task StopAsync(CancellationToken cancellationToken)
        {
            lock (this)
            {
                if (!_IsRunning) { return; }
                _IsRunning = false;
            }
        }

        /// <summary>
        /// Any exception thrown directly in this method, including one rethrown from a faulted
        /// ProcessRequest, replaces actionCtx.Response with a 500 carrying the exception message.
        /// </summary>
        public async ValueTask HandleRequest(IActionContext actionCtx, CancellationToken cancellationToken)
        {
            // The as casts give null for non-Photon types; a null photonReq then throws at the Url
            // read below and ends in the 500 catch.
            var photonReq = actionCtx.Request as PhotonActionRequest;
            var photonResp = actionCtx.Response as PhotonActionResponse;

            try
            {
                var requestUrl = photonReq.Url;

                IFeatureCollection requestFeatures = actionCtx.Features;

                // Kept separate from reqFeatures.Body so ProcessRequest can dispose the real
                // stream and skip the Stream.Null fallback.
                Stream reqBodyStream = null;

                //: Add asp.core host features
                requestFeatures.Set<IHttpConnectionFeature>(new HttpConnectionFeature()
                {
                    ConnectionId = actionCtx?.ClientId,
                    RemotePort = photonReq?.ConnectionInfo?.RemotePort ?? 0,
                    LocalPort = photonReq?.ConnectionInfo?.LocalPort ?? 0,
                    RemoteIpAddress = IPAddress.TryParse(photonReq?.ConnectionInfo?.RemoteIpAddress ?? string.Empty, out var remoteIp) ? remoteIp : null,
                    LocalIpAddress = IPAddress.TryParse(photonReq?.ConnectionInfo?.LocalIpAddress ?? string.Empty, out var localIp) ? localIp : null,
                });

                // No client certificate is ever exposed, so apps that ask for one get null.
                requestFeatures.Set<ITlsConnectionFeature>(new TlsConnectionFeature()
                {
                    ClientCertificate = null,
                });

                // PathBase drops empty segments and prefixes each of the rest with a slash: ["",
                // "api", "v1"] gives "/api/v1". Path joins all segments: ["users", "42"] gives
                // "/users/42", and no segments gives "/". QueryString is "?a=1" style, or empty
                // when the URL has no query.
                HttpRequestFeature reqFeatures = new()
                {
                    RawTarget = requestUrl.PathAndQuery,
                    Protocol = photonReq.Protocol,
                    Method = photonReq.Method.ToString(),
                    Scheme = requestUrl.Scheme,
                    PathBase = string.Concat(photonReq.PathBase.Where(s => !string.IsNullOrEmpty(s)).Select(s => "/" + s)),
                    Path = '/' + string.Join('/', photonReq.Path.ToArray()),
                    QueryString = QueryString.FromUriComponent(requestUrl).ToString()
                };

                if (photonReq.Headers != null && photonReq.Headers.Count > 0)
                {
                    // A later header with the same key overwrites an earlier one.
                    foreach (var h in photonReq.Headers)
                    {
                        reqFeatures.Headers[h.Key] = h.Value;
                    }
                }

                var photonId = actionCtx.PhotonId;

                // Set after the copy loop, so it overrides any traceparent header the client sent.
                reqFeatures.Headers.TraceParent = photonId.ToTraceParentHeader();

                // Falls back to Stream.Null so the app always has a readable body, even when the
                // request carries none.
                reqFeatures.Body = (reqBodyStream = await photonReq.GetBodyStreamAsync()) ?? Stream.Null;

                requestFeatures.Set<IHttpRequestFeature>(reqFeatures);

                // Only each cookie's value string is passed on; the other cookie attributes are
                // not.
                requestFeatures.Set<IRequestCookiesFeature>(
                    new RequestCookiesFeature(
                        new DefaultRequestCookieCollection(photonReq.Cookies?.ToDictionary(k => k.Key, k => k.Value.Value)
                    )));

                // These features are local to this request and are shared with ProcessRequest and
                // setupPhotonResponseHead through parameters.
                var rspFeatures = new HttpResponseFeature();
                requestFeatures.Set<IHttpResponseFeature>(rspFeatures);

                var rspBodyFeatures = new FireflyStreamResponseBodyFeature();
                requestFeatures.Set<IHttpResponseBodyFeature>(rspBodyFeatures);

                var rspCookiesFeatures = new FireflyResponseCookiesFeature();
                requestFeatures.Set<IResponseCookiesFeature>(rspCookiesFeatures);

                var upgradeFeature = new GlowAspHttpUpgradeFeature(actionCtx);
                requestFeatures.Set<IHttpUpgradeFeature>(upgradeFeature);

                // Not awaited here; it runs until its first pending await, and then the race below
                // decides the response mode.
                var reqProcessTask = ProcessRequest(actionCtx, photonResp, reqBodyStream, rspFeatures, rspBodyFeatures, rspCookiesFeatures);

                // WhenAny returns whichever task finishes first. The pipeline finishing first
                // means a buffered response; the streaming signal finishing first means the body
                // is streamed while the app is still writing.
                if (await Task.WhenAny(reqProcessTask, rspBodyFeatures.SwitchToStreamingSignal.Task) == reqProcessTask)
                {
                    // Completes the unused signal as canceled, so it can no longer report
                    // streaming for this request.
                    rspBodyFeatures.SwitchToStreamingSignal.TrySetCanceled();

                    //: Response has been produced and completed synchronously
                    if (reqProcessTask.Exception != null)
                    {
                        // The task's Exception is an AggregateException, so the message logged is
                        // the aggregate's own.
                        logger.Error(reqProcessTask.Exception, "Unhandled exception caught while processing aspcore request.\r\n{Message}", reqProcessTask.Exception.Message);
                    }

                    if (reqProcessTask.IsFaulted)
                    {
                        // Awaiting the faulted task rethrows its first inner exception, which the
                        // catch below turns into a 500.
                        await reqProcessTask;
                        return;
                    }
                }
                else
                {
                    // The flag set by setupPhotonResponseHead stops the head from being copied a
                    // second time.
                    if (!rspBodyFeatures.isResponseHeadConfigured)
                    {
                        setupPhotonResponseHead(photonResp, rspFeatures, rspCookiesFeatures, rspBodyFeatures);
                    }

                    // The photon response consumes the body from the reader as the app writes it,
                    // instead of from a finished buffer.
                    photonResp?.AsStream(rspBodyFeatures.Reader.AsStream()!);

                    // By this point the response is already streaming, so later pipeline failures
                    // are only logged, not turned into a 500.
                    reqProcessTask.ContinueWith(processingTaskObserverCB);

                    return;
                }

            }
            catch (Exception ex)
            {
                actionCtx.Response = Welbelio.Glow.SDK.PhotonActionResponse.InternalServerError.WithBody(ex.Message);
            }
        }

        /// <summary>
        /// Runs the ASP.NET pipeline, disposes the request body and copies the response head
        /// (buffered mode only). It then flushes queued file sends, sets an empty body, or copies
        /// the buffered bytes into photonResp. CompleteAsync on the body feature and disposal of
        /// the app context run on every path.
        /// </summary>
        private async Task ProcessRequest(IActionContext actionCtx,
                                          PhotonActionResponse photonResp,
                                          Stream reqBodyStream,
                                          HttpResponseFeature rspFeatures,
                                          FireflyStreamResponseBodyFeature rspBodyFeatures,
                                          FireflyResponseCookiesFeature rspCookiesFeatures)
        {
            var fireflyCollectionFeature = actionCtx.Features;
            // If StartAsync has not run, this throws; HandleRequest sees the faulted task and
            // answers 500.
            if (httpApplication == null)
            {
                throw new NullReferenceException("HttpApplication is null, make sure the host (servicemain/startup) was configured correctly");
            }
            // Created outside the try block, so if creation throws there is no context to dispose.
            var appContext = httpApplication.CreateContext(fireflyCollectionFeature);

            try
            {
                await appContext.ProcessRequestAsync();
                // Only a real request stream is disposed; the Stream.Null fallback is skipped.
                if (reqBodyStream != null && reqBodyStream != Stream.Null)
                {
                    await (Interlocked.Exchange(ref reqBodyStream, null)?.DisposeAsync() ?? default);
                }

                // In streaming mode HandleRequest copies the head, so it is only copied here when
                // streaming never started.
                if (!rspBodyFeatures.SwitchToStreamingSignal.Task.IsCompletedSuccessfully)
                {
                    setupPhotonResponseHead(photonResp, rspFeatures, rspCookiesFeatures, rspBodyFeatures);
                }

                // A Content-Length header takes priority over the body feature's count: with no
                // header and 120 bytes written, this is 120.
                long ContentLength = rspFeatures.Headers.ContentLength ?? rspBodyFeatures.ContentLength;

                // Captured before StartAsync; it decides below whether queued file sends are
                // flushed.
                bool hasQueuedConsumers = rspBodyFeatures.HasQueuedFileSendRequests;

                await rspBodyFeatures.StartAsync();

                try
                {
                    if (hasQueuedConsumers)
                    {
                        // After the flush, execution still reaches the buffered copy below unless
                        // streaming has started.
                        await rspBodyFeatures.FlushQueuedRequests();
                    }
                    else if (rspBodyFeatures.ContentLength == 0)
                    {
                        // Nothing queued and zero bytes written: the body is set to null and the
                        // copy is skipped, while CompleteAsync in the finally block still runs.
                        photonResp.SetBody((byte[])null);
                        return;
                    }

                    // Streaming responses are read by the photon response itself, so the copy is
                    // done only in buffered mode.
                    if (!rspBodyFeatures.SwitchToStreamingSignal.Task.IsCompletedSuccessfully)
                    {
                        using (var body = rspBodyFeatures.Reader.AsStream(advanceOnDispose: false))
                        {
                            // A seekable body is rewound, so the copy starts at its first byte.
                            if (body != null && body.CanSeek)
                            {
                                body.Position = 0;
                            }

                            //: Can't just use "ReadAllAsync" from  "Welbelio.Glow.SDK"
                            // because it will always allocate a 4KB buffer regardless,
                            // which will have a great impact on a very busy server.
                            int len = (int)ContentLength;
                            // The array is sized exactly to ContentLength: 1000 gives a 1000-byte
                            // array. If the stream ends early, the unread tail stays zero and the
                            // whole array is still set as the body.
                            byte[] buffer = new byte[len];

                            int offset = 0;
                            // Reads until the buffer is full or a read returns no bytes: reads of
                            // 600 and then 400 bytes fill a 1000-byte buffer in two passes.
                            while (offset < len)
                            {
                                int readBytes = await body.ReadAsync(buffer, offset, len - offset);
                                if (readBytes <= 0)
                                {
                                    break;
                                }

                                offset += readBytes;
                            }

                            photonResp.SetBody(buffer);
                        }
                    }
                }
                finally
                {
                    // Runs on every exit path, including the early return for an empty body.
                    await rspBodyFeatures.CompleteAsync();
                }
            }
            finally
            {
                // Disposed after the body feature completes, and also when the pipeline throws.
                appContext?.Dispose();
            }
        }

        /// <summary>
        /// Copies the status code, the redirect location, the content type, the remaining headers
        /// and the cookies from the ASP.NET response features to the photon response. A null
        /// photonResp returns before the head-configured flag is set. Location and Content-Type are
        /// removed from rspFeatures once moved, so a 302 with Location "/login" sets RedirectUri to
        /// "/login" and leaves no Location entry in photonResp.Headers.
        /// </summary>
        private static void setupPhotonResponseHead(PhotonActionResponse photonResp,
                                       HttpResponseFeature rspFeatures,
                                       FireflyResponseCookiesFeature rspCookiesFeatures,
                                       FireflyStreamResponseBodyFeature rspBodyFeatures)
        {
            if (photonResp == null)
            {
                return;
            }
            rspBodyFeatures.isResponseHeadConfigured = true;

            photonResp.StatusCode = (HttpStatusCode)rspFeatures.StatusCode;

            // Location is moved only for 301, 302 and 303; other statuses keep it as an ordinary
            // header.
            if (rspFeatures.StatusCode >= 301 && rspFeatures.StatusCode <= 303)
            {
                if (rspFeatures.Headers.TryGetValue("Location", out StringValues location))
                {
                    photonResp.RedirectUri = location.ToString();
                    rspFeatures.Headers.Remove("Location");
                }
            }

            if (rspFeatures.Headers.TryGetValue("Content-Type", out StringValues contentType))
            {
                photonResp.ContentType = contentType.ToString();
                rspFeatures.Headers.Remove("Content-Type");
            }

            if (rspFeatures.Headers.Count > 0)
            {
                if (photonResp.Headers == null)
                {
                    // A new case-insensitive dictionary is created only when none exists; an
                    // existing one keeps its own comparer.
                    photonResp.Headers = new Dictionary<string, StringValues>(StringComparer.OrdinalIgnoreCase);
                }

                // Copied headers overwrite any existing photon header with the same key.
                foreach (var h in rspFeatures.Headers)
                {
                    photonResp.Headers[h.Key] = h.Value;
                }
            }

            if (rspCookiesFeatures?.Cookies?.Cookies != null && rspCookiesFeatures.Cookies.Cookies.Count > 0)
            {
                if (photonResp.Cookies == null)
                {
                    // Created only when at least one response cookie is present and the photon
                    // response has no cookie dictionary yet.
                    photonResp.Cookies = new Dictionary<string, Cookie>();
                }

                foreach (var c in rspCookiesFeatures.Cookies.Cookies)
                {
                    photonResp.Cookies[c.Key] = c.Value;
                }
            }

        }

        /// <summary>
        /// Successful tasks are ignored, and canceled tasks have no Exception, so only faulted
        /// tasks are logged.
        /// </summary>
        private void processingTaskObserver(Task processTask)
        {
            if (processTask.IsCompletedSuccessfully)
            {
                return;
            }

            if (processTask.Exception != null)
            {
                logger.Error(processTask.Exception, "Unhandled exception caught while processing aspcore request.\r\n{Message}", processTask.Exception.Message);
            }
        }

        /// <summary>
        /// Blocks on StopAsync and ignores any exception it throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                StopAsync(CancellationToken.None).Wait();
            }
            catch
            {
            }
        }
    }
}

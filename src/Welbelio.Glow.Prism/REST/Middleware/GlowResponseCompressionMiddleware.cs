using Welbelio.Glow.SDK.HologramDescriptors.Prism;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.Extensions.Options;
using Microsoft.Net.Http.Headers;
using System.Collections.Generic;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace Welbelio.Glow.Prism.REST.Middleware;

/// <summary>
/// Static entry point called per request. It decides from the route, file and space policies
/// whether to compress, then hands the request to a shared ResponseCompressionMiddleware built once
/// per downstream delegate.
/// </summary>
internal static class GlowResponseCompressionMiddleware
{
    #region Private fields

    private static RequestDelegate? _cached_next;
    private static ResponseCompressionMiddleware? _cached_middleware;
    /// <summary>
    /// One middleware per next delegate, because the middleware is bound to the delegate it wraps
    /// and must not call a different pipeline branch.
    /// </summary>
    private static readonly ConcurrentDictionary<RequestDelegate, ResponseCompressionMiddleware> _middlewares = new ConcurrentDictionary<RequestDelegate, ResponseCompressionMiddleware>();
    static object locker = new object();
    /// <summary>
    /// Framework default compressible types, plus binary octet-stream and wasm payloads.
    /// </summary>
    private static readonly HashSet<string> DefaultMimeTypes = ResponseCompressionDefaults.MimeTypes.Concat(["application/octet-stream", "application/wasm"]).ToHashSet();

    #endregion

    #region Public methods

    public static Task InvokeAsync(HttpContext context, RequestDelegate next)
    {
        var requestAnalyzerData = context.GetRequestAnalyzerData();
        if (requestAnalyzerData == null)
        {
            throw new ArgumentNullException("Null RequestAnalyzer Data");
        }

        // Compression needs all three of file, route preset and space to allow it. Any unset value
        // counts as enabled.
        var svr = requestAnalyzerData.FileSendInfo.ResponseCompression ?? true;
        var associatedPreset = requestAnalyzerData?.Hook?.ResponseCompressionPolicy;

        var policyServerResolved = associatedPreset?.Enabled ?? true;
        var qSpaceResolved = requestAnalyzerData.qSpaceInfo?.ResponseCompression?.Enabled ?? true;


        if (qSpaceResolved && svr && policyServerResolved)
        {
            var mimeTypes = associatedPreset?.MimeTypes;
            var excludedMimeTypes = associatedPreset?.ExcludedMimeTypes;

            // The route preset's HTTPS setting wins over the space's. If neither is set, HTTPS
            // responses are compressed.
            var enableForHttps = associatedPreset?.EnableForHttps ?? requestAnalyzerData.qSpaceInfo?.ResponseCompression?.EnableForHttps ?? true;
            if (context.Request.IsHttps && !enableForHttps)
            {
                return next.Invoke(context);
            }

            // The per-request MIME policy is passed to the provider through HttpContext.Items.
            // With no route lists, nothing is stored and the provider falls back to
            // DefaultMimeTypes.
            if (mimeTypes != null || excludedMimeTypes != null)
            {
                context.Items[ResponseCompressionProviderContextInfo.ItemsKey] = new ResponseCompressionProviderContextInfo
                {
                    MimeTypes = mimeTypes,
                    ExcludedMimeTypes = excludedMimeTypes,
                };
            }

            
            ResponseCompressionMiddleware? middleware = null;
            if(_cached_next == next)
            {
                middleware = _cached_middleware;
            }
            else if(!_middlewares.TryGetValue(next, out middleware))
            {
                // The provider captures the service provider of the request that creates it, and
                // that instance then serves every later request with the same next.
                _middlewares.TryAdd(next, middleware = new ResponseCompressionMiddleware(next,
                    new PassThroughtResponseCompressionProvider(context.RequestServices)));

                // Only the first delegate ever seen is kept in the fast-path fields. Later
                // delegates are always looked up in the dictionary, and the lock keeps the field
                // pair from being written half by one thread and half by another.
                lock (locker)
                {
                    if (_cached_next == null)
                    {
                        _cached_next = next;
                        _cached_middleware = middleware;
                    }
                }
            }
            // Falls back to the plain pipeline if no middleware instance is available.
            return middleware?.Invoke(context) ?? next.Invoke(context);
        }
        return next.Invoke(context);
    }

    #endregion

    #region NoopOptions

    /// <summary>
    /// Default options give the inner provider its standard compression providers and request
    /// checks. MIME filtering is done by ShouldCompressResponse instead of the options.
    /// </summary>
    private sealed class NoopOptions : IOptions<ResponseCompressionOptions>
    {
        private static readonly ResponseCompressionOptions _oinst = new ResponseCompressionOptions();

        public ResponseCompressionOptions Value
        {
            get { return _oinst; }
        }
    }

    #endregion

    #region ResponseCompressionProviderContextInfo

    private sealed class ResponseCompressionProviderContextInfo
    {
        public const string ItemsKey = "ResponseCompressionProviderContextInfoKey";

        public HashSet<string>? MimeTypes { get; set; }
        public HashSet<string>? ExcludedMimeTypes { get; set; }
    }

    #endregion

    #region PassThroughtResponseCompressionProvider

    private sealed class PassThroughtResponseCompressionProvider : IResponseCompressionProvider
    {
        private static readonly NoopOptions _noopOptions = new NoopOptions();
        private readonly ResponseCompressionProvider inner;

        public PassThroughtResponseCompressionProvider(IServiceProvider services)
        {
            inner = new ResponseCompressionProvider(services, _noopOptions);
        }

        public bool CheckRequestAcceptsCompression(HttpContext context)
        {
            return inner.CheckRequestAcceptsCompression(context);
        }

        public ICompressionProvider GetCompressionProvider(HttpContext context)
        {
            return inner.GetCompressionProvider(context);
        }

        public bool ShouldCompressResponse(HttpContext context)
        {
                var info = context.Items.TryGetOrDefault(ResponseCompressionProviderContextInfo.ItemsKey) as ResponseCompressionProviderContextInfo;

            // A route that sets only exclusions still gets DefaultMimeTypes as its inclusion list.
            var _mimeTypes = info?.MimeTypes ?? DefaultMimeTypes;
            var _excludedMimeTypes = info?.ExcludedMimeTypes;
            // Some requests have already been filtered by CheckRequestAcceptsCompression before we get to them. In addition to the
            // filtering done there, we also filter here by mime type since it's not until now that we actually know the mime
            // type of the response (most often, text/html or something else uninteresting that we won't be compressing preemptively).
            // Checking by mime type lets us filter out things like Outputcache / static files / etc. which possibly have FileResults
            // attached with mime types that we don't want to compress.

            // Do not compress responses that are already compressed
            if (context.Response.Headers.ContainsKey(HeaderNames.ContentRange)
                || context.Response.Headers.ContainsKey(HeaderNames.ContentEncoding))
            {
                return false;
            }

            var mimeType = context.Response.ContentType;

            // Ignore the character set if one was provided
            if (!string.IsNullOrEmpty(mimeType))
            {
                // For example, "text/html; charset=utf-8" becomes "text/html".
                var separator = mimeType.IndexOf(';');
                if (separator >= 0)
                {
                    // Remove the content-type optional parameters
                    mimeType = mimeType.Substring(0, separator);
                    mimeType = mimeType.Trim();
                }
            }
            else
            {
                // Can't compress if mimeType is null or empty
                return false;
            }

            // Check if response MIME type should not be compressed
            bool? shouldCompress = ShouldCompressExact(_mimeTypes,_excludedMimeTypes, mimeType);
            if (!shouldCompress.HasValue)
            {
                // Could not determine from exact MIME type, try partial MIME type
                // This would most often apply to mime types in the "text/*" format
                shouldCompress = ShouldCompressPartial(_mimeTypes, _excludedMimeTypes, mimeType);

                if (!shouldCompress.HasValue)
                {
                    // Check if we should compress generic MIME types (*/*)
                    return _mimeTypes != null && _mimeTypes.Contains("*/*");
                }
                else
                {
                    return shouldCompress.GetValueOrDefault();
                }
            }
            else
            {
                return shouldCompress.GetValueOrDefault();
            }
        }

        /// <summary>
        /// An exclusion beats an inclusion of the same type. Null means this type gives no answer,
        /// so the caller can try the wildcard form.
        /// </summary>
        private static bool? ShouldCompressExact(HashSet<string>? _mimeTypes, HashSet<string>? _excludedMimeTypes, string mimeType)
        {
            // Check excluded MIME types first
            if (_excludedMimeTypes != null && _excludedMimeTypes.Contains(mimeType))
            {
                return false;
            }

            // Then check included MIME types, undetermined otherwise
            if (_mimeTypes != null && _mimeTypes.Contains(mimeType))
            {
                return true;
            }
            else
            {
                return null;
            }
        }

        private static bool? ShouldCompressPartial(HashSet<string>? _mimeTypes, HashSet<string>? _excludedMimeTypes, string mimeType)
        {
            var separatorIndex = mimeType?.IndexOf('/');
            if (separatorIndex < 0)
            {
                return null;
            }

            var generalType = mimeType?.Substring(0, separatorIndex!.Value) + "/*";

            return ShouldCompressExact(_mimeTypes, _excludedMimeTypes, generalType);
        }
    }

    #endregion

}

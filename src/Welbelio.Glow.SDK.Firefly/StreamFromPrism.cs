/*
 * Describes a response stream by its source URI, together with the content type, an optional
 * length, the response headers, and the headers to send when requesting the source. Constructors
 * and fluent methods fill these values, and each With method and AsAttachment return the same
 * instance so calls can be chained. Header keys use the dictionary's default comparer, which is
 * case-sensitive, so "Cache-Control" and "cache-control" are kept as separate entries.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly;
public sealed class StreamFromPrism : IHasContentType,
    IHasHeaders {
    public string ContentType { get; set; } = "application/octet-stream";
    public long? ContentLength { get; set; }
    public Dictionary<string, StringValues> Headers { get; init; } = [];
    public Uri? SourceUri { get; set; }
    public Dictionary<string, StringValues> SourceUriHeaders { get; init; } = [];
    
    IDictionary<string, StringValues> IHasHeaders.Headers => this.Headers;

    public StreamFromPrism() { }
    /// <summary>
    /// The string overloads build the URI with new Uri(string), which throws for null, relative or
    /// malformed input.
    /// </summary>
    public StreamFromPrism(string sourceUri) : this(sourceUri, contentType: null, fileName: null) { }
    public StreamFromPrism(Uri sourceUri) : this(sourceUri, contentType: null, fileName: null) { }
    public StreamFromPrism(string sourceUri, string contentType) : this(sourceUri, contentType, fileName: null) { }
    public StreamFromPrism(Uri sourceUri, string contentType) : this(sourceUri, contentType, fileName: null) { }
    public StreamFromPrism(string sourceUri, string contentType, string? fileName) : this(new Uri(sourceUri), contentType, fileName) { }
    public StreamFromPrism(Uri sourceUri, string contentType, string? fileName) {
        this.SourceUri = sourceUri ?? throw new ArgumentNullException(nameof(sourceUri));
        this.ContentType = contentType;

        if (!string.IsNullOrWhiteSpace(fileName)) {
            AsAttachment(fileName);
        }
    }

    /// <summary>
    /// Replaces any earlier Content-Disposition header. A file name with surrounding spaces is
    /// trimmed, so " report.pdf " becomes attachment; filename="report.pdf". A blank or null name
    /// gives just attachment.
    /// </summary>
    public StreamFromPrism AsAttachment(string? fileName = null) {
        var contentDisposition = "attachment";
        if (!string.IsNullOrWhiteSpace(fileName))
            contentDisposition += $"; filename=\"{fileName.Trim()}\"";

        Headers["Content-Disposition"] = contentDisposition;
        return this;
    }

    public StreamFromPrism WithContentType(string contentType) {
        this.ContentType = contentType;
        return this;
    }
    public StreamFromPrism WithContentLength(long?  length) {
        this.ContentLength = length;
        return this;
    }

    public StreamFromPrism WithHeader(string key, StringValues values) {
        Headers[key] = values;
        return this;
    }
    /// <summary>
    /// A null dictionary is ignored. For keys that are already present, the incoming value
    /// overwrites the old one.
    /// </summary>
    public StreamFromPrism WithHeaders(IDictionary<string, StringValues> headers) {
        if (headers is not null) {
            foreach (var kvp in headers) {
                Headers[kvp.Key] = kvp.Value;
            }
        }
        return this;
    }
    public StreamFromPrism WithCacheControl(TimeSpan? maxAge) {
        // With no maxAge the fallback of 31536000 seconds is written. Otherwise the value is cut
        // to whole seconds, so 90.7 seconds becomes max-age=90.
        Headers["Cache-Control"] = $"public, max-age={(maxAge.HasValue ? ((long)maxAge.Value.TotalSeconds).ToString() : "31536000")}";
        return this;
    }
    
    public StreamFromPrism WithSourceUriHeader(string key, StringValues values) {
        SourceUriHeaders[key] = values;
        return this;
    }
    /// <summary>
    /// Follows the same rules as WithHeaders but writes to SourceUriHeaders: null is ignored and
    /// existing keys are overwritten.
    /// </summary>
    public StreamFromPrism WithSourceUriHeader(IDictionary<string, StringValues> headers) {
        if (headers is not null) {
            foreach (var kvp in headers) {
                SourceUriHeaders[kvp.Key] = kvp.Value;
            }
        }
        return this;
    }
}

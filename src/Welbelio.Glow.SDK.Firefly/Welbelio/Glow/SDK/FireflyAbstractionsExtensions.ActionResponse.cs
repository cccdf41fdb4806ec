/*
 * Fluent extensions on IPhotonActionResponse set status, headers, cookies, redirects and bodies,
 * and most return the same response for chaining. AsSerialized picks a body format from the
 * request content type, the lowercased Accept list built by BuildAcceptSetFromRequest and the
 * model's runtime type, then hands off to one of the As* writers. Each serializing writer clears
 * the body, sets its content type and drops Content-Length before resolving a serializer from the
 * response's services. On failure most set status 500 and rethrow, while AsProtobuf writes an
 * error text instead. A static per-type cache marks models whose JSON grew past 80 KiB, so later
 * models of that type stream through a pipe.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK.Firefly;
using System.Collections.Concurrent;
using System.IO.Pipelines;
using System.Linq.Expressions;

namespace Welbelio.Glow.SDK;

public static partial class FireflyAbstractionsExtensions
{
    /// <summary>
    /// Types whose serialized JSON exceeded 80 KiB; only the keys are read, so the dictionary acts
    /// as a concurrent set. This code only adds entries, so once a type is added it streams on
    /// every later call.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, byte> _shouldStream_Json = [];


    public static IPhotonActionResponse WithStatusCode(this IPhotonActionResponse rsp, HttpStatusCode code)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.StatusCode = code;
        return rsp;
    }

    public static IPhotonActionResponse WithContentType(this IPhotonActionResponse rsp, string contentType)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.ContentType = contentType;
        return rsp;
    }

    public static IPhotonActionResponse WithHeader(this IPhotonActionResponse rsp, string key, StringValues values)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        // Indexer assignment replaces any values already stored under the key; it does not append.
        rsp.Headers[key] = values;

        return rsp;
    }

    public static IPhotonActionResponse WithHeaders(this IPhotonActionResponse rsp,
        IDictionary<string, StringValues> headers)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        // A null dictionary is ignored, and each entry overwrites an existing header of the same
        // name.
        if (headers is not null)
            foreach (KeyValuePair<string, StringValues> header in headers)
                rsp.Headers[header.Key] = header.Value;

        return rsp;
    }

    public static IPhotonActionResponse WithCacheControl(this IPhotonActionResponse rsp,
        TimeSpan? maxAge,
        string[] VaryByQueryKeys = null)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));


        // A null maxAge writes the fixed value 31536000; otherwise fractional seconds are
        // truncated, e.g. 90.9 s gives max-age=90. Any earlier Cache-Control value is replaced.
        rsp.Headers["Cache-Control"] = "public, max-age=" + (maxAge is null ? "31536000" : ((long)maxAge.Value.TotalSeconds).ToString());

        if (VaryByQueryKeys is not null)
            rsp.WithVaryByQueryKeys(VaryByQueryKeys);

        return rsp;
    }

    public static IPhotonActionResponse WithVaryByHeader(this IPhotonActionResponse rsp, string header)
    {
        // No null check here; a null response throws from WithHeader. Because the value is
        // replaced, calling this twice keeps only the last header name.
        rsp.WithHeader("Vary", header);

        return rsp;
    }

    public static IPhotonActionResponse WithVaryByQueryKeys(this IPhotonActionResponse rsp, string[] queryKeys)
    {
        // Only the concrete PhotonActionResponse stores the keys; other implementations, and a
        // null rsp, are returned unchanged.
        if (rsp is PhotonActionResponse rspC)
            rspC.ResponseCaching_VaryByQueryKeys = queryKeys;

        return rsp;
    }


    public static IPhotonActionResponse WithCookieValue(this IPhotonActionResponse rsp, string key, string value)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        // An existing cookie is changed in place and keeps its domain, path and flags; a missing
        // one is created with WithCookie defaults, HttpOnly and Secure both true.
        if (rsp.Cookies.TryGetValue(key, out ICookie cookie))
            cookie.Value = value;
        else
            rsp = rsp.WithCookie(key, value);

        return rsp;
    }

    public static IPhotonActionResponse WithCookie(this IPhotonActionResponse rsp, string key, string value,
        string domain = null,
        string path = null,
        DateTimeOffset? expires = null,
        bool httpOnly = true,
        TimeSpan? maxAge = null,
        bool isEssential = false,
        bool secure = true,
        string sameSite = null)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        // Replaces any cookie already stored under this key, including all its settings.
        rsp.Cookies[key] = new Cookie
        {
            Value = value,
            Domain = domain,
            Path = path,
            Expires = expires,
            HttpOnly = httpOnly,
            IsEssential = isEssential,
            MaxAge = maxAge,
            Secure = secure,
            SameSite = sameSite
        };

        return rsp;
    }


    public static IPhotonActionResponse AsAttachment(this IPhotonActionResponse rsp, string fileName = null)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        string value = "attachment";
        // Without a file name the header is just attachment; with report.pdf it becomes
        // attachment; filename="report.pdf".
        if (fileName is not null)
            value += "; filename=\"" + fileName + "\"";

        rsp.Headers["Content-Disposition"] = value;

        return rsp;
    }

    public static IPhotonActionResponse WithBody(this IPhotonActionResponse rsp, byte[] payload)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(payload);

        return rsp;
    }

    public static IPhotonActionResponse WithBody(this IPhotonActionResponse rsp, string bodyText)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(bodyText);

        return rsp;
    }

    public static IPhotonActionResponse AsRedirect(this IPhotonActionResponse rsp, string redirectUri,
        HttpRedirectType redirectType = HttpRedirectType.SeeOther)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        // Collapses leading slashes to one while leaving relative paths relative: //a/b becomes
        // /a/b, a/b stays a/b, /// becomes /, and null becomes an empty string through string
        // concatenation.
        redirectUri = (redirectUri?.Length > 0 && redirectUri[0] == '/' ? "/" : null) + redirectUri?.TrimStart('/');

        rsp.RedirectUri = redirectUri;
        // Any other HttpRedirectType value still sets RedirectUri but leaves the status code
        // unchanged.
        if (redirectType == HttpRedirectType.Permanent)
            rsp.StatusCode = HttpStatusCode.MovedPermanently;
        else if (redirectType == HttpRedirectType.Temporary)
            rsp.StatusCode = HttpStatusCode.TemporaryRedirect;
        else if (redirectType == HttpRedirectType.SeeOther)
            rsp.StatusCode = HttpStatusCode.SeeOther;

        return rsp;
    }

    public static IPhotonActionResponse AsError(this IPhotonActionResponse rsp, string msg, HttpStatusCode code)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        // Body, content type and status all overwrite whatever the response already held.
        rsp.SetBody(msg);
        rsp.ContentType = "text/html; charset=utf-8";
        rsp.StatusCode = code;

        return rsp;
    }


    /// <summary>
    /// Returns null when the request, its headers or the accept entry is absent. Otherwise it
    /// returns each header value trimmed and lowercased, with blank values dropped, e.g. "
    /// Text/HTML " becomes text/html. Values are not split on commas, so one header text/html,
    /// application/json stays a single entry, and later prefix checks see only its start.
    /// </summary>
    internal static List<string> BuildAcceptSetFromRequest(IPhotonActionRequest Request)
    {
        const string k = "accept";
        List<string> acceptSet = null;
        IHeaderDictionary headers = Request?.Headers;
        if ((headers is not null) && (headers.Count > 0))
        {
            if (headers.TryGetValue(k, out StringValues acceptValues))
            {
                if (acceptValues.Count > 0)
                {
                    acceptSet = [];
                    foreach (string accept in Enumerable.Select(acceptValues, e => e?.Trim()?.ToLowerInvariant()))
                    {
                        if (!string.IsNullOrWhiteSpace(accept))
                            acceptSet.Add(accept);
                    }
                }
            }
        }

        return acceptSet;
    }

    /// <summary>
    /// A null response is replaced by PhotonActionResponse.OK, and a null model returns that
    /// response with its body untouched. Checks then run in a fixed order: gRPC content types and
    /// IQueryable, Accept-driven formats, type-based fallbacks, and JSON last.
    /// </summary>
    internal static async ValueTask<IPhotonActionResponse> AsSerialized(this IPhotonActionResponse rsp,
        string requestContentType, List<string> acceptSet, object model, CancellationToken cancellationToken)
    {
        rsp ??= PhotonActionResponse.OK;

        if (model is null)
            return rsp;

        Type modelType = model.GetType();

#pragma warning disable ASP0019
        // Plain application/grpc is tested before IQueryable, so it always gets gRPC output. A
        // grpc-web request with an IQueryable model gets JSON instead.
        if (requestContentType == "application/grpc")
            return rsp.AsGRPC(model, false);
        if (model is IQueryable)
            return await rsp.AsJsonAsync(model, cancellationToken);
        if (requestContentType == "application/grpc-web")
            return rsp.AsGRPC(model, true);
        if (requestContentType == "application/grpc-web-text")
            return rsp.AsGRPC(model, true, true);

        // A null or empty Accept list skips straight to the type-based fallbacks.
        if (acceptSet is { Count: > 0 })
        {
            if (model is string str)
            {
                if (Enumerable.Any(acceptSet, entry => entry.StartsWith("text/")))
                    return rsp.AsText(str);
            }

            if (!Enumerable.Any(acceptSet, entry => entry.StartsWith("*/*")))
            {
                if (model is byte[] bytes)
                {
                    if (Enumerable.Any(acceptSet,
                            entry => entry.StartsWith("application/octet-stream") ||
                                     (entry.StartsWith("application/*") && entry.Contains("application/octet-stream"))))
                        return rsp.AsBinary(bytes);
                }

                // Order decides ties, regardless of q-values or position in the list:
                // [application/xml, application/json] yields JSON, and XML or MessagePack is
                // chosen only when no JSON form is listed.
                if (Enumerable.Any(acceptSet,
                        entry => entry.StartsWith("application/json") ||
                                 (entry.StartsWith("application/*") && entry.Contains("application/json"))))
                    return await rsp.AsJsonAsync(model, cancellationToken);
                if (Enumerable.Any(acceptSet,
                        entry => entry.StartsWith("text/json") ||
                                 (entry.StartsWith("text/*") && entry.Contains("text/json"))))
                    return await rsp.AsJsonAsync(model, cancellationToken);
                if (Enumerable.Any(acceptSet, entry => entry.StartsWith("*/*")))
                    return await rsp.AsJsonAsync(model, cancellationToken);
                if (Enumerable.Any(acceptSet,
                        entry => entry.StartsWith("application/xml") ||
                                 (entry.StartsWith("application/*") && entry.Contains("application/xml"))))
                    return rsp.AsXml(model);
                if (Enumerable.Any(acceptSet,
                        entry => entry.StartsWith("text/xml") ||
                                 (entry.StartsWith("text/*") && entry.Contains("text/xml"))))
                    return rsp.AsXml(model);
                // If no entry names a known format, control falls through to the type-based
                // fallbacks.
                if (Enumerable.Any(acceptSet,
                        entry => entry.StartsWith("application/msgpack") ||
                                 (entry.StartsWith("application/*") && entry.Contains("application/msgpack"))))
                    return rsp.AsMsgPack(model);
            }
        }

        // Fallbacks by runtime type: strings, and primitives through ToString, become plain text;
        // byte arrays become binary; streams are sent as they are. Everything else, including
        // decimal and DateTime since they are not primitive, becomes JSON.
        if (model is string text)
        {
            return rsp.AsText(text);
        }
        if (modelType.IsPrimitive)
            return rsp.AsText(model.ToString());

        if (model is byte[] data)
            return rsp.AsBinary(data);
        if (model is Stream stream)
            return rsp.AsStream(stream);
#pragma warning restore ASP0019
        return await rsp.AsJsonAsync(model, cancellationToken);
    }


    public static IPhotonActionResponse AsMsgPack(this IPhotonActionResponse rsp, object model)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        // Clearing the body first means a failed lookup or serialization leaves no earlier body
        // behind.
        rsp.SetBody((byte[])null);

        rsp.ContentType = "application/msgpack";
        rsp.RemoveHeader("Content-Length");

        try
        {
            // A null service provider and a missing registration both end in this exception, which
            // the catch below turns into status 500 before rethrowing.
            IMsgPackSerializer serializer =
                rsp.GetServices()?.GetService<IMsgPackSerializer>() ??
#pragma warning disable ASP0019
                throw new Exception("Could not find msgpack serializer");
#pragma warning restore ASP0019

            rsp.SetBody(serializer.Serialize(model));
        }
        catch
        {
            rsp.StatusCode = HttpStatusCode.InternalServerError;
            throw;
        }

        return rsp;
    }


    /// <summary>
    /// Takes one of three paths. Types cached in _shouldStream_Json stream through a pipe filled by
    /// a background task. IQueryable models serialize asynchronously into a LimitedMemoryStream
    /// built with 16 MiB. All others serialize to a byte array. A null model leaves an empty
    /// JSON-typed response.
    /// </summary>
    public static async ValueTask<IPhotonActionResponse> AsJsonAsync(this IPhotonActionResponse rsp, object model,
        CancellationToken cancellationToken)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody((byte[])null);

        rsp.ContentType = "application/json; charset=utf-8";
        rsp.RemoveHeader("Content-Length");

        if (model is null) return rsp;

        try
        {
            Firefly.IOutputFormatterJsonSerializer serializer =
                rsp.GetServices()?.GetService<Firefly.IOutputFormatterJsonSerializer>() ??
                throw new Exception("Could not find json serializer");

            if (_shouldStream_Json.ContainsKey(model.GetType()))
            {
                // The writer pauses once 64 KiB is unread and resumes below that, so serialization
                // moves only as fast as the body is consumed; continuations do not capture a
                // synchronization context.
                var pipe = new Pipe(new PipeOptions(pauseWriterThreshold: 64 * 1024, resumeWriterThreshold: 64 * 1024,
                    useSynchronizationContext: false));

                // The reader is set as the body and the method returns at once, so the response
                // can be sent while the task is still writing.
                rsp.SetBody(pipe.Reader.AsStream());
                // The task is not awaited, so serializer errors are swallowed here, after the
                // status has been decided. Completing the writer in finally lets the reader see
                // end of stream rather than wait; on error the body simply ends early.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        Stream writeStream = pipe.Writer.AsStream();
                        await using (writeStream)
                        {
                            await serializer.SerializeAsync(writeStream, model, false, cancellationToken);
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        try
                        {
                            pipe.Writer.Complete();
                        }
                        catch
                        {
                        }
                    }
                });

                return rsp;
            }

            if (model is IQueryable)
            {
                // The stream is attached before serialization and rewound to 0 afterwards so the
                // body is read from its start.
                var stream = new LimitedMemoryStream(16 * 1024 * 1024);
                rsp.SetBody(stream);
                await serializer.SerializeAsync(stream, model, true, cancellationToken);
                stream.Position = 0;
            }
            else
                rsp.SetBody(serializer.Serialize(model));

            // A non-streamed body over 81920 bytes marks the type for streaming next time: a
            // 100,000-byte result marks it, a 50,000-byte one does not.
            if ((rsp.Body != null) && (rsp.Body.Length > 80 * 1024))
                _shouldStream_Json[model.GetType()] = 1;
        }
        catch
        {
            rsp.StatusCode = HttpStatusCode.InternalServerError;
            throw;
        }

        return rsp;
    }

    /// <summary>
    /// Sets the gRPC content type by transport and base64-encodes only for grpc-web-text. A missing
    /// provider or IgRPCSerializer yields a null body with grpc-status 0. An exception sets HTTP
    /// 500, grpc-status 13 and the exception message, then rethrows.
    /// </summary>
    public static IPhotonActionResponse AsGRPC(this IPhotonActionResponse rsp, object model, bool isWeb,
        bool isText = false)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody((byte[])null);

        rsp.Headers[":grpc-encoding"] = "identity";
        rsp.RemoveHeader("Content-Length");
        if (isWeb)
            rsp.ContentType = isText ? "application/grpc-web-text" : "application/grpc-web";
        else
            rsp.ContentType = "application/grpc";

        try
        {
            byte[] serialized = rsp.GetServices()?.GetService<IgRPCSerializer>()?.Serialize(model);
            if (isWeb && isText)
                rsp.SetBody(serialized is null ? null : Convert.ToBase64String(serialized));
            else
                rsp.SetBody(serialized);
            rsp.Headers[":grpc-status"] = "0";
        }
        catch (Exception e)
        {
            rsp.StatusCode = HttpStatusCode.InternalServerError;
            rsp.Headers[":grpc-status"] = "13";
            rsp.Headers[":grpc-message"] = e.Message;
            throw;
        }

        return rsp;
    }


    /// <summary>
    /// Unlike the other serializers, this one does not rethrow: a failure replaces the body with a
    /// plain-text message and status 500. The proto parameter is the model's full type name and is
    /// left empty for a null model; a missing serializer leaves a null body.
    /// </summary>
    public static IPhotonActionResponse AsProtobuf(this IPhotonActionResponse rsp, object model)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody((byte[])null);

        rsp.ContentType = "application/protobuf; proto=" + model?.GetType().FullName;
        rsp.RemoveHeader("Content-Length");

        try
        {
            rsp.SetBody(rsp.GetServices()?.GetService<IProtobufSerializer>()?.Serialize(model));
        }
        catch (Exception e)
        {
            rsp.SetBody("Could not serialize object (" + e.Message + ")");
            rsp.ContentType = "text/plain";
            rsp.StatusCode = HttpStatusCode.InternalServerError;
        }

        return rsp;
    }

    /// <summary>
    /// A null model or a missing serializer gives an empty body under the XML content type;
    /// serializer errors set 500 and rethrow.
    /// </summary>
    public static IPhotonActionResponse AsXml(this IPhotonActionResponse rsp, object model)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody((byte[])null);

        rsp.ContentType = "application/xml";
        rsp.RemoveHeader("Content-Length");
        if (model is not null)
        {
            try
            {
                rsp.SetBody(rsp.GetServices()?.GetService<IXmlSerializer>()?.Serialize(model));
            }
            catch (Exception)
            {
                rsp.StatusCode = HttpStatusCode.InternalServerError;
                throw;
            }
        }

        return rsp;
    }

    /// <summary>
    /// Unlike AsText, this leaves any Content-Length header in place.
    /// </summary>
    public static IPhotonActionResponse AsHtml(this IPhotonActionResponse rsp, string html)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(html);

        rsp.ContentType = "text/html; charset=utf-8";

        return rsp;
    }


    /// <summary>
    /// A non-null contentType replaces the UTF-8 plain-text default.
    /// </summary>
    public static IPhotonActionResponse AsText(this IPhotonActionResponse rsp, string text,
        string contentType = null)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(text);

        rsp.ContentType = contentType ?? "text/plain; charset=utf-8";
        rsp.RemoveHeader("Content-Length");

        return rsp;
    }

    /// <summary>
    /// A null content, or a null ContentType on it, falls back to UTF-8 plain text, with a null
    /// body in the first case.
    /// </summary>
    public static IPhotonActionResponse AsContent(this IPhotonActionResponse rsp, StringWithContentType content)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(content?.Content);

        rsp.ContentType = content?.ContentType ?? "text/plain; charset=utf-8";
        rsp.RemoveHeader("Content-Length");

        return rsp;
    }

    /// <summary>
    /// A null content, or a null ContentType on it, falls back to application/octet-stream.
    /// </summary>
    public static IPhotonActionResponse AsContent(this IPhotonActionResponse rsp, BufferWithMetadata content)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(content?.Content);

        rsp.ContentType = content?.ContentType ?? "application/octet-stream";
        rsp.RemoveHeader("Content-Length");

        return rsp;
    }

    /// <summary>
    /// With changeContentType false, the existing content type is kept even if it is null.
    /// </summary>
    public static IPhotonActionResponse AsBinary(this IPhotonActionResponse rsp, byte[] data,
        bool changeContentType = true)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(data);
        rsp.RemoveHeader("Content-Length");

        if (changeContentType)
            rsp.ContentType = "application/octet-stream";

        return rsp;
    }


    /// <summary>
    /// Unlike AsBinary, a null content type is filled in even when changeContentType is false, and
    /// Content-Length is not removed.
    /// </summary>
    public static IPhotonActionResponse AsStream(this IPhotonActionResponse rsp, Stream stream,
        bool changeContentType = true)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(stream);

        if (changeContentType || (rsp.ContentType is null))
            rsp.ContentType = "application/octet-stream";

        return rsp;
    }

    /// <summary>
    /// Requires a non-null argument; a null ContentType on it falls back to
    /// application/octet-stream.
    /// </summary>
    public static IPhotonActionResponse AsStream(this IPhotonActionResponse rsp, StreamWithMetadata stream)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody(stream.Stream);

        rsp.ContentType = stream.ContentType ?? "application/octet-stream";

        return rsp;
    }

    /// <summary>
    /// Only the concrete PhotonActionResponse records the iterator, as BodyStreamId; other
    /// implementations keep just the cleared body. An existing content type is kept, otherwise
    /// multipart/mixed is set.
    /// </summary>
    internal static IPhotonActionResponse AsAsyncIterator(this IPhotonActionResponse rsp, object iterator)
    {
        if (rsp is null)
            throw new ArgumentNullException(nameof(rsp));

        rsp.SetBody((byte[])null);

        if (rsp is PhotonActionResponse rspC)
            rspC.BodyStreamId = iterator;

        if (rsp.ContentType is null)
            rsp.ContentType = "multipart/mixed";

        return rsp;
    }
}

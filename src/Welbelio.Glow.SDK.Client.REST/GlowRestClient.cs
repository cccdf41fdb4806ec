/*
 * Turns a call to an API interface method, captured by builder objects as a MethodInfo plus
 * argument values, into an HTTP request, and turns the HTTP response back into that method's
 * return type. The public Call and CallOperation overloads only create builders that hold a
 * reference to _doCallAsync. When a builder runs, _doCallAsync either calls __doCallAsync once or
 * runs it inside a resilience policy. __doCallAsync composes the URI, headers and body, runs
 * interceptors, sends through the HttpClient and hands the response to _getResponse for decoding.
 * Reflection results about each method's return type and route alias are cached in static
 * dictionaries shared by every instance, while JSON options are fixed at construction unless a
 * call supplies its own configure callback.
 */
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK.Client.Logging;
using Welbelio.Glow.SDK.Client.REST.InterceptContext;
using Polly;
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Client.REST;
/// <summary>
/// Holds one HttpClient and the JSON options derived from the optional client options. Per-call
/// data travels only through method parameters and locals, never through fields, and the only field
/// that changes after construction is the disposed flag.
/// </summary>
public class GlowRestClient : IGlowRestClient
{
    #region --== fields ==--

    /// <summary>
    /// Either passed in by the caller or obtained from HttpClientManager for a base URI. The
    /// constructor adds default Accept headers to it, every request goes through it, and Dispose
    /// leaves it open.
    /// </summary>
    private readonly HttpClient httpClient;

    /// <summary>
    /// Null when a factory without options was used. __doCallAsync reads it again when a call
    /// passes JsonConfigure, so the naming, dictionary-key and ignore policies survive a per-call
    /// rebuild of the JSON options.
    /// </summary>
    private readonly GlowRestClientOptions? _options;

    /// <summary>
    /// Either GlobalJsonSettings or an object built from _options in the constructor. Every call
    /// without a JsonConfigure callback uses it.
    /// </summary>
    private readonly JsonSerializerOptions defaultJsonSettings;

    #endregion

    #region --== properties ==--

    /// <summary>
    /// Becomes true once Dispose has changed _IsDisposed from 0 to 1, and never goes back to false.
    /// </summary>
    public bool IsDisposed => _IsDisposed != 0;

    #endregion

    #region --== constructors ==--
    #region private methods

    /// <summary>
    /// Cache of reflection results keyed by the interface method. getApiMethodMetadata fills it
    /// lazily and locks it while doing so, so each method is inspected once per process no matter
    /// how many clients exist.
    /// </summary>
    private readonly static ConcurrentDictionary<MethodInfo, apiMethodMetadata> _methodMetadata = new();

    /// <summary>
    /// Reflection facts about one API method: whether its return type implements IResultOf or
    /// IOneOf, the generic arguments listing the alternative types, the constructor taking a single
    /// object that wraps a decoded value, and the route alias.
    /// </summary>
    private sealed class apiMethodMetadata
    {
        public bool IsOneOf;
        /// <summary>
        /// Generic arguments of the OneOf return type, in declaration order. The integer in the
        /// X-OneOf-Id response header indexes into this array.
        /// </summary>
        public Type[] OneOf_Types;
        public ConstructorInfo? IsOneOf_Constructor;
        public bool IsResultOf;
        /// <summary>
        /// Generic arguments of the ResultOf return type. An X-ResultOf-Id value from 0 to Length-1
        /// picks one of them, and a value equal to Length marks an error payload instead.
        /// </summary>
        public Type[] ResultOf_Types;
        public ConstructorInfo? ResultOf_Constructor;
        /// <summary>
        /// First non-blank alias found on the method, else on its declaring type. When set, it
        /// replaces the declaring type's full name as the route segment of the URI.
        /// </summary>
        public string? ApiAlias;
    }

    /// <summary>
    /// Defaults used when no options are given: camel-case property names, case-insensitive
    /// reading, nulls omitted on write, numbers accepted as strings, and comments and trailing
    /// commas tolerated. Because it is an instance field, each client gets its own options object.
    /// </summary>
    private readonly JsonSerializerOptions GlobalJsonSettings = new()
    {
        PropertyNameCaseInsensitive = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DictionaryKeyPolicy = default,
        AllowTrailingCommas = true,
        ReadCommentHandling = JsonCommentHandling.Skip,
        WriteIndented = false,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        IncludeFields = false,
        NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
        ReferenceHandler = default,
        MaxDepth = 200,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    /// <summary>
    /// Validates the HttpClient, stores the options and prepares the JSON options once. Per-call
    /// work therefore rebuilds JSON options only when a call passes JsonConfigure.
    /// </summary>
    private GlowRestClient(HttpClient httpClient, GlowRestClientOptions? options)
    {
        if (httpClient is null)
            throw new ArgumentNullException(nameof(httpClient));
        this.httpClient = httpClient;
        _options = options;

        // The same HttpClient can be handed to several GlowRestClient instances. This
        // check-then-add on its default headers is locked on the client itself, so constructors of
        // other instances cannot interleave and add the Accept values twice.
        lock (httpClient)
        {
            // Accept values already present, whether set by the caller or by an earlier instance,
            // are left untouched. Otherwise plain text, binary and JSON are all accepted, matching
            // the body forms _getResponse can read.
            if (!httpClient.DefaultRequestHeaders.Contains("Accept"))
            {
                httpClient.DefaultRequestHeaders.Accept.TryParseAdd("text/plain");
                httpClient.DefaultRequestHeaders.Accept.TryParseAdd("application/octet-stream");
                httpClient.DefaultRequestHeaders.Accept.TryParseAdd("application/json");
            }
        }

        // Without options the GlobalJsonSettings object is used as it stands. With options, a
        // separate object takes the naming, dictionary-key and ignore policies from them, and
        // every other setting keeps the default values.
        defaultJsonSettings = GlobalJsonSettings;
        if (options is not null)
        {
            defaultJsonSettings = new()
            {
                PropertyNameCaseInsensitive = true,
                PropertyNamingPolicy = options is null ? JsonNamingPolicy.CamelCase : options.PropertyNamingPolicy,
                DictionaryKeyPolicy = options?.DictionaryKeyPolicy,
                AllowTrailingCommas = true,
                ReadCommentHandling = JsonCommentHandling.Skip,
                WriteIndented = false,
                DefaultIgnoreCondition = options?.DefaultIgnoreCondition ?? JsonIgnoreCondition.WhenWritingNull,
                IncludeFields = false,
                NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
                ReferenceHandler = default,
                MaxDepth = 200,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            };
        }
    }

    #endregion

    #region public factory methods

    /// <summary>
    /// Create an https call method from a HttpClient
    /// </summary>
    /// <param name="httpClient">The client to use for the connection</param>
    /// <returns></returns>
    public static GlowRestClient FromHttpClient(HttpClient httpClient)
    => new(httpClient, default);
    /// <summary>
    /// Create an https call method from a HttpClient
    /// </summary>
    /// <param name="httpClient">The client to use for the connection</param>
    /// <returns></returns>
    public static GlowRestClient FromHttpClient(HttpClient httpClient, GlowRestClientOptions options)
    => new(httpClient, options);

    /// <summary>
    /// Create an https call method from a base URI
    /// </summary>
    /// <param name="BaseUri">The base URI</param>
    /// <returns></returns>
    public static GlowRestClient FromBaseUri(string BaseUri)
    => new(HttpClientManager.GetClient(BaseUri ?? throw new ArgumentNullException(nameof(BaseUri))), default);
    /// <summary>
    /// Create an https call method from a base URI
    /// </summary>
    /// <param name="BaseUri">The base URI</param>
    /// <returns></returns>
    public static GlowRestClient FromBaseUri(string BaseUri, GlowRestClientOptions options)
    => new(HttpClientManager.GetClient(BaseUri ?? throw new ArgumentNullException(nameof(BaseUri))), options);

    #endregion
    #endregion

    #region --== IApiCallMethod ==--
    #region public api methods

    /// <summary>
    /// Make a REST API call
    /// </summary>
    /// <param name="ApiAction">The Api Action to execute</param>
    /// <returns>The Response</returns>
    [HideApiDocumentation]
    [SuppressMessage("Major Code Smell", "S1172:Unused method parameters should be removed", Justification = "<Pending>", Scope = "member", Target = "~M:Welbelio.Glow.SDK.Client.REST.GlowRestClient.Call(System.Action)~Welbelio.Glow.SDK.Client.REST.IRestActionCallVoidBuilder")]
    public IRestActionCallVoidBuilder Call(Action ApiAction)
    => new ActionCallVoidBuilder(_doCallAsync, OperationId.Invalid, ApiAction);
    /// <summary>
    /// Make a REST API call
    /// </summary>
    /// <typeparam name="TResp">The type of the response of the api call</typeparam>
    /// <param name="ApiAction">The Api Action to execute</param>
    /// <returns>The Response</returns>
    [HideApiDocumentation]
    [SuppressMessage("Major Code Smell", "S1172:Unused method parameters should be removed", Justification = "<Pending>", Scope = "member", Target = "~M:Welbelio.Glow.SDK.Client.REST.GlowRestClient.Call``1(System.Func{``0})~Welbelio.Glow.SDK.Client.REST.IRestActionCallBuilder{``0}")]
    public IRestActionCallBuilder<TResp> Call<TResp>(Func<TResp> ApiAction)
    => new ActionCallBuilder<TResp>(_doCallAsync, OperationId.Invalid, ApiAction);
    /// <summary>
    /// Make a REST API call
    /// </summary>
    /// <param name="ApiAction">The Api Action to execute</param>
    /// <returns>The Response</returns>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation(OperationId OperationID, Action ApiAction)
    => new ActionCallVoidBuilder(_doCallAsync, OperationID, ApiAction);
    /// <summary>
    /// Make a REST API call
    /// </summary>
    /// <typeparam name="TResp">The type of the response of the api call</typeparam>
    /// <param name="ApiAction">The Api Action to execute</param>
    /// <returns>The Response</returns>
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TResp>(OperationId OperationID, Func<TResp> ApiAction)
    => new ActionCallBuilder<TResp>(_doCallAsync, OperationID, ApiAction);

    /// <summary>
    /// Every builder receives this method as a delegate and passes in the interface method, the
    /// argument values and the per-call settings collected from its fluent calls. Without a policy,
    /// it returns the task from a single __doCallAsync. With a policy, each attempt the policy
    /// makes is a complete __doCallAsync.
    /// </summary>
    private Task<TResp> _doCallAsync<TResp>(Type ResponseType,
                                            MethodInfo Action,
                                            OperationId OperationID,
                                            TimeSpan? Timeout,
                                            CancellationToken cancellationToken,
                                            Methods method,
                                            string? baseAddress,
                                            string? ContentType,
                                            Dictionary<string, StringValues>? Headers,
                                            Dictionary<string, string>? Cookies,
                                            Dictionary<string, string>? QueryStringExtras,
                                            Dictionary<string, string>? ServiceTags,
                                            string? paramPath,
                                            bool ThrowRemoteException,
                                            object?[]? Parameters,
                                            Stream? BodyStream,
                                            Action<JsonSerializerOptions>? JsonConfigure,
                                            Dictionary<int, List<Func<BaseInterceptContext, ValueTask>>> interceptors,
                                            IAsyncPolicy<TResp>? ResiliencePolicy,
                                            string? IdempotencyKey,
                                            AsyncOut<List<System.Net.Cookie>>? rsp_cookies, AsyncOut<HttpResponseHeaders>? rsp_headers,
                                            TResp? __dummy = default)
    {
        // Checked before the policy is entered, so a missing method fails at once instead of being
        // retried by the policy.
        if (Action is null)
            throw new ArgumentNullException(nameof(Action));
        // Fast path with no resilience policy: there is a single attempt, and a seekable body
        // stream is not repositioned.
        if (ResiliencePolicy is null)
            return __doCallAsync(ResponseType, Action, OperationID, Timeout, cancellationToken, method, baseAddress, ContentType, Headers, Cookies, QueryStringExtras, ServiceTags, paramPath, ThrowRemoteException, Parameters, BodyStream, JsonConfigure, interceptors, IdempotencyKey, rsp_cookies, rsp_headers, __dummy);
        // The policy wraps the whole build-and-send step. Each attempt therefore composes a new
        // URI and HttpRequestMessage, since a request message cannot be sent twice, and a seekable
        // body stream is wound back to where the first attempt started reading it.
        long? bodyStart = BodyStream is { CanSeek: true } ? BodyStream.Position : null;
        // Example: a body stream at position 100 when the call starts is set back to 100 before
        // every attempt, the first one included. A non-seekable stream is passed to each attempt
        // as it stands.
        return ResiliencePolicy.ExecuteAsync(() => { if (bodyStart.HasValue) BodyStream!.Position = bodyStart.Value; return __doCallAsync(ResponseType, Action, OperationID, Timeout, cancellationToken, method, baseAddress, ContentType, Headers, Cookies, QueryStringExtras, ServiceTags, paramPath, ThrowRemoteException, Parameters, BodyStream, JsonConfigure, interceptors, IdempotencyKey, rsp_cookies, rsp_headers, __dummy); });
    }

    /// <summary>
    /// Performs one request and response round trip for a single attempt. The steps run in a fixed
    /// order: metadata lookup, JSON options, argument split by RestParamBuilder, URI composition,
    /// HTTP method and headers, body, before-send interceptors, send with an optional timeout,
    /// response interceptors, cookie and header outputs, decoding, post-decode interceptors, and
    /// finally the optional throw on a non-2xx status.
    /// </summary>
    private async Task<TResp> __doCallAsync<TResp>(Type ResponseType,
                                                   MethodInfo Action,
                                                   OperationId OperationID,
                                                   TimeSpan? Timeout,
                                                   CancellationToken cancellationToken,
                                                   Methods method,
                                                   string? baseAddress,
                                                   string? ContentType,
                                                   Dictionary<string, StringValues>? Headers,
                                                   Dictionary<string, string>? Cookies,
                                                   Dictionary<string, string>? QueryStringExtras,
                                                   Dictionary<string, string>? ServiceTags,
                                                   string? paramPath,
                                                   bool ThrowRemoteException,
                                                   object?[]? Parameters,
                                                   Stream? BodyStream,
                                                   Action<JsonSerializerOptions>? JsonConfigure,
                                                   Dictionary<int, List<Func<BaseInterceptContext, ValueTask>>> interceptors,
                                                   string? IdempotencyKey,
                                                   AsyncOut<List<System.Net.Cookie>>? rsp_cookies, AsyncOut<HttpResponseHeaders>? rsp_headers,
                                                   TResp? __dummy = default)
    {
        // Cached per MethodInfo, so reflection over the return type and the alias attributes
        // happens only on the first call of each method.
        var metadata = getApiMethodMetadata(Action);
        // Read before the first await in this method. A null context means the logging header is
        // neither sent nor read back and no base URI is recorded.
        var _logging_context = Logger.GetCurrentContext();
        cancellationToken.ThrowIfCancellationRequested();
        // Route segment when no alias exists: the full name of the type declaring the method, for
        // example 'My.Api.IOrders'.
        var rest_method = metadata.ApiAlias ?? Action.DeclaringType!.FullName;
        var jsonSettings = defaultJsonSettings;
        // A per-call configure callback gets a fresh options object, so its changes never leak
        // into defaultJsonSettings or into other calls. The fresh object starts from the same
        // values the constructor would derive from _options.
        if (JsonConfigure is not null)
        {
            jsonSettings = new()
            {
                PropertyNameCaseInsensitive = true,
                PropertyNamingPolicy = _options is null ? JsonNamingPolicy.CamelCase : _options.PropertyNamingPolicy,
                DictionaryKeyPolicy = _options?.DictionaryKeyPolicy,
                AllowTrailingCommas = true,
                ReadCommentHandling = JsonCommentHandling.Skip,
                WriteIndented = false,
                DefaultIgnoreCondition = _options?.DefaultIgnoreCondition ?? JsonIgnoreCondition.WhenWritingNull,
                IncludeFields = false,
                NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
                ReferenceHandler = default,
                MaxDepth = 200,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            };
            // The callback runs after every property has been set, so it can override any of them.
            JsonConfigure?.Invoke(jsonSettings);
        }
        // Fills the out values from the method signature and argument values: a body object, path,
        // query and cookie strings, extra headers, and the uploadingStream flag that lets string
        // and byte bodies go out raw further down. The call-specific jsonSettings is handed over
        // as well.
        RestParamBuilder.buildParameters(
            jsonSettings,
            Action,
            method,
            Parameters,
            QueryStringExtras,
            Cookies,
            out var bodyObj,
            out var strParams,
            out var strQuery,
            out var strCookies,
            out var headersObj,
            out var uploadingStream);
        // Methods marked StickyOperation get an extra path segment holding the operation id. When
        // the id is not valid, OperationId.Noop's text is used instead, so the segment is present
        // on every call of such a method.
        string? tmp_data = null;
        if (Action.GetCustomAttribute<StickyOperationAttribute>() is not null)
            tmp_data = "/" + (OperationID.IsValid() ? OperationID : OperationId.Noop).ToString().Trim();
        // A blank paramPath adds nothing. Otherwise it is trimmed and escaped as one segment, so
        // 'a b/c' becomes '/a%20b%2Fc'.
        var PathParam = string.IsNullOrWhiteSpace(paramPath) ? null : "/" + Uri.EscapeDataString(paramPath?.Trim());
        // A per-call baseAddress takes precedence over the HttpClient's BaseAddress. With neither
        // one, the call fails here before any request is built.
        var _baseAddress = (baseAddress ?? httpClient.BaseAddress?.ToString() ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(_baseAddress))
            throw new InvalidDataException("HttpClient cannot have a null/empty Base Address");
        if (_baseAddress.Length > 0 && _baseAddress[^1] != '/') _baseAddress += "/";
        // Records in the logging context which service this call targeted.
        if (_logging_context is not null && _baseAddress != null)
            _logging_context._client_base_uri = new Uri(_baseAddress);
        // The idempotency key travels in the query string, appended with a leading '&' after
        // whatever query RestParamBuilder produced. With an empty strQuery and key 'k1', the URI
        // ends in '?&@IdempotencyKey=k1'.
        if (!string.IsNullOrWhiteSpace(IdempotencyKey))
            strQuery += "&@IdempotencyKey=" + Uri.EscapeDataString(IdempotencyKey.Trim());
        string baseUri = (metadata.ApiAlias is not null ? _baseAddress + metadata.ApiAlias : _baseAddress + rest_method) + "/" + Action?.Name + tmp_data + PathParam + (strParams) + "?" + strQuery;
        Uri? apiCallUri;
        // A malformed URI is rethrown with the fully composed string in the message, so the
        // offending segment is visible to the caller.
        try
        {
            apiCallUri = new Uri(baseUri);
        }
        catch (UriFormatException e)
        {
            throw new Exception($"Could not create URI from '{baseUri}'. {e.Message}", e);
        }
        HttpRequestMessage request = new()
        {
            RequestUri = apiCallUri,
        };
        // Methods is tested as flags in a fixed priority, so a value combining Get and Post is
        // sent as GET. Query has no HttpMethod constant, so its enum name upper-cased becomes a
        // custom verb. A value with none of these flags throws.
        if (method.HasFlag(Methods.Get))
            request.Method = HttpMethod.Get;
        else if (method.HasFlag(Methods.Post))
            request.Method = HttpMethod.Post;
        else if (method.HasFlag(Methods.Put))
            request.Method = HttpMethod.Put;
        else if (method.HasFlag(Methods.Delete))
            request.Method = HttpMethod.Delete;
        else if (method.HasFlag(Methods.Patch))
            request.Method = HttpMethod.Patch;
        else if (method.HasFlag(Methods.Head))
            request.Method = HttpMethod.Head;
        else if (method.HasFlag(Methods.Query))
            request.Method = new HttpMethod(Methods.Query.ToString().ToUpperInvariant());
        else if (method.HasFlag(Methods.Options))
            request.Method = HttpMethod.Options;
        else throw new NotImplementedException("Invalid REST Method");
        // Headers derived from the arguments are added without validation. A blank name is
        // skipped, and an earlier value under the same name is removed first.
        if (headersObj is not null && headersObj.Count > 0)
            foreach (var kv in headersObj)
            {
                if (string.IsNullOrWhiteSpace(kv.Key)) continue;
                if (request.Headers.Contains(kv.Key)) request.Headers.Remove(kv.Key);
                request.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
            }
        // Caller-supplied headers are added after the argument headers, so they replace an
        // argument header with the same name. An entry with no values removes the earlier header
        // and adds nothing.
        if (Headers is not null && Headers.Count > 0)
            foreach (var kv in Headers)
            {
                if (string.IsNullOrWhiteSpace(kv.Key)) continue;
                if (request.Headers.Contains(kv.Key)) request.Headers.Remove(kv.Key);
                var values = kv.Value;
                if (values.Count > 0)
                    request.Headers.TryAddWithoutValidation(kv.Key, kv.Value.AsEnumerable());
            }
        // The cookie string built from the arguments is sent as one raw Cookie header.
        if (!string.IsNullOrWhiteSpace(strCookies))
            request.Headers.TryAddWithoutValidation("Cookie", strCookies);
        // Each service tag becomes a header whose name is the tag key with 'srv-tag-' in front, so
        // tag 'region' is sent as 'srv-tag-region'. Blank keys are skipped.
        if (ServiceTags != null && ServiceTags.Count > 0)
            foreach (var kv in ServiceTags)
            {
                if (string.IsNullOrWhiteSpace(kv.Key)) continue;
                string key = "srv-tag-" + kv.Key;
                if (request.Headers.Contains(key)) request.Headers.Remove(key);
                request.Headers.TryAddWithoutValidation(key, kv.Value);
            }
        // The logging request header is added only when a logging context exists. The token the
        // server returns is read after the send.
        if (_logging_context is not null)
            request.Headers.TryAddWithoutValidation(Constants.Headers.X_Ray_Logging_Token.Key, Constants.Headers.X_Ray_Logging_Token.Values.Request);

        // An explicit BodyStream takes precedence over any body object from the arguments, and no
        // Content-Type is set for it here.
        if (BodyStream is not null)
        {
            request.Content = new StreamContent(BodyStream);
        }
        else
        {
            // Body forms: a raw upload string defaults to text/plain; byte arrays and array
            // segments go out as bytes and get a Content-Type only if one was given; anything else
            // is serialized with jsonSettings and defaults to application/json.
            if (bodyObj is not null)
            {
                if (bodyObj == null)
                    request.Content = new StringContent(null, Encoding.UTF8, ContentType ?? "application/json");
                else if (uploadingStream && bodyObj is string strBody)
                    request.Content = new StringContent(bodyObj as string, Encoding.UTF8, ContentType ?? "text/plain");
                else if (uploadingStream && bodyObj is byte[] bytes)
                {
                    var len = bytes.Length;
                    request.Content = new ByteArrayContent(bytes, 0, len);
                    if (!string.IsNullOrWhiteSpace(ContentType))
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue(ContentType);
                }
                else if (uploadingStream && bodyObj is ArraySegment<byte> segmentedBytes)
                {
                    // Only the segment's window of the underlying array is sent. For example,
                    // Offset 4 with Count 10 sends bytes 4 through 13.
                    var len = segmentedBytes.Count;
                    request.Content = new ByteArrayContent(segmentedBytes.Array!, segmentedBytes.Offset, len);
                    if (!string.IsNullOrWhiteSpace(ContentType))
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue(ContentType);
                }
                else
                {
                    // A string body without uploadingStream also lands here, so it is sent as a
                    // quoted JSON string.
                    var bodystr = JsonSerializer.Serialize(bodyObj, jsonSettings);
                    request.Content = new StringContent(bodystr, Encoding.UTF8, ContentType ?? "application/json");
                }
            }
        }
        // Checked again after the synchronous build, so a cancellation that arrived meanwhile
        // stops the call before the interceptors or the network run.
        cancellationToken.ThrowIfCancellationRequested();
        // Interceptors stored under key 999 run in list order and are awaited one at a time. Each
        // receives the finished HttpRequestMessage while it can still be altered before sending.
        if (interceptors is not null && interceptors.TryGetValue(999, out var interceptors_BeforeSend))
        {
            var ictx = new BeforeSendWebRequest
            {
                Request = request,
            };
            foreach (var interceptor in interceptors_BeforeSend)
            {
                await interceptor.Invoke(ictx);
            }
            ictx = default;
        }
        // Without a timeout the caller's token is used unchanged. With a timeout, a linked source
        // cancels on whichever of the two fires first.
        CancellationToken combinedToken = cancellationToken;
        CancellationTokenSource? timeoutSource = null;
        CancellationTokenSource? combinedSource = null;
        if (Timeout.HasValue)
        {
            // The timeout is converted to whole milliseconds, so 2.5 seconds becomes 2500. The
            // timer starts only here, so time spent in the interceptors above is not counted.
            timeoutSource = new CancellationTokenSource((int)Timeout.Value.TotalMilliseconds);
            combinedSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutSource.Token);
            combinedToken = combinedSource.Token;
        }

        HttpResponseMessage response;
        try
        {
            // ResponseHeadersRead completes as soon as the headers arrive and leaves the body
            // unread, so _getResponse can hand out a live stream for Stream and IAsyncEnumerable
            // results.
            response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, combinedToken);
        }
        finally
        {
            // Both sources are disposed whether the send succeeded or threw. As a result, the
            // timeout bounds only the wait for the response headers and not the later body read.
            combinedSource?.Dispose();
            timeoutSource?.Dispose();
        }
        // Any 2xx status counts as success, since 204 / 100 = 2. Statuses such as 304 or 404 give
        // 3 and 4 and count as failures.
        var isOk = ((int)response.StatusCode / 100) == 2;
        // The first value of the returned logging header, once trimmed, replaces the context's
        // token only if it is longer than 16 characters. Shorter or missing values leave the token
        // as it was.
        if (_logging_context is not null && response.Headers.TryGetValues(Constants.Headers.X_Ray_Logging_Token.Key, out var headerVals))
            if (headerVals is not null && headerVals.Any())
            {
                var strVal = headerVals.FirstOrDefault()?.Trim();
                if (strVal is not null && strVal.Length > 16)
                    _logging_context.Token = strVal;
            }
        // Interceptors under key 1001 receive the raw response and the success flag before any
        // body has been read.
        if (interceptors is not null && interceptors.TryGetValue(1001, out var interceptors_GotHttpResponse))
        {
            var ictx = new GotHttpResponse
            {
                Response = response,
                IsOk = isOk,
            };
            foreach (var interceptor in interceptors_GotHttpResponse)
            {
                await interceptor.Invoke(ictx);
            }
            ictx = default;
        }

        // When the caller asked for cookies, each Set-Cookie header is parsed against the request
        // URI through a fresh CookieContainer. The cookies that container then returns for that
        // URI are handed back as a list.
        if (rsp_cookies is not null)
        {
            var uri = request.RequestUri!;
            var cookies = new System.Net.CookieContainer();
            if (response.Headers.TryGetValues("Set-Cookie", out var setCookieHeaders))
                foreach (var cookieHeader in setCookieHeaders)
                {
                    cookies.SetCookies(uri, cookieHeader);
                }
            var cookiesList = new List<System.Net.Cookie>();
            foreach (var cookie in cookies.GetCookies(uri))
            {
                cookiesList.Add((System.Net.Cookie)cookie);
            }
            rsp_cookies.Value = cookiesList;
        }
        if (rsp_headers is not null)
        {
            rsp_headers.Value = response.Headers;
        }

        // Decodes the body according to the declared response type. strContent holds the raw text
        // when the body was read as text, and it is null for byte, stream and async-enumerable
        // results.
        var (respObj, strContent) = await _getResponse(ResponseType, response, metadata, jsonSettings, isOk);

        // Interceptors under key 1100 run after decoding and receive the decoded object together
        // with the response.
        if (interceptors is not null && interceptors.TryGetValue(1100, out var interceptors_DeserializedResponse))
        {
            var ictx = new DeserializedResponse
            {
                WebResponse = response,
                IsOk = isOk,
                Response = respObj,
            };
            foreach (var interceptor in interceptors_DeserializedResponse)
            {
                await interceptor.Invoke(ictx);
            }
            ictx = default;
        }

        // A non-2xx status throws only when the builder asked for it. The exception carries the
        // status code, the raw body text (or 'StatusCode : <code>' when the text is blank or was
        // never read), and whatever was decoded. Otherwise the decoded value is returned even for
        // a failure status.
        if (!isOk & ThrowRemoteException)
            throw new RestException<TResp>((HttpStatusCode)response.StatusCode, string.IsNullOrWhiteSpace(strContent) ? $"StatusCode : {response.StatusCode}" : strContent ?? string.Empty, (TResp)respObj!);
        return (TResp)respObj!;
    }
    /// <summary>
    /// Reads the response body in the form the declared response type needs and returns the decoded
    /// value together with the raw text. byte[] and Stream skip text reading entirely.
    /// IAsyncEnumerable of string or byte[] gets an iterator over the open stream. Every other type
    /// is read fully as a string and then handled as string, ResultOf, OneOf, primitive or JSON, in
    /// that order.
    /// </summary>
    private async static ValueTask<(object? Result, string? stdResp)> _getResponse(Type ResponseType, HttpResponseMessage response, apiMethodMetadata metadata, JsonSerializerOptions jsonSettings, bool isOk)
    {
        var content = response.Content;
        if (ResponseType == typeof(byte[]))
        {
            var bytes = await content.ReadAsByteArrayAsync();
            return (bytes, default);
        }
        else if (ResponseType == typeof(Stream))
        {
            var stream = await content.ReadAsStreamAsync();
            return (stream, default);
        }
        else if (IsAsyncEnumerable(ResponseType, out var t))
        {
            var stream = await content.ReadAsStreamAsync();
            // Only string and byte[] elements can be iterated; any other element type throws after
            // the body stream has already been opened.
            if (t == typeof(string))
            {
                return (new AsyncIteratorString(stream), default);
            }
            if (t == typeof(byte[]))
            {
                return (new AsyncIteratorByteArray(stream), default);
            }
            throw (new Exception("Cannot iterate on type " + t.FullName));
        }
        else
        {
            // From here on the whole body is buffered as one string before any decoding.
            var respStr = await content.ReadAsStringAsync();
            try
            {
                if (ResponseType == typeof(string))
                {
                    return (respStr, respStr);
                }
                else if (metadata.IsResultOf)
                {
                    // The X-ResultOf-Id header says which generic argument of the ResultOf type
                    // the body holds. When the header is absent the value stays -1, and the body
                    // is deserialized straight into the declared return type.
                    var typeRespHeader = -1;
                    if (response.Headers.TryGetValues("X-ResultOf-Id", out var tmp_headers))
                        if (tmp_headers is not null && tmp_headers.Any())
                            int.TryParse((tmp_headers.FirstOrDefault()) ?? string.Empty, out typeRespHeader);
                    if (typeRespHeader == -1)
                    {
                        var result = JsonSerializer.Deserialize(respStr, ResponseType, jsonSettings);
                        return (result, respStr);
                    }
                    else if (typeRespHeader >= 0 && metadata.ResultOf_Types is not null && typeRespHeader < metadata.ResultOf_Types.Length)
                    {
                        // An index inside the range selects that type. Strings are taken as they
                        // are, primitives are converted with the invariant culture (for example
                        // '3.5' to a double), and other types are deserialized from JSON. The
                        // result is passed to the return type's single-object constructor.
                        var mTypeResp = metadata.ResultOf_Types[typeRespHeader];
                        object? inner = null;
                        if (mTypeResp == typeof(string))
                            inner = respStr;
                        else if (mTypeResp.IsPrimitive)
                            inner = Convert.ChangeType(respStr, mTypeResp, System.Globalization.CultureInfo.InvariantCulture);
                        else
                            inner = JsonSerializer.Deserialize(respStr, mTypeResp, jsonSettings);
                        var result = metadata.ResultOf_Constructor!.Invoke([inner]);
                        return (result, respStr);
                    }
                    else if (typeRespHeader >= 0 && metadata.ResultOf_Types is not null && typeRespHeader == metadata.ResultOf_Types.Length)
                    {
                        // An index equal to the type count marks an error payload, so with
                        // ResultOf<A,B>, id 2 takes this branch. A text/plain body is kept as
                        // text, any other non-blank body is deserialized as a loose object, and
                        // both go into a PhotonException with the status code, which the ResultOf
                        // constructor then wraps. Any larger or negative index throws.
                        string? type = null;
                        if (response.Headers.TryGetValues("Content-Type", out var contentType) && contentType is not null)
                            type = contentType.FirstOrDefault();
                        else if (response.Content.Headers.TryGetValues("Content-Type", out var contentType2) && contentType2 is not null)
                            type = contentType2.FirstOrDefault();

                        string? simpleResp = null;
                        object? objResp = null;
                        if (!string.IsNullOrWhiteSpace(respStr))
                        {
                            if (type?.StartsWith("text/plain") == true)
                                simpleResp = respStr;
                            else
                                objResp = JsonSerializer.Deserialize(respStr, typeof(object), jsonSettings);
                        }
                        PhotonException inner = new((HttpStatusCode)response.StatusCode, simpleResp, objResp);
                        var result = metadata.ResultOf_Constructor!.Invoke([inner]);
                        return (result, respStr);
                    }
                    else
                        throw new InvalidOperationException("Could not reconstruct ResultOf from response");
                }
                else if (metadata.IsOneOf)
                {
                    // Same scheme as ResultOf, but keyed by the X-OneOf-Id header and without an
                    // error slot. An index at or beyond the number of generic arguments throws.
                    var typeRespHeader = -1;
                    if (response.Headers.TryGetValues("X-OneOf-Id", out var tmp_headers))
                        if (tmp_headers is not null && tmp_headers.Any())
                            int.TryParse((tmp_headers.FirstOrDefault()) ?? string.Empty, out typeRespHeader);
                    if (typeRespHeader == -1)
                    {
                        var result = JsonSerializer.Deserialize(respStr, ResponseType, jsonSettings);
                        return (result, respStr);
                    }
                    else if (typeRespHeader >= 0 && metadata.OneOf_Types is not null && typeRespHeader < metadata.OneOf_Types.Length)
                    {
                        var mTypeResp = metadata.OneOf_Types[typeRespHeader];
                        object? inner = null;
                        if (mTypeResp == typeof(string))
                            inner = respStr;
                        else if (mTypeResp.IsPrimitive)
                            inner = Convert.ChangeType(respStr, mTypeResp, System.Globalization.CultureInfo.InvariantCulture);
                        else
                            inner = JsonSerializer.Deserialize(respStr, mTypeResp, jsonSettings);
                        var result = metadata.IsOneOf_Constructor!.Invoke([inner]);
                        return (result, respStr);
                    }
                    else
                        throw new InvalidOperationException("Could not reconstruct OneOf from response");
                }
                else
                {
                    // Plain types: a blank body yields null instead of a parse error, primitives
                    // are converted from the text with the invariant culture, and everything else
                    // is read as JSON.
                    if (string.IsNullOrWhiteSpace(respStr))
                        return (default, respStr);
                    else if (ResponseType.IsPrimitive)
                        return (Convert.ChangeType(respStr, ResponseType, System.Globalization.CultureInfo.InvariantCulture), respStr);
                    else
                    {
                        var result = JsonSerializer.Deserialize(respStr, ResponseType, jsonSettings);
                        return (result, respStr);
                    }
                }
            }
            catch
            {
                // Decoding errors, including the reconstruct failures above, propagate only for
                // 2xx responses. For a failure status the raw text is returned with a null value,
                // so the caller or the RestException still sees the body.
                if (isOk)
                    throw;
                return (null, respStr);
            }
        }
    }
    #endregion

    #region static fields, private methods

    /// <summary>
    /// Builds and caches the metadata for one method while holding the lock on the cache, so two
    /// first calls for the same method never build it twice. A return type implementing both
    /// IResultOf and IOneOf is handled only as ResultOf, and a void method gets neither flag.
    /// </summary>
    private static apiMethodMetadata getApiMethodMetadata(MethodInfo method)
    {
        lock (_methodMetadata)
        {
            if (_methodMetadata.TryGetValue(method, out var metadata))
                return metadata;
            var hasReturnType = method.ReturnType is not null && method.ReturnType != typeof(void);
            metadata = new apiMethodMetadata
            {
                IsOneOf = hasReturnType && typeof(IOneOf).IsAssignableFrom(method.ReturnType),
                IsResultOf = hasReturnType && typeof(IResultOf).IsAssignableFrom(method.ReturnType),
            };
            if (hasReturnType && metadata.IsResultOf)
            {
                metadata.IsOneOf = false;
                // The generic arguments form the index table used with X-ResultOf-Id. Decoding a
                // selected type depends on a public constructor that takes exactly one object
                // parameter.
                metadata.ResultOf_Types = method.ReturnType!.GetGenericArguments();
                metadata.ResultOf_Constructor = method.ReturnType?.GetConstructor([typeof(object)]);
            }
            if (hasReturnType && metadata.IsOneOf)
            {
                // Index table for X-OneOf-Id. The single-object constructor found here wraps the
                // decoded alternative.
                metadata.OneOf_Types = method.ReturnType!.GetGenericArguments();
                metadata.IsOneOf_Constructor = method.ReturnType?.GetConstructor([typeof(object)]);
            }
            // Method-level aliases are listed before type-level ones, so a method alias wins.
            // Blank aliases are dropped and the first remaining one is kept, so method alias '
            // v2/users ' and type alias 'users' give 'v2/users'.
            var methodAliases = method?.GetCustomAttributes<ApiAliasAttribute>() ?? Array.Empty<ApiAliasAttribute>();
            var typeAliases = method?.DeclaringType?.GetCustomAttributes<ApiAliasAttribute>() ?? Array.Empty<ApiAliasAttribute>();
            var aliases = methodAliases.Concat(typeAliases)
                                       .Select(attr => attr.Alias?.Trim())
                                       .Where(alias => !string.IsNullOrWhiteSpace(alias))
                                       .ToList();
            if (aliases is not null && aliases.Count > 0)
                metadata.ApiAlias = aliases.FirstOrDefault();
            // Stored while the lock is still held, so every later call for this method returns
            // this same object.
            _methodMetadata[method!] = metadata;
            return metadata;
        }
    }

    /// <summary>
    /// Second reflection cache, guarded by a plain lock. It records whether a response type is
    /// IAsyncEnumerable&lt;T&gt; and, if so, what T is. Negative answers are cached too.
    /// </summary>
    private static readonly Dictionary<Type, (bool IsAsyncEnum, Type InnerType)> cache_IsAsyncEnumerable = [];
    private static bool IsAsyncEnumerable(Type type, out Type innerType)
    {
        lock (cache_IsAsyncEnumerable)
        {
            if (cache_IsAsyncEnumerable.TryGetValue(type, out var r))
            {
                innerType = r.InnerType;
                return r.IsAsyncEnum;
            }
            // Only the constructed interface type itself matches, such as
            // IAsyncEnumerable<string>. A class that implements the interface is not recognized
            // here and falls through to text decoding.
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(IAsyncEnumerable<>))
            {
                innerType = null!;
                cache_IsAsyncEnumerable[type] = (false, null!);
                return false;
            }
            innerType = type.GetGenericArguments()[0];
            cache_IsAsyncEnumerable[type] = (true, innerType);
            return true;
        }
    }

    #endregion
    #endregion

    #region --== as dispose ==--

    #region properties

    /// <summary>
    /// 0 until Dispose runs, 1 afterwards. It changes only through Interlocked, so concurrent
    /// Dispose calls run __Dispose just once.
    /// </summary>
    private int _IsDisposed;

    #endregion

    #region methods

    /// <summary>
    /// Only the first call reaches __Dispose. Later calls return at once.
    /// </summary>
    public void Dispose()
    {
        if (Interlocked.CompareExchange(ref _IsDisposed, 1, 0) != 0)
            return;
        __Dispose();
    }

    /// <summary>
    /// Override point for subclasses. It runs at most once, from the first Dispose call, and does
    /// nothing here.
    /// </summary>
    protected virtual void __Dispose()
    {
    }


    #endregion
    #endregion

    #region --== IRestClient ==--
    #region overloads of Call with arguments

    #region VOID

    /// <summary>
    /// The overloads with arguments pass the delegate and its values to a typed builder. Call
    /// passes an OperationId converted from a null string, while CallOperation converts the
    /// caller's string. __doCallAsync uses that id only for methods marked StickyOperation.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1>(Action<TArg1> Action, TArg1 Arg1)
    => new ActionCallVoidBuilder<TArg1>(_doCallAsync, (OperationId)(string?)null, Action, Arg1);
    /// <summary>
    /// The operation id arrives as a string and is converted to OperationId by the cast implied at
    /// this call.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1>(string OperationID, Action<TArg1> Action, TArg1 Arg1)
    => new ActionCallVoidBuilder<TArg1>(_doCallAsync, OperationID, Action, Arg1);
    #endregion
    #region RESPONSE

    /// <summary>
    /// For response builders, TResp comes first among the type parameters and the argument types
    /// follow, which is the reverse of the Func order.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1)
    => new ActionCallBuilder<TResp, TArg1>(_doCallAsync, (OperationId)(string?)null, Action, Arg1);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TResp>(string OperationID, Func<TArg1, TResp> Action, TArg1 Arg1)
    => new ActionCallBuilder<TResp, TArg1>(_doCallAsync, OperationID, Action, Arg1);
    #endregion



    /// <summary>
    /// Two-argument form. Both values are evaluated when Call is invoked and stored in the builder,
    /// not when the request is sent.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2>(Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2)
    => new ActionCallVoidBuilder<TArg1, TArg2>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2>(string OperationID, Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2)
    => new ActionCallVoidBuilder<TArg1, TArg2>(_doCallAsync, OperationID, Action, Arg1, Arg2);

    /// <summary>
    /// Same two-argument pattern for methods that return a value. TResp decides how _getResponse
    /// decodes the body.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
    => new ActionCallBuilder<TResp, TArg1, TArg2>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TResp>(string OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
    => new ActionCallBuilder<TResp, TArg1, TArg2>(_doCallAsync, OperationID, Action, Arg1, Arg2);

    /// <summary>
    /// Three-argument void form. Each argument is matched to the method's parameters by
    /// RestParamBuilder when the call runs.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3>(string OperationID, Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3);

    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TResp>(string OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3);

    /// <summary>
    /// Four-argument void form, built the same way as the smaller overloads.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4>(string OperationID, Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4);

    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TResp>(string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4);

    /// <summary>
    /// Five-argument void form. Only the builder type and the argument count change between these
    /// overloads.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5>(string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

    /// <summary>
    /// Six-argument void form. The operation id is again converted from a null string.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

    /// <summary>
    /// Seven-argument void form, with the same builder pattern.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

    /// <summary>
    /// Eight-argument void form, with the same builder pattern.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

    [HideApiDocumentation]
    public IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
    [HideApiDocumentation]
    public IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
    => new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

    /// <summary>
    /// Nine-argument response form. TResp comes first in the builder's type parameters, as in every
    /// response overload.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(_doCallAsync, (OperationId)(string?)null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
    /// <summary>
    /// The nine-argument forms are the largest overloads provided. A method with more parameters
    /// has no matching Call or CallOperation here.
    /// </summary>
    [HideApiDocumentation]
    public IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
    => new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(_doCallAsync, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

    #endregion
    #endregion
}

/*
 * Fluent builders that collect the settings for one REST action call and hand them to a handler
 * delegate supplied at construction. The abstract base keeps every setting in private fields. Each
 * With method either sets a field or adds to a dictionary that is created on first use, then
 * returns the builder so calls can chain. _InvokeAsync reads all fields only when the call is
 * invoked, so every setting must be made before that point. The generic subclasses differ only in
 * how they turn a delegate and its arguments into the MethodInfo, argument types and argument
 * values; the void variants use object as the response type.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using Polly;

namespace Welbelio.Glow.SDK.Client.REST
{
    /// <summary>
    /// Fluent builder for a REST action call. Settings collect in fields until _InvokeAsync hands
    /// them all to the call handler in a single call.
    /// </summary>
    public abstract class ActionCallBuilderBase<TResp> : Welbelio.Glow.SDK.Client.ActionCallBuilderBase<TResp>, IRestActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// The delegate that performs the actual call. A null value is not rejected here; it only
        /// fails when the call is invoked.
        /// </summary>
        private readonly CallHandlerDelegate<TResp> CallHandlerCB;

        /// <summary>
        /// Header map, null until the first WithHeader call. StringValues lets one key carry
        /// several values; if no header was ever set, the handler receives null.
        /// </summary>
        private Dictionary<string, StringValues> _Headers;
        /// <summary>
        /// Cookie and query-string maps follow the same rules as the header map: null until first
        /// written, trimmed lower-case keys, and a null value removes the entry.
        /// </summary>
        private Dictionary<string, string> _Cookies;
        private Dictionary<string, string> _QueryStringExtras;
        /// <summary>
        /// Stored exactly as given, with no validation; null leaves the choice of address to the
        /// handler.
        /// </summary>
        private string _BaseAddress;
        /// <summary>
        /// Set by the constructor from the action's attribute and replaced by WithMethod.
        /// </summary>
        private Methods _Method;
        /// <summary>
        /// Last writer wins: either WithParams overload replaces the path set by the other.
        /// </summary>
        private string _ParamPath;
        private string _ContentType;
        private string _IdempotencyKey;
        /// <summary>
        /// Interceptor lists keyed by the integer value of the InterceptSignals member they were
        /// registered for.
        /// </summary>
        private Dictionary<int, List<Func<InterceptContext.BaseInterceptContext, ValueTask>>> _Interceptors;
        /// <summary>
        /// Holders for response cookies and headers, passed to the handler unchanged. Each stays
        /// null unless the matching WriteReponse method was called.
        /// </summary>
        private AsyncOut<List<System.Net.Cookie>> _rsp_Cookies;
        private AsyncOut<HttpResponseHeaders> _rsp_Headers;
        /// <summary>
        /// Passed to the handler as is; the builder neither reads, rewinds nor disposes the stream.
        /// </summary>
        private System.IO.Stream _BodyStream;
        /// <summary>
        /// Typed on TResp, so a policy built for a different result type cannot be attached.
        /// </summary>
        private IAsyncPolicy<TResp> _ResiliencePolicy;

        /// <summary>
        /// Argument names, types and values go to the base unchanged and may be null, as the
        /// delegate-based subclasses pass null for names.
        /// </summary>
        internal ActionCallBuilderBase(CallHandlerDelegate<TResp> CallHandlerCB,
                                       OperationId OperationID,
                                       MethodInfo Action, string[] ArgumentNames, Type[] ArgumentTypes, object[] ArgumentValues) : base(OperationID, Action, ArgumentNames, ArgumentTypes, ArgumentValues)
        {
            this.CallHandlerCB = CallHandlerCB;
            // The HTTP method defaults to the one on the action's ActionAttribute, inherited
            // attributes included, or GET when there is none. WithMethod overrides it.
            _Method = Action?.GetCustomAttribute<ActionAttribute>(inherit: true)?.Method ?? Methods.GET;
        }

        /// <summary>
        /// The handler is copied to a local first so the null check and the call use the same
        /// delegate. Every collected field goes to the handler in this one call, and default(TResp)
        /// is passed as the final argument.
        /// </summary>
        protected override async Task<T> _InvokeAsync<T>()
        {
            CallHandlerDelegate<TResp> handler = CallHandlerCB;
            // Both a missing handler and a missing action are reported as ArgumentNullException
            // for Action.
            if ((handler == null) || (Action == null)) throw new ArgumentNullException(nameof(Action));
            // The handler's TResp result is cast through object to the requested T, so a
            // mismatched T throws InvalidCastException at run time.
            return (T)(object)await handler.Invoke(typeof(T), Action, _OperationId, _Timeout, _CancellationToken,
                        _Method, _BaseAddress, _ContentType, _Headers, _Cookies, _QueryStringExtras, _ServiceTags,
                        _ParamPath, _ThrowExceptions, ArgumentValues, _BodyStream, _JsonConfigure, _Interceptors,
                        _ResiliencePolicy, _IdempotencyKey, _rsp_Cookies, _rsp_Headers, default(TResp))
                        .ConfigureAwait(false);
        }

        /// <summary>
        /// The new modifier hides the base method only to return the REST interface, so chaining
        /// keeps access to the REST-specific methods; the effect itself is the base one.
        /// </summary>
        public new IRestActionCallBuilderBase<TResp> ThrowRemoteExceptions()
        {
            base.ThrowRemoteExceptions();
            return this;
        }

        /// <summary>
        /// Same as above: calls the base method and returns this builder typed as the REST
        /// interface.
        /// </summary>
        public new IRestActionCallBuilderBase<TResp> IgnoreRemoteExceptions()
        {
            base.IgnoreRemoteExceptions();
            return this;
        }

        /// <summary>
        /// Passing false has the same effect as IgnoreRemoteExceptions, true the same as
        /// ThrowRemoteExceptions.
        /// </summary>
        public new IRestActionCallBuilderBase<TResp> ThrowRemoteExceptions(bool throwExceptions)
        {
            base.ThrowRemoteExceptions(throwExceptions);
            return this;
        }

        /// <summary>
        /// A null timeout is forwarded to the base, which decides what it means.
        /// </summary>
        public new IRestActionCallBuilderBase<TResp> WithTimeout(TimeSpan? timeout)
        {
            base.WithTimeout(timeout);
            return this;
        }

        public new IRestActionCallBuilderBase<TResp> WithResponseCacheTimeout(TimeSpan? timeout)
        {
            base.WithResponseCacheTimeout(timeout);
            return this;
        }

        /// <summary>
        /// Replaces any token set earlier; only the last one reaches the handler.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithCancellationToken(CancellationToken token)
        {
            _CancellationToken = token;
            return this;
        }

        /// <summary>
        /// Overrides the operation id given to the constructor.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithOperationId(OperationId operationId)
        {
            _OperationId = operationId;
            return this;
        }

        /// <summary>
        /// Only one configure delegate is kept; a second call replaces the first instead of
        /// combining them.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> ConfigureJson(Action<JsonSerializerOptions> configure)
        {
            _JsonConfigure = configure;
            return this;
        }

        /// <summary>
        /// Overrides the method derived from ActionAttribute in the constructor.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithMethod(Methods method)
        {
            _Method = method;
            return this;
        }

        public IRestActionCallBuilderBase<TResp> WithBaseAddress(string baseAddress)
        {
            _BaseAddress = baseAddress;
            return this;
        }

        /// <summary>
        /// The path is stored verbatim, with no joining or escaping; null clears it.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithParams(string path)
        {
            _ParamPath = path;
            return this;
        }

        public IRestActionCallBuilderBase<TResp> WithParams(string[] param)
        {
            // Segments are joined without a leading slash and without escaping. For example, {
            // "a", "b" } becomes "a/b".
            _ParamPath = param == null ? null : string.Join("/", param);
            return this;
        }

        public IRestActionCallBuilderBase<TResp> WithContentType(string contentType)
        {
            _ContentType = contentType;
            return this;
        }

        /// <summary>
        /// The stream can be any System.IO.Stream; the handler decides how it combines with the
        /// action's argument values.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithBodyStream(System.IO.Stream stream)
        {
            _BodyStream = stream;
            return this;
        }

        /// <summary>
        /// A null policy clears any policy set earlier.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithResiliencePolicy(IAsyncPolicy<TResp> policy)
        {
            _ResiliencePolicy = policy;
            return this;
        }

        /// <summary>
        /// A null, empty or whitespace key is ignored without error, so the call is a no-op.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithQueryString(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key)) return this;
            // Keys are stored trimmed and lower-cased, and lookups ignore case, so "ID" and "id"
            // refer to the same entry.
            key = key.Trim().ToLowerInvariant();
            Dictionary<string, string> d = _QueryStringExtras;
            if (d == null)
            {
                // The lock on this only guards the lazy creation of the dictionary. Each
                // dictionary then has its own lock for adds and removes.
                lock (this)
                {
                    d = _QueryStringExtras ??= new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
            }
            // Locking the dictionary itself keeps concurrent adds and removes on the same builder
            // from corrupting it.
            lock (d)
            {
                // A null value removes the key instead of storing an empty value.
                if (value == null) d.Remove(key);
                else d[key] = value;
            }
            return this;
        }

        /// <summary>
        /// Follows the WithQueryString pattern: blank keys are skipped, keys are trimmed and
        /// lower-cased, and a null value removes the cookie.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithCookie(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key)) return this;
            key = key.Trim().ToLowerInvariant();
            Dictionary<string, string> d = _Cookies;
            if (d == null)
            {
                lock (this)
                {
                    d = _Cookies ??= new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
            }
            lock (d)
            {
                if (value == null) d.Remove(key);
                else d[key] = value;
            }
            return this;
        }

        /// <summary>
        /// Pairs are applied in enumeration order through WithCookie, so a later duplicate key
        /// overwrites an earlier one. A null sequence is a no-op.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithCookies(IEnumerable<KeyValuePair<string, string>> cookies)
        {
            if (cookies != null)
            {
                foreach (KeyValuePair<string, string> cookie in cookies)
                    WithCookie(cookie.Key, cookie.Value);
            }
            return this;
        }

        /// <summary>
        /// A null string removes the header. A non-null string is stored through the implicit
        /// conversion to a single-value StringValues.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithHeader(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key)) return this;
            // Header keys are stored in lower case. The handler receives them in that form,
            // whatever case the caller used.
            key = key.Trim().ToLowerInvariant();                   // Case-Insensitive
            Dictionary<string, StringValues> d = _Headers;
            if (d == null)
            {
                lock (this)
                {
                    d = _Headers ??= new Dictionary<string, StringValues>(StringComparer.OrdinalIgnoreCase);
                }
            }
            lock (d)
            {
                if (value == null) d.Remove(key);
                else d[key] = value;
            }
            return this;
        }

        /// <summary>
        /// Same key handling as the string overload, but the given StringValues is stored as is, so
        /// several values under one key stay together.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithHeader(string key, StringValues value)
        {
            if (string.IsNullOrWhiteSpace(key)) return this;
            key = key.Trim().ToLowerInvariant();                   // Case-Insensitive
            Dictionary<string, StringValues> d = _Headers;
            if (d == null)
            {
                lock (this)
                {
                    d = _Headers ??= new Dictionary<string, StringValues>(StringComparer.OrdinalIgnoreCase);
                }
            }
            lock (d)
            {
                // Unlike the string overload, this one never removes a key. An empty StringValues
                // is stored as a value.
                d[key] = value;
            }
            return this;
        }

        /// <summary>
        /// Each pair goes through the string overload, so a null value removes that header while
        /// later pairs are still applied.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithHeaders(IEnumerable<KeyValuePair<string, string>> headers)
        {
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                    WithHeader(header.Key, header.Value);
            }
            return this;
        }

        /// <summary>
        /// Each pair goes through the StringValues overload, so no pair removes a header; a
        /// repeated key keeps its last value.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithHeaders(IEnumerable<KeyValuePair<string, StringValues>> headers)
        {
            if (headers != null)
            {
                foreach (KeyValuePair<string, StringValues> header in headers)
                    WithHeader(header.Key, header.Value);
            }
            return this;
        }

        /// <summary>
        /// A null token still produces the header "Bearer " with an empty token.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithBearerToken(string token) => WithHeader("Authorization", "Bearer " + token);

        /// <summary>
        /// The API key goes under the given header name. A null key removes that header.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithApiKey(string key, string header = "X-Api-Key") => WithHeader(header, key);

        /// <summary>
        /// The credentials are joined as "user:password", UTF-8 encoded and Base64'd. For example,
        /// "a" and "b" give "Basic YTpi".
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithBasicAuth(string username, string password) => WithHeader("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{username}:{password}")));

        /// <summary>
        /// Interceptors are grouped by the numeric signal value and kept in the order they were
        /// registered. Registering the same delegate twice adds it twice.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithInterceptor(InterceptSignals signal, Func<InterceptContext.BaseInterceptContext, ValueTask> interceptor)
        {
            // Unlike the other With methods, a null argument here throws instead of being ignored.
            if (interceptor == null) throw new ArgumentNullException(nameof(interceptor));
            Dictionary<int, List<Func<InterceptContext.BaseInterceptContext, ValueTask>>> root = _Interceptors;
            if (root == null)
            {
                lock (this)
                {
                    root = _Interceptors ??= new();
                }
            }
            // The enum is cast to int, so two InterceptSignals names with the same numeric value
            // share one list.
            int key = (int)signal;
            lock (root)
            {
                // An entry that exists but holds a null list is replaced with a new list instead
                // of failing.
                if (!root.TryGetValue(key, out List<Func<InterceptContext.BaseInterceptContext, ValueTask>> list) || list == null)
                    root[key] = list = new List<Func<InterceptContext.BaseInterceptContext, ValueTask>>();
                list.Add(interceptor);
            }
            return this;
        }

        /// <summary>
        /// Stored as given; null clears it. The builder adds no header for it itself; the key goes
        /// to the handler.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WithIdempotencyKey(string key)
        {
            _IdempotencyKey = key;
            return this;
        }

        /// <summary>
        /// Replaces any holder set earlier; only the last holder passed reaches the handler.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WriteReponseCookiesTo(AsyncOut<List<System.Net.Cookie>> cookies)
        {
            _rsp_Cookies = cookies;
            return this;
        }

        /// <summary>
        /// Same as for cookies: the last holder wins and is forwarded to the handler untouched.
        /// </summary>
        public IRestActionCallBuilderBase<TResp> WriteReponseHeadersTo(AsyncOut<HttpResponseHeaders> headers)
        {
            _rsp_Headers = headers;
            return this;
        }
    }

    /// <summary>
    /// A call with no result value. It runs on the object-typed pipeline, and InvokeAsync exposes
    /// only the Task.
    /// </summary>
    public class ActionCallVoidBuilder : ActionCallBuilderBase<object>, IRestActionCallVoidBuilder
    {
        /// <summary>
        /// Full constructor used by the generic void builders, which supply argument types and
        /// values derived from their delegate.
        /// </summary>
        internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB,
                                       OperationId OperationID,
                                       MethodInfo Action, string[] ArgumentNames, Type[] ArgumentTypes, object[] ArgumentValues) : base(CallHandlerCB, OperationID, Action, ArgumentNames, ArgumentTypes, ArgumentValues)
        {
        }
        /// <summary>
        /// Only the delegate's Method is kept; its target instance is not passed on, and the call
        /// has no arguments.
        /// </summary>
        internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB,
                               OperationId OperationID,
                               System.Action Action) : this(CallHandlerCB, OperationID, Action.Method)
        {
        }
        /// <summary>
        /// Argument names, types and values are all null for a call with no arguments.
        /// </summary>
        internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB,
                               OperationId OperationID,
                               MethodInfo Action) : base(CallHandlerCB, OperationID, Action, null, null, null)
        {
        }

        /// <summary>
        /// Hides the base InvokeAsync and returns it as a plain Task, so callers do not see the
        /// object result of the pipeline.
        /// </summary>
        public new Task InvokeAsync() => base.InvokeAsync();
    }

    public sealed class ActionCallBuilder<TResp> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
    {
        /// <summary>
        /// No arguments: only the MethodInfo of the Func is passed on, with null argument arrays.
        /// </summary>
        internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB,
                                   OperationId OperationID,
                                   Func<TResp> Action) : base(CallHandlerCB, OperationID, Action.Method, null, null, null)
        {
        }
    }

    [HideApiDocumentation]
    public sealed class ActionCallBuilder<TResp, TArg1> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
    {
        /// <summary>
        /// Argument types come from the generic parameters, not the run-time values. For example,
        /// TArg1 = object holding a string gives typeof(object).
        /// </summary>
        internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB,
                                   OperationId OperationID,
                                   Func<TArg1, TResp> Action, TArg1 Arg1) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1) }, new object[] { Arg1 })
        {
        }
    }

    [HideApiDocumentation]
    public sealed class ActionCallVoidBuilder<TArg1> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
    {
        /// <summary>
        /// One argument, recorded the same way as in the one-argument result builder, but on the
        /// void pipeline.
        /// </summary>
        internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB,
                                       OperationId OperationID,
                                       Action<TArg1> Action, TArg1 Arg1) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1) }, new object[] { Arg1 })
        {
        }
    }

    [HideApiDocumentation]
    public sealed class ActionCallBuilder<TResp, TArg1, TArg2> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
    {
        /// <summary>
        /// Two arguments, recorded in declaration order: index 0 is Arg1 and index 1 is Arg2, in
        /// both the type and value arrays.
        /// </summary>
        internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB,
                                   OperationId OperationID,
                                   Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2) }, new object[] { Arg1, Arg2 })
        {
        }
    }

    [HideApiDocumentation]
    public sealed class ActionCallVoidBuilder<TArg1, TArg2> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
    {
        /// <summary>
        /// Void counterpart of the two-argument builder; the arrays line up by position, as there.
        /// </summary>
        internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB,
                                       OperationId OperationID,
                                       Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2) }, new object[] { Arg1, Arg2 })
        {
        }
    }

    [HideApiDocumentation]
    public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
    {
        /// <summary>
        /// Three arguments; argument names stay null, so the handler has only positions and
        /// declared types to match against.
        /// </summary>
        internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB,
                                   OperationId OperationID,
                                   Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) }, new object[] { Arg1, Arg2, Arg3 })
        {
        }
    }

    [HideApiDocumentation]
    public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
    {
        /// <summary>
        /// Void counterpart of the three-argument builder, with arrays built the same way.
        /// </summary>
        internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB,
                                       OperationId OperationID,
                                       Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) }, new object[] { Arg1, Arg2, Arg3 })
        {
        }
    }

    [HideApiDocumentation]
    public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
    {
        /// <summary>
        /// Four arguments, the largest arity here. Each array has four entries in the order Arg1 to
        /// Arg4.
        /// </summary>
        internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB,
                                   OperationId OperationID,
                                   Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4) }, new object[] { Arg1, Arg2, Arg3, Arg4 })
        {
        }
    }
}

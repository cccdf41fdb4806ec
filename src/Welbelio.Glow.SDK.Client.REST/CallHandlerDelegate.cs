/*
 * Declares the signature of the internal call pipeline: one asynchronous handler that receives
 * everything a built REST call carries and returns the typed response. Its inputs are the target
 * action as a MethodInfo with its argument values, plus operation id, timeout, cancellation, HTTP
 * method, base address, path, content type, headers, cookies, query string extras, service tags,
 * body stream, a JSON options hook, interceptor lists, resilience policy and idempotency key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Primitives;
using Polly;

namespace Welbelio.Glow.SDK.Client.REST;

#region Internal Call pipeline

/// <summary>
/// rsp_cookies and rsp_headers are AsyncOut holders typed for a cookie list and
/// HttpResponseHeaders, the same types the builder's WriteReponseCookiesTo and
/// WriteReponseHeadersTo accept. Interceptors are kept as lists under int keys, each a function of
/// BaseInterceptContext returning ValueTask. The trailing __dummy is optional and defaults to
/// default(TResp), so callers may leave it out.
/// </summary>
internal delegate Task< TResp > CallHandlerDelegate< TResp >( Type respType
                                                           , MethodInfo             Action
                                                           , OperationId            OperationID
                                                           , TimeSpan?              Timeout
                                                           , CancellationToken      cancellationToken
                                                           , Methods                method
                                                           , string                 baseAddress
                                                           , string                 ContentType
                                                           , Dictionary< string, StringValues > Headers
                                                           , Dictionary< string, string >       Cookies
                                                           , Dictionary< string, string >       QueryStringExtras
                                                           , Dictionary< string, string >       ServiceTags
                                                           , string                             paramPath
                                                           , bool                               ThrowRemoteException
                                                           , Object[]                           Parameters
                                                           , Stream                             BodyStream
                                                           , Action< System.Text.Json.JsonSerializerOptions >?  JsonConfigure
                                                           , Dictionary< int, List< Func< InterceptContext.BaseInterceptContext, ValueTask > > > _Interceptors
                                                           , IAsyncPolicy< TResp >     ResiliencePolicy
                                                           , string                                  IdempotencyKey
                                                           , AsyncOut< List< System.Net.Cookie > >   rsp_cookies
                                                           , AsyncOut< HttpResponseHeaders > rsp_headers

                                                           , TResp __dummy = default! );



#endregion

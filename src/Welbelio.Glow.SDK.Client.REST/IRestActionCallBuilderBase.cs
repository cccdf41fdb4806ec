/*
 * Fluent configuration surface for one REST call. Every setting method returns
 * IRestActionCallBuilderBase<TResp>, so calls chain. The settings line up with parameters of
 * CallHandlerDelegate, such as method, base address, path, content type, headers, cookies, query
 * string, timeout, cancellation, operation id, JSON options, resilience policy, idempotency key
 * and response outputs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading;
using Microsoft.Extensions.Primitives;
using Polly;

namespace Welbelio.Glow.SDK.Client.REST;

/// <summary>
/// Builder for calls without a result; it uses the generic base with object as TResp and adds
/// InvokeAsync, whose Task carries no value.
/// </summary>
public interface IRestActionCallVoidBuilder : IRestActionCallBuilderBase< object >
{
  System.Threading.Tasks.Task InvokeAsync();
}

public interface IRestActionCallBuilderBase<TResp> : IActionCallBuilderBase<TResp>
{
  IRestActionCallBuilderBase< TResp > ThrowRemoteExceptions();
  IRestActionCallBuilderBase< TResp > IgnoreRemoteExceptions();
  IRestActionCallBuilderBase< TResp > ThrowRemoteExceptions( bool throwExceptions );
  /// <summary>
  /// Takes a nullable TimeSpan, so null is an accepted value, matching the delegate's nullable
  /// Timeout parameter.
  /// </summary>
  IRestActionCallBuilderBase< TResp > WithTimeout( TimeSpan? timeout );
  IRestActionCallBuilderBase< TResp > WithResponseCacheTimeout( TimeSpan? timeout );
  IRestActionCallBuilderBase< TResp > WithCancellationToken( CancellationToken token );
  IRestActionCallBuilderBase< TResp > WithOperationId( OperationId operationId );
  
  IRestActionCallBuilderBase< TResp > ConfigureJson( Action< JsonSerializerOptions > configure );

  IRestActionCallBuilderBase< TResp > WithMethod( Methods method );

  IRestActionCallBuilderBase< TResp > WithBaseAddress( string baseAddress );

  IRestActionCallBuilderBase< TResp > WithParams( string path );

  /// <summary>
  /// The path can be given as one string or as a string array, while the delegate itself takes a
  /// single paramPath string.
  /// </summary>
  IRestActionCallBuilderBase< TResp > WithParams( string[] param );

  IRestActionCallBuilderBase< TResp > WithContentType( string contentType );

  /// <summary>
  /// The policy must be typed by TResp; GlowRestClientResiliencePolicy&lt;TResp&gt;.New gives a
  /// matching builder that handles 5xx and 408 RestExceptions.
  /// </summary>
  IRestActionCallBuilderBase< TResp > WithResiliencePolicy( IAsyncPolicy< TResp > policy );

  IRestActionCallBuilderBase< TResp > WithQueryString( string key, string value );

  IRestActionCallBuilderBase< TResp > WithIdempotencyKey( string                              key );
  IRestActionCallBuilderBase< TResp > WithCookie( string                                      key,   string value );
  IRestActionCallBuilderBase< TResp > WithCookies( IEnumerable< KeyValuePair< string, string > > cookies );
  IRestActionCallBuilderBase< TResp > WithHeader( string                                        key,   string            value );
  IRestActionCallBuilderBase< TResp > WithHeader( string                                        key,     StringValues     value );
  IRestActionCallBuilderBase< TResp > WithHeaders( IEnumerable< KeyValuePair< string, string > > headers );
  IRestActionCallBuilderBase< TResp > WithHeaders( IEnumerable< KeyValuePair< string, StringValues > > headers );
  IRestActionCallBuilderBase< TResp > WithBearerToken( string                                          token );
  /// <summary>
  /// The header parameter defaults to "X-Api-Key".
  /// </summary>
  IRestActionCallBuilderBase< TResp > WithApiKey( string                                               key, string header = "X-Api-Key" );


  IRestActionCallBuilderBase< TResp > WithBasicAuth( string username, string password );

  /// <summary>
  /// These AsyncOut holders have the same types as the delegate's rsp_cookies and rsp_headers
  /// parameters.
  /// </summary>
  IRestActionCallBuilderBase< TResp > WriteReponseCookiesTo( AsyncOut< List< System.Net.Cookie > > cookies );
  IRestActionCallBuilderBase< TResp > WriteReponseHeadersTo( AsyncOut< HttpResponseHeaders > headers );
}

/*
 * Keeps one shared CachedHttpClient per base URI in a size-limited memory cache, so calls to the
 * same URI reuse it. Entries expire after ten minutes without access. A client is released only by
 * the eviction callback, since CachedHttpClient ignores ordinary Dispose calls.
 */
using System;
using System.Net.Http;

using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace Welbelio.Glow.SDK.Client.REST;

public static class HttpClientManager
{
  private static readonly MemoryCache s_clients =
    new( Options.Create( new MemoryCacheOptions { SizeLimit = 250 } ) );

  public static CachedHttpClient GetClient( string              baseUri,
                                            Action< HttpClient >? configure = null )
  {
    // The lock makes lookup and creation one step, so concurrent callers with the same baseUri
    // receive the same instance.
    lock( s_clients )
    {
      if( s_clients.Get( baseUri ) is CachedHttpClient cached_client )
      {
        return cached_client;
      }

      var client =
        s_clients.GetOrCreate( baseUri,
                               ce =>
                               {
                                 // Each entry counts 1 toward SizeLimit 250, so at most 250 base
                                 // URIs are cached at once.
                                 ce.Size                = 1;
                                 ce.SlidingExpiration = new TimeSpan( 0, 10, 0 );

                                 var handler = new CachedHttpClient { BaseAddress = new Uri( baseUri ) };

                                 // configure runs only when a client is created; a later call for
                                 // a cached baseUri ignores its configure argument.
                                 configure?.Invoke( handler );

                                 ce.RegisterPostEvictionCallback( postEvictionCB );

                                 return handler;
                               } );

      return client!;
    }
  }

  private static void postEvictionCB( object key,
                                      object? value,
                                      EvictionReason reason,
                                      object? state )
  {
    if( value is CachedHttpClient evited_client )
    {
      evited_client.secretDispose();
    }
  }
}

public class CachedHttpClient : HttpClient
{
  public CachedHttpClient() : this( new SocketsHttpHandler { PooledConnectionLifetime = TimeSpan.FromMinutes( 5 ) } )
  {
  }

  public CachedHttpClient( HttpMessageHandler handler ) : base( handler )
  {
    this.Timeout = TimeSpan.FromMinutes( 10 );
  }

  /// <summary>
  /// Left empty, so Dispose or a using block in caller code does not close the shared client;
  /// secretDispose performs the base disposal.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
  }

  internal void secretDispose()
  {
    base.Dispose( true );
  }
}

/*
 * Builds REST clients on top of IHttpClientFactory, either as a bare IGlowRestClient or as a typed
 * TClient. Bare clients wrap a freshly created HttpClient with GlowRestClient.FromHttpClient.
 * Typed clients take a longer path: the HttpClient becomes a GlowRestClient through the registered
 * ITypedHttpClientFactory, then an ICacheReader<TClient> resolved from the service provider
 * constructs the concrete type, reusing one ObjectFactory per client and implementation pair.
 * Overloads taking a name use that named HttpClient configuration; the others use the default one.
 */
using System;
using System.Net.Http;
using System.Threading;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;

namespace Welbelio.Glow.SDK.Client.REST;

internal sealed class GlowRestClientFactory : IGlowRestClientFactory
{
  ////////////////////////////////////////////////////////////////////////////////

  #region Member fields

  private readonly IServiceProvider    services;
  private readonly IHttpClientFactory httpClientFactory;

  #endregion

  ////////////////////////////////////////////////////////////////////////////////

  public GlowRestClientFactory( IServiceProvider services, IHttpClientFactory? httpClientFactory )
  {
    this.services          = services;
    // A null IHttpClientFactory fails here, at construction, rather than on the first GetClient
    // call; services is stored as given.
    this.httpClientFactory = httpClientFactory ?? throw new( "IHttpClientFactory service missing" );
  }

  ////////////////////////////////////////////////////////////////////////////////

  public IGlowRestClient GetClient()
  {
    var httpClient = this.httpClientFactory.CreateClient()
                  ?? throw new( "Could not get a HttpClient instance" );

    var glowClient = GlowRestClient.FromHttpClient( httpClient );

    return glowClient;
  }

  public IGlowRestClient GetClient( string name )
  {
    var httpClient = this.httpClientFactory.CreateClient( name )
                  ?? throw new( "Could not get a HttpClient instance" );

    var glowClient = GlowRestClient.FromHttpClient( httpClient );

    return glowClient;
  }

  public TClient GetClient<TClient>()
    where TClient : class
  {
    var httpClient = this.httpClientFactory.CreateClient()
                  ?? throw new Exception( "Could not get a HttpClient instance" );

    // GetRequiredService throws InvalidOperationException if no
    // ITypedHttpClientFactory<GlowRestClient> is registered.
    var glowHttpFactory = this.services
                              .GetRequiredService<ITypedHttpClientFactory<GlowRestClient>>();

    var glowClient = glowHttpFactory.CreateClient( httpClient );

    // An ICacheReader<TClient> must be registered for every TClient requested here; its
    // registration fixes which implementation type gets built.
    var activatorReader = services.GetRequiredService<ICacheReader<TClient>>();

    var client = activatorReader.Activate( services, glowClient );

    return client;
  }

  public TClient GetClient<TClient>( string name )
    where TClient : class
  {
    var httpClient = this.httpClientFactory.CreateClient( name )
                  ?? throw new( "Could not get a HttpClient instance" );

    var glowHttpFactory = this.services
                              .GetRequiredService<ITypedHttpClientFactory<GlowRestClient>>();

    var glowClient = glowHttpFactory.CreateClient( httpClient );

    var activatorReader = services.GetRequiredService<ICacheReader<TClient>>();

    var client = activatorReader.Activate( services, glowClient );

    return client;
  }

  ////////////////////////////////////////////////////////////////////////////////

  #region ActivatorCache

  internal interface ICacheReader<TClient>
  where TClient : class 
  {
    TClient Activate( IServiceProvider s, GlowRestClient glowClient );
  }
  
  internal sealed class __CacheReader<TClient, TImplementation> : ICacheReader<TClient>
  where TClient : class 
  where TImplementation : TClient  
  {
    public TClient Activate( IServiceProvider s, GlowRestClient glowClient )
    {
      // Only the GlowRestClient goes in the argument array; any other constructor parameters of
      // TImplementation are resolved from s.
      var client = __Cache<TClient, TImplementation>.Activator(
        s, [ glowClient ] ) as TClient;

      // Because TImplementation derives from TClient, the cast yields null only when the factory
      // itself returns null.
      if( client is null )
      {
        throw new NullReferenceException( "Could not construct client" );
      }

      return client;
    }
  }

  /// <summary>
  /// Each closed generic pair has its own static fields, so the factory is built once per TClient
  /// and TImplementation combination.
  /// </summary>
  private static class __Cache<TClient, TImplementation>
  where TClient : class 
  where TImplementation : TClient
  {
    /// <summary>
    /// EnsureInitialized with the flag and lock runs _createActivator at most once, even under
    /// concurrent first calls, and then returns the stored factory.
    /// </summary>
    public static ObjectFactory Activator =>
      LazyInitializer.EnsureInitialized( ref _activator,
                                         ref _initialized,
                                         ref _lock,
                                         _createActivator )
     ?? throw new NullReferenceException( "Could not construct activator" );

    private static readonly Func<ObjectFactory> _createActivator =
      () => ActivatorUtilities.CreateFactory( typeof(TImplementation),
                                              [ typeof(GlowRestClient) ] );

    private static ObjectFactory? _activator;
    private static bool           _initialized;
    private static object?        _lock = new();
  }

  #endregion
}

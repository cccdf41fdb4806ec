/*
 * Contract for getting REST clients, untyped or as TClient, from the default or a named HttpClient
 * configuration.
 */
namespace Welbelio.Glow.SDK.Client.REST;

public interface IGlowRestClientFactory
{
  IGlowRestClient GetClient();

  IGlowRestClient GetClient( string name );

  TClient GetClient<TClient>() where TClient : class;

  TClient GetClient<TClient>( string name ) where TClient : class;
}

/*
 * Polly policy builders that handle only a RestException whose status is 500 to 599 or 408 Request
 * Timeout; other statuses and exception types pass through unhandled. The generic variant gives a
 * PolicyBuilder<T> for result-typed policies.
 */
using System.Net;

using Polly;

namespace Welbelio.Glow.SDK.Client.REST;

public static class GlowRestClientResiliencePolicy
{
  public static PolicyBuilder New
  {
    get
    {
      // For example, 503 and 408 match, while 404 does not.
      return Policy.Handle<RestException>( e => ( e.StatusCode >= (HttpStatusCode)500
                                               && e.StatusCode <= (HttpStatusCode)599 )
                                             || e.StatusCode == HttpStatusCode.RequestTimeout );
    }
  }
}

public static class GlowRestClientResiliencePolicy<T>
{
  public static PolicyBuilder< T > New
  {
    get
    {
      return Policy<T>.Handle<RestException>( e => ( e.StatusCode >= (HttpStatusCode)500
                                                  && e.StatusCode <= (HttpStatusCode)599 )
                                                || e.StatusCode == HttpStatusCode.RequestTimeout );
    }
  }
}

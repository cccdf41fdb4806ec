/*
 * Interceptor context with the received HTTP response and an IsOk flag, without a deserialized
 * body.
 */
using System.Net.Http;

namespace Welbelio.Glow.SDK.Client.REST.InterceptContext;

public sealed class GotHttpResponse : BaseInterceptContext
{
  public HttpResponseMessage Response;

  public bool IsOk;
}

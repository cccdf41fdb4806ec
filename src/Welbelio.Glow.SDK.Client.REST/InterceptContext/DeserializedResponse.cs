/*
 * Interceptor context with the HTTP response, an IsOk flag and the deserialized body typed as
 * object.
 */
using System.Net.Http;

namespace Welbelio.Glow.SDK.Client.REST.InterceptContext;

public sealed class DeserializedResponse : BaseInterceptContext
{
  public HttpResponseMessage WebResponse;
  public bool                IsOk;
  public object?             Response;
}

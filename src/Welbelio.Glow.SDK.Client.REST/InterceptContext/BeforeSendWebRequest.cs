/*
 * Interceptor context holding the outgoing HttpRequestMessage in a public, writable field.
 */
using System.Net.Http;

namespace Welbelio.Glow.SDK.Client.REST.InterceptContext;

public sealed class BeforeSendWebRequest : BaseInterceptContext
{
  public HttpRequestMessage Request;
}

/*
 * Abstract root for interceptor contexts; its protected constructor allows creation only through
 * subclasses.
 */
namespace Welbelio.Glow.SDK.Client.REST.InterceptContext;

public abstract class BaseInterceptContext
{
  protected BaseInterceptContext()
  {
  }
}

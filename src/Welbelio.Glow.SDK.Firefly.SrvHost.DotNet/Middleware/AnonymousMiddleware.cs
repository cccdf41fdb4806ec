/*
 * Middleware that hands each invocation to the Handler delegate in its options and wraps the
 * returned task in a ValueTask. Handler must be set before use.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Middleware;

internal sealed class AnonymousMiddleware(AnonymousMiddleware.cOptions options) : IMiddleware
{
  public ValueTask InvokeAsync(IMiddlewareChain chain, IActionContext context, IReadOnlyList<IMiddlewareMetadata> metadata) => new(options.Handler(chain, context, metadata));

  public sealed class cOptions
  {
    public AnonymousMiddlewareHandler Handler { get; set; }
  }
}

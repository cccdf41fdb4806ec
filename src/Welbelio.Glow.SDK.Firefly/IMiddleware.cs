using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Middleware interface.
/// </summary>
public interface IMiddleware
{
	/// <summary>
	/// Invokes the middleware asynchronously.
	/// </summary>
	/// <param name="chain">The middleware chain.</param>
	/// <param name="context">The action context.</param>
	/// <param name="metadata">The middleware metadata.</param>
	/// <returns>A ValueTask representing the asynchronous operation.</returns>
	ValueTask InvokeAsync(IMiddlewareChain chain, IActionContext context, IReadOnlyList<IMiddlewareMetadata> metadata);
}

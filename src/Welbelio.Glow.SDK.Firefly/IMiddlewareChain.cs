using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Interface for middleware chain.
/// </summary>
public interface IMiddlewareChain
{
	/// <summary>
	/// Invokes the next middleware asynchronously.
	/// </summary>
	/// <returns>A <see cref="ValueTask"/> representing the asynchronous operation.</returns>
	ValueTask InvokeNextAsync();
	/// <summary>
	/// Invokes the Glow application asynchronously.
	/// </summary>
	/// <param name="app">The Glow application.</param>
	/// <returns>A <see cref="ValueTask"/> representing the asynchronous operation.</returns>
	ValueTask InvokeGlowApplicationAsync(IGlowApplication app);
}
/// <summary>
/// Defines the scope of middleware.
/// </summary>
public enum MiddlewareScope
{
	/// <summary>
	/// Middleware instance is scoped per request.
	/// </summary>
	Scoped,
	/// <summary>
	/// Middleware instance is singleton.
	/// </summary>
	Singleton
}

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// A built request pipeline (an application or a branch of one) that a middleware chain can hand
/// the request to.
/// </summary>
public interface IGlowApplication
{
}

/// <summary>
/// Builds the middleware pipeline of a service.
/// </summary>
public interface IGlowApplicationBuilder
{
    /// <summary>
    /// A new, empty builder for a branch of this application.
    /// </summary>
    IGlowApplicationBuilder New();

    IGlowApplication Build();

    /// <summary>
    /// Adds middleware of type TMiddleware; options is the instance handed to its constructor.
    /// </summary>
    IGlowApplicationBuilder UseMiddleware<TMiddleware, TOptions>(TOptions options) where TMiddleware : IMiddleware;
}

/// <summary>
/// Builds the pipeline of interop (service to service) calls.
/// </summary>
public interface IGlowApplicationInteropBuilder
{
}

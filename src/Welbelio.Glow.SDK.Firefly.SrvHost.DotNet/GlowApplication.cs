// The host's application pipeline: the builder a service's Configure/ConfigureInterop fills with
// middleware, and the built application the host runs those middleware for.
using System.Collections.Generic;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// Collects middleware in the order they are added; Build returns this instance as the
/// application, New a separate, empty branch (its own application).
/// </summary>
internal sealed class GlowApplication : IGlowApplication, IGlowApplicationBuilder, IGlowApplicationInteropBuilder
{
    internal List<MiddlewareDescriptor> _Middleware = new();

    public IGlowApplicationBuilder New() => new GlowApplication();

    public IGlowApplication Build() => this;

    public IGlowApplicationBuilder UseMiddleware<TMiddleware, TOptions>(TOptions options) where TMiddleware : IMiddleware
    {
        _Middleware.Add(new MiddlewareDescriptor
        {
            Type = typeof(TMiddleware),
            HasOptions = true,
            Options = options,
            Scope = MiddlewareScope.Singleton,
        });
        return this;
    }
}

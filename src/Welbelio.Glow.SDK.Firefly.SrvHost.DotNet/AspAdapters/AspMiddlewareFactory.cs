/*
 * Adapts ASP.NET Core's middleware factory so each middleware type is built through
 * ActivatorUtilities, with constructor arguments resolved from the given service provider.
 */
#pragma warning disable ASPDEPR003

using Microsoft.Extensions.DependencyInjection;
using IMWF = Microsoft.AspNetCore.Http.IMiddlewareFactory;
using IServiceProvider = System.IServiceProvider;
using KestrelMW = Microsoft.AspNetCore.Http.IMiddleware;
using Type = System.Type;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.AspAdapters;

internal sealed class AspMiddlewareFactory(IServiceProvider services) : IMWF
{
  private IServiceProvider services = services;

  public KestrelMW? Create(Type middlewareType) => ActivatorUtilities.CreateInstance(services, middlewareType) as KestrelMW;

  /// <summary>
  /// The as-cast yields null for middleware that does not implement IDisposable.
  /// </summary>
  public void Release(KestrelMW middleware) => (middleware as IDisposable).DisposeSafe();
}

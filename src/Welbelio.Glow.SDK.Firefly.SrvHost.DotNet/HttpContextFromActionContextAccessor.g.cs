using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;


sealed class HttpContextFromActionContextAccessor : IHttpContextAccessor
{
    private readonly IActionContextAccessor actionContext;

    public HttpContextFromActionContextAccessor(IActionContextAccessor actionContext)
    {
        this.actionContext = actionContext;
    }

    public HttpContext HttpContext
    {
        get => actionContext.Context.GetHttpContext();
        set { }
    }
}

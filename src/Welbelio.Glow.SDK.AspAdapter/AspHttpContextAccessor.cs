using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.AspAdapter;

/// <summary>
/// IHttpContextAccessor for ASP.NET Core code hosted in a Glow service: the HttpContext is the
/// adapter over the current Glow action context (made on first use).
/// </summary>
public sealed class AspHttpContextAccessor : IHttpContextAccessor
{
    private readonly IActionContext actionContext;
    private HttpContext? httpContext;

    public AspHttpContextAccessor(IActionContext actionContext) => this.actionContext = actionContext;

    public HttpContext? HttpContext
    {
        get => httpContext ??= new HttpContextWrapper(actionContext);
        set => httpContext = value;
    }
}

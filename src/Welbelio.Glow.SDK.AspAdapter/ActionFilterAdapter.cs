using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.AspAdapter;

/// <summary>
/// Runs an ASP.NET Core MVC action filter ([attribute] implementing
/// Microsoft.AspNetCore.Mvc.Filters.IActionFilter) inside a Glow action filter chain:
/// OnActionExecuting before the rest of the chain (a Result it sets ends the chain and becomes
/// the action's result), OnActionExecuted after it.
/// </summary>
public sealed class ActionFilterAdapter : Welbelio.Glow.SDK.Firefly.IActionFilter
{
    private readonly Microsoft.AspNetCore.Mvc.Filters.IActionFilter filter;
    private readonly MethodInfo method;

    public ActionFilterAdapter(Microsoft.AspNetCore.Mvc.Filters.IActionFilter filter, MethodInfo method)
    {
        this.filter = filter;
        this.method = method;
    }

    public async ValueTask<object?> InvokeAsync(IActionFilterChain chain, IActionFilterContext context)
    {
        var httpContext = new HttpContextWrapper(context.ActionContext);
        var actionContext = new Microsoft.AspNetCore.Mvc.ActionContext(httpContext, new RouteData(), new ActionDescriptor { DisplayName = method.Name });
        var filters = new List<IFilterMetadata> { filter };
        var controller = context.ActionContext.Module!;

        var executing = new ActionExecutingContext(actionContext, filters, context.ActionArguments!, controller);
        filter.OnActionExecuting(executing);
        if (executing.Result is not null)
            return executing.Result;

        object? result = null;
        var executed = new ActionExecutedContext(actionContext, filters, controller);
        try
        {
            result = await chain.InvokeNextAsync();
        }
        catch (Exception ex)
        {
            executed.Exception = ex;
        }

        filter.OnActionExecuted(executed);
        if (executed.Exception is not null && !executed.ExceptionHandled)
            throw executed.Exception;
        return executed.Result ?? result;
    }
}

/*
 * Base for repeatable, non-inherited method attributes that filter an action asynchronously
 * through a chain and a context.
 */
namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = true)]
public abstract class ActionFilter : Attribute, IActionFilter
{
    public abstract ValueTask<object> InvokeAsync(IActionFilterChain chain, IActionFilterContext context);
}

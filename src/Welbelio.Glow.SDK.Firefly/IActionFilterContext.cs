namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// A context that is used to pass information to the middleware-style filter implementations.
/// </summary>
public interface IActionFilterContext
{
    /// <summary>
    /// The action context from the incomming request
    /// </summary>
    IActionContext ActionContext { get; }


    /// <summary>
    /// Arguments passed to the action method by the filters
    /// </summary>
    IDictionary<string, object?> ActionArguments { get; }
}

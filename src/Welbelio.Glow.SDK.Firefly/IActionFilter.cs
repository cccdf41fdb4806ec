namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Defines a method that can be called before a call to <see cref="IFireflyAction"/> is executed
/// </summary>
public interface IActionFilter
{
    /// <summary>
    /// Called before a <see cref="IFireflyAction"/> is executed. This method is meant to be used in a middleware pipeline.
    /// </summary>
    /// <returns>A <see cref="ValueTask"/> that on completion indicates the filter has executed.</returns>
    ValueTask<object?> InvokeAsync(IActionFilterChain chain, IActionFilterContext context);
}

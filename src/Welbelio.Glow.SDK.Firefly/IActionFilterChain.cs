namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// A context used to execute the next <see cref="IActionFilter"/> in a request pipeline.
/// </summary>
public interface IActionFilterChain
{
    /// <summary>
    /// Executes next <see cref="IActionFilter"/> in a request pipeline.
    /// </summary>
    ValueTask<object?> InvokeNextAsync();
}

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Represents an ordered action filter that can be used to execute code before or after an action method is invoked.
/// </summary>
public interface IOrderedActionFilter : IActionFilter
{
	/// <summary>
	/// Gets the order in which the filter should be executed. Lower values are executed first.
	/// </summary>
	int Order { get; }
}

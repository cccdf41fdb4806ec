using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Represents a razor renderer that can compile and render views asynchronously.
/// </summary>
internal interface IRazorRenderer
{
	/// <summary>
	/// Compiles and renders a view asynchronously.
	/// </summary>
	/// <param name="Context">The action context.</param>
	/// <param name="ViewName">The name of the view to render.</param>
	/// <param name="Model">The model to be passed to the view.</param>
	/// <param name="DoNotThrowExceptions">Indicates whether exceptions should not be thrown during rendering.</param>
	/// <param name="ViewBag">The view bag to be passed to the view.</param>
	/// <param name="ViewData">The view data to be passed to the view.</param>
	/// <param name="optional">Indicates whether the view is optional.</param>
	/// <returns>
	/// A task representing the asynchronous operation. The task result contains the rendered view as a string.
	/// </returns>
	Task<string> CompileRenderAsync(IActionContext Context, string ViewName, object Model, bool DoNotThrowExceptions = false, IList<object> ViewBag = null, IDictionary<string, object> ViewData = null, bool optional = false);
}

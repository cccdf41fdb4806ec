/*
 * Returns the ActionContext stored in the ambient slot for the current async flow.
 */
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    [HideApiDocumentation]
	internal sealed class ActionContextAccessor : IActionContextAccessor
	{
		public IActionContext Context => ActionContext.CurrentActionContext.Value;
    }
}

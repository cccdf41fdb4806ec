/*
 * Binder that accepts any input and reports success without touching result.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class NoopBinder : IModelBinder
	{
		public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result) => true;
	}
}

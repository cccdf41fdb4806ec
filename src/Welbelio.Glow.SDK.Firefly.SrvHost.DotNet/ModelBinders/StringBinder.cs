/*
 * Binds a string parameter directly from the raw input, and always reports success.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class StringBinder : ModelBinderBase<string>
	{
		public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			// Several entries are joined with commas, as StringValues.ToString does.
			result = value.ToString();
			return true;
		}
	}
}

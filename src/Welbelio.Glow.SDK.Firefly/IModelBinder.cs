/*
 * Tries binding a parameter from StringValues, returning success and writing the result by ref.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly;
public interface IModelBinder
{
	bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result);
}

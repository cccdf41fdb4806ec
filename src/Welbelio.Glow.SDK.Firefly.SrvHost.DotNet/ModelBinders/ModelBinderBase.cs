/*
 * Common base for binders of one target type; subclasses supply only the string-binding method.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders;

internal abstract class ModelBinderBase<T> : IModelBinder<T>
{
	public abstract bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result);
}

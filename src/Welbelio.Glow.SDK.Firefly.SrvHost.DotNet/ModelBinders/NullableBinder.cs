/*
 * Binds T? by delegating to the underlying type's binder, and turns that binder's failure into a
 * successful null.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class NullableBinder<T> : IModelBinderNullable<T>
		where T : struct
	{
		private readonly IModelBinder<T> elementBinder;

		public NullableBinder(IModelBinder<T> elementBinder)
		{
			this.elementBinder = elementBinder;
		}

		public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			// Only a missing element binder makes this method fail; any rejected input becomes
			// null with true.
			if (this.elementBinder == null)
			{
				return false;
			}

			if (this.elementBinder.TryGetModelFromString(context, paramInfo, value, ref result))
			{
				return true;
			}

			result = null;
			return true;
		}
	}
}

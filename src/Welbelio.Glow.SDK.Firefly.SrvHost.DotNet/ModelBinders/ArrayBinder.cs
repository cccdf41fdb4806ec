/*
 * Binds a multi-valued string input to a T[] by passing each entry through the element binder, and
 * always reports success.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class ArrayBinder<T> : IModelBinderArray<T>
	{
		private readonly IModelBinder<T> elementBinder;

		public ArrayBinder(IModelBinder<T> elementBinder) => this.elementBinder = elementBinder;

		public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			var length = value.Count;
			var array = new T[value.Count];

			for (var i = 0; i < length; i++)
			{
				object val = null;
				// Entries the element binder rejects keep their slot at default, so the array
				// length always equals value.Count.
				if (this.elementBinder.TryGetModelFromString(context, null, value[i], ref val))
					array.SetValue(val, i);
			}

			result = array;
			return true;
		}
	}
}

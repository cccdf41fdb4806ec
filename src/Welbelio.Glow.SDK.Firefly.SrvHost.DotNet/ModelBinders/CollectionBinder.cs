/*
 * Binds a multi-valued string input to a Collection<T> by passing each entry through the element
 * binder, and always reports success.
 */
using Microsoft.Extensions.Primitives;
using System.Collections.ObjectModel;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class CollectionBinder<T>: IModelBinderCollection<T>
	{
		private readonly IModelBinder<T> elementBinder;

		public CollectionBinder(IModelBinder<T> elementBinder) => this.elementBinder = elementBinder;

		public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			var length = value.Count;
			var collection = new Collection<T>();

			for (var i = 0; i < length; i++)
			{
				object val = null;
				// Rejected entries are skipped, so the collection can be shorter than the input;
				// an accepted null becomes default(T).
				if (this.elementBinder.TryGetModelFromString(context, null, value[i], ref val))
					collection.Add(val != null ? (T)val : default);
			}

			result = collection;
			return true;
		}
	}
}

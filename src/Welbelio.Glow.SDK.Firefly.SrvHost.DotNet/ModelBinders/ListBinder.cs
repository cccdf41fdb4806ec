/*
 * Binds a multi-valued string input to a List<T> through the element binder, and always reports
 * success.
 */
using Microsoft.Extensions.Primitives;
using System.Collections;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class ListBinder<T> : IModelBinderList<T>
	{
		private readonly IModelBinder<T> elementBinder;

		public ListBinder(IModelBinder<T> elementBinder) => this.elementBinder = elementBinder;

		public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			var length = value.Count;
			var list = new List<T>();

			for (var i = 0; i < length; i++)
			{
				object val = null;
				// Adding through the non-generic IList accepts the boxed value directly; rejected
				// entries are skipped, so the list can be shorter than the input.
				if (this.elementBinder.TryGetModelFromString(context, null, value[i], ref val))
					((IList)list).Add(val);
			}

			result = list;
			return true;
		}
	}
}

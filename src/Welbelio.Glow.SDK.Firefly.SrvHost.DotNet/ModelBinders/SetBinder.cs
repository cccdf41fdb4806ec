/*
 * Binds a multi-valued string input to a HashSet<T> through the element binder, and always reports
 * success.
 */
using Microsoft.Extensions.Primitives;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class SetBinder<T> : IModelBinderSet<T>
	{
		private readonly IModelBinder<T> elementBinder;

		public SetBinder(IModelBinder<T> elementBinder) => this.elementBinder = elementBinder;

		public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			var length = value.Count;
			var set = new HashSet<T>();

			for (var i = 0; i < length; i++)
			{
				object val = null;
				// Rejected entries are skipped and equal values collapse, so for example inputs 1,
				// 1, 2 give a set of two.
				if (this.elementBinder.TryGetModelFromString(context, null, value[i], ref val))
					set.Add(val != null ? (T)val : default);
			}

			result = set;
			return true;
		}
	}
}

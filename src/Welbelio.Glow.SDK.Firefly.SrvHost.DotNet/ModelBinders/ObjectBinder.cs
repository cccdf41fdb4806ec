/*
 * Binds a string to object by converting only the first entry; returns false on empty input or a
 * failed conversion.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class ObjectBinder : ModelBinderBase<object>
	{
		public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			if (value.Count <= 0)
			{
				return false;
			}

			var val = value[0];
			object newVal;
			if (Welbelio.ConvertEx.SingleValueConvert(val, typeof(object), out newVal))
			{
				result = newVal;
				return true;
			}

			return false;
		}
	}
}

/*
 * Binds a string to T by JSON-deserializing it with the injected serializer, which must not be
 * null.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class JsonBinder<T> : ModelBinderBase<T>, IJsonBinder<T>
	{
		private readonly IInputFormatterJsonSerializer serializer;

		public JsonBinder(IInputFormatterJsonSerializer serializer)
		=> this.serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));

		public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
		{
			// Only the first entry is deserialized, and any exception from the serializer
			// propagates to the caller.
			if (value.Count <= 0)
			{
				return false;
			}
			result = this.serializer.Deserialize<T>(value[0]);
			return true;
		}
	}
}

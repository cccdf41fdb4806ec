/*
 * Binds a short from trimmed text using the current culture. Values outside -32768 to 32767, such
 * as 40000, fail and return false.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class Int16Binder : ModelBinderBase<short>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (short.TryParse(value.ToString()?.Trim()?.ToLowerInvariant(), out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

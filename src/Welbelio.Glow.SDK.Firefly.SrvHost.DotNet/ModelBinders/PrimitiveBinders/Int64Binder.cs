/*
 * Binds a long from trimmed text using long.TryParse with integer style, so fractional text such
 * as 1.5 fails and returns false.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class Int64Binder : ModelBinderBase<long>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (long.TryParse(value.ToString()?.Trim()?.ToLowerInvariant(), out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

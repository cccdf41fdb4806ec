/*
 * Binds a decimal from trimmed, lower-cased text using decimal.TryParse with the current culture,
 * so the decimal separator follows that culture.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class DecimalBinder : ModelBinderBase<decimal>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (decimal.TryParse(value.ToString()?.Trim()?.ToLowerInvariant(), out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

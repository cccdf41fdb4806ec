/*
 * Binds a ushort from trimmed text using the current culture. Only 0 to 65535 is accepted, so
 * negative text such as -1 fails.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class UInt16Binder : ModelBinderBase<ushort>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (ushort.TryParse(value.ToString()?.Trim()?.ToLowerInvariant(), out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

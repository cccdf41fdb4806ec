/*
 * Binds a byte from trimmed text using byte.TryParse with the current culture. Out-of-range values
 * such as 256 fail and return false.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class ByteBinder : ModelBinderBase<byte>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (byte.TryParse(value.ToString()?.Trim()?.ToLowerInvariant(), out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

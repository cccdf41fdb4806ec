/*
 * Binds a Guid using Guid.TryParse on the raw text, which accepts the standard formats with or
 * without braces. Failure returns false.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class GuidBinder : ModelBinderBase<Guid>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (!Guid.TryParse(value.ToString(), out var r))
      return false;

    result = r;
    return true;
  }
}

/*
 * Binds a Version using Version.TryParse on the raw text, which needs two to four numeric parts
 * such as "2.0". A single number fails.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class VersionBinder : ModelBinderBase<Version>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (!Version.TryParse(value.ToString(), out var r))
      return false;

    result = r;
    return true;
  }
}

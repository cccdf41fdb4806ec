/*
 * Binds a TimeSpan from trimmed, lower-cased text using TimeSpan.TryParse. For example,
 * "1.02:03:04" gives one day, two hours, three minutes and four seconds.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class TimeSpanBinder : ModelBinderBase<TimeSpan>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    if (TimeSpan.TryParse(value.ToString()?.Trim()?.ToLowerInvariant(), out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

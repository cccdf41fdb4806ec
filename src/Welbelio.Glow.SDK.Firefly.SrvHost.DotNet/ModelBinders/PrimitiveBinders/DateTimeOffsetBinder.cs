/*
 * Binds a DateTimeOffset by parsing trimmed text with the invariant culture while tolerating
 * whitespace. It returns false when parsing fails.
 */
using System.Globalization;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class DateTimeOffsetBinder : ModelBinderBase<DateTimeOffset>
{
  const DateTimeStyles dateTimeStyles = DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;

  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    // Text without an offset is treated as +00:00, and text with an offset is converted to UTC, so
    // a bound value always carries a zero offset.
    if (DateTimeOffset.TryParse(value.ToString()?.Trim() ?? string.Empty, CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

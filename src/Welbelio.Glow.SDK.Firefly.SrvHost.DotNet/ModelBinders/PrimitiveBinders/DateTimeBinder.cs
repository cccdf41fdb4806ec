/*
 * Binds a DateTime by parsing trimmed text with the invariant culture while tolerating whitespace.
 * It returns false when parsing fails.
 */
using System.Globalization;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class DateTimeBinder : ModelBinderBase<DateTime>
{
  const DateTimeStyles dateTimeStyles = DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;

  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    // Text without an offset is taken as UTC, and text with an offset is converted to UTC, so a
    // bound value always has Kind Utc.
    if (DateTime.TryParse(value.ToString()?.Trim() ?? string.Empty, CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

/*
 * Binds a DateOnly by parsing trimmed text with the invariant culture while tolerating extra
 * whitespace. Null text becomes an empty string, which fails to parse and returns false.
 */
using System.Globalization;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class DateOnlyBinder : ModelBinderBase<DateOnly>
{
  const DateTimeStyles dateTimeStyles = DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;

  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    // Only the whitespace flags are passed here, with no universal-time adjustment.
    if (DateOnly.TryParse(value.ToString()?.Trim() ?? string.Empty, CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite, out var r))
    {
      result = r;
      return true;
    }
    return false;
  }
}

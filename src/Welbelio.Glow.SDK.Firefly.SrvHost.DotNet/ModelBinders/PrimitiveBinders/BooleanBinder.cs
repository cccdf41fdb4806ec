/*
 * Binds a bool from request text after trimming and lower-casing it. It accepts whatever
 * bool.TryParse accepts, plus word pairs such as 1/0, yes/no, on/off, enabled/disabled and
 * active/inactive. Unrecognized text returns false and leaves result unset.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class BooleanBinder : ModelBinderBase<bool>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    var strValue = value.ToString()?.Trim()?.ToLowerInvariant(); ;

    if (bool.TryParse(strValue, out var r))
    {
      result = r;
      return true;
    }

    // In each pair the first word maps to true and the second to false. For example, "Off "
    // becomes "off" and binds false.
    if (strValue == "1" || strValue == "0")
    {
      result = strValue == "1";
      return true;
    }

    if (strValue == "true" || strValue == "false")
    {
      result = strValue == "true";
      return true;
    }

    if (strValue == "yes" || strValue == "no")
    {
      result = strValue == "yes";
      return true;
    }

    if (strValue == "on" || strValue == "off")
    {
      result = strValue == "on";
      return true;
    }

    if (strValue == "enabled" || strValue == "disabled")
    {
      result = strValue == "enabled";
      return true;
    }

    if (strValue == "enable" || strValue == "disable")
    {
      result = strValue == "enable";
      return true;
    }

    if (strValue == "active" || strValue == "inactive")
    {
      result = strValue == "active";
      return true;
    }

    if (strValue == "activate" || strValue == "deactivate")
    {
      result = strValue == "activate";
      return true;
    }

    if (strValue == "activated" || strValue == "deactivated")
    {
      result = strValue == "activated";
      return true;
    }

    // Empty or null input matches none of the pairs and falls through to here.
    return false;
  }
}

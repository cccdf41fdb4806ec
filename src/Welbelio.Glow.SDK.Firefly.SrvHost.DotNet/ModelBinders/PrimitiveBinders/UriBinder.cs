/*
 * Binds a Uri by constructing it from the raw text. Any exception from the constructor, such as
 * for relative or malformed input, returns false.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class UriBinder : ModelBinderBase<Uri>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    try
    {
      result = new Uri(value.ToString());
      return true;
    }
    catch
    {
      return false;
    }
  }
}

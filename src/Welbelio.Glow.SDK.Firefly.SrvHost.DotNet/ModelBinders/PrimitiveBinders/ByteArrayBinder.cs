namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class ByteArrayBinder : ModelBinderBase<byte[]>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    // Null becomes empty and decodes to a zero-length array; malformed Base64 makes this
    // return false.
    try
    {
      result = Convert.FromBase64String(value.ToString() ?? string.Empty);
    }
    catch (FormatException)
    {
      return false;
    }
    return true;
  }
}

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class ByteArrayBinder : ModelBinderBase<byte[]>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    // Null becomes empty and decodes to a zero-length array; malformed Base64 throws here instead
    // of returning false.
    result = Convert.FromBase64String(value.ToString() ?? string.Empty);
    return true;
  }
}

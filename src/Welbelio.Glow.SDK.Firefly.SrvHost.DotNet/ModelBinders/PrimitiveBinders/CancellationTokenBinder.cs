/*
 * Ignores the request text and always binds the action context's cancellation token, so this
 * parameter never fails to bind.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders;

internal sealed class CancellationTokenBinder : ModelBinderBase<CancellationToken>
{
  public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, Microsoft.Extensions.Primitives.StringValues value, ref object result)
  {
    result = context.CancellationToken;
    return true;
  }
}

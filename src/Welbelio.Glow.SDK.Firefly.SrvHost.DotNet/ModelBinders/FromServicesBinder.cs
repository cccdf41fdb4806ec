using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders;

/// <summary>
/// Injects a service, or the request's cancellation token, in place of request text.
/// </summary>
internal sealed class FromServicesBinder<T> : IModelBinderFromServices<T> where T : class
{
  public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object? result)
  {
    // A CancellationToken parameter always takes the context token, whatever T is.
    if (paramInfo.Type == typeof(CancellationToken))
    {
      result = context.CancellationToken;
    }
    else if (paramInfo.IsRequired)
    { // FromServices, if the param is Required, will assert if it's not found in the DI container
      result = context.Services.GetRequiredService<T>();
    }
    else
    { // FromServices, if the param is not Required, will not fail if it's not found in the DI container, and will return null
      result = context.Services.GetService<T>();
    }

    // Always reports success, even when an optional service was missing and result is null.
    return true;
  }
}

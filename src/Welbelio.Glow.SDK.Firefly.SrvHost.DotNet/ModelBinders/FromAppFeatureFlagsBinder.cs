/*
 * Binds a parameter to the app's feature flags of type T, taken from the action's service
 * provider. The incoming string value and parameter info are not read.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders;

internal sealed class FromAppFeatureFlagsBinder<T> : IModelBinderFromAppFeatureFlags<T> where T : class
{
  public bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object? result)
  {
    // GetRequiredService throws if no IAppFeatureFlagsService is registered. Otherwise the
    // service's TryGetValue outcome is returned unchanged, and its out value becomes result.
    bool rv = context.Services
      .GetRequiredService<IAppFeatureFlagsService>()
      .TryGetValue(out T? featureFlags);

    result = featureFlags;

    return rv;
  }
}

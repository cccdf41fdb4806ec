/*
 * Extends a feature flag with a typed value read per action context.
 */
namespace Welbelio.Glow.SDK.Firefly;

public interface IAppFeatureFlagResult<T> : IAppFeatureFlag
{
    public ValueTask<T?> GetValueAsync(IActionContext ctx);
}

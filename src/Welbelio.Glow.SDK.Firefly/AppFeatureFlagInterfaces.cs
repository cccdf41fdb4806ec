namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// A feature flag holding a Tin value and giving a Tout result for the current action.
/// </summary>
public interface IAppFeatureFlag<Tin, Tout> : IAppFeatureFlag
{
    ValueTask<Tout?> GetValueAsync(IActionContext? ctx);
}

/// <summary>
/// Marks the feature flags that can gate an action: their result can be read as on or off.
/// </summary>
public interface IAppFeatureFlagBoolContraint
{
}

/// <summary>
/// Marks a field or property to be filled from the service provider when the component is wired.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class AutowireAttribute : Attribute
{
    /// <summary>
    /// When true, a missing service fails the wiring instead of leaving the member unset.
    /// </summary>
    public bool Required { get; set; }

    /// <summary>
    /// Key of a keyed service; null resolves the unkeyed registration.
    /// </summary>
    public string? Key { get; set; }
}

/// <summary>
/// What a cache write does when the distributed cache cannot be written.
/// </summary>
public enum AppCacheOnWriteFailPolicy
{
    /// <summary>
    /// The value is still kept in the local cache before the failure is reported.
    /// </summary>
    AllowSilentSkipIfLargeSize,
}

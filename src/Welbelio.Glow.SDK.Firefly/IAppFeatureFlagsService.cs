namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Looks up declared application feature flags by type. Get throws when the type is not declared,
/// GetOrNull returns null, and TryGetValue reports success through its return value. The generic
/// overloads only require a class type and do not promise the IAppFeatureFlag check made by the
/// Type overloads.
/// </summary>
public interface IAppFeatureFlagsService
{
    /// <summary>
    /// Gets an instance of the specified application feature flag type.
    /// 
    /// If the specified application feature flag type has not been declared as a feature flag, an exception is raised.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown if AppFeatureFlagType is <see langword="null"/></exception>
    /// <exception cref="ArgumentException">Thrown if AppFeatureFlagType does not derive from <see cref="IAppFeatureFlag"/></exception>
    IAppFeatureFlag Get(Type AppFeatureFlagType);


    /// <summary>
    /// Gets an instance of the specified application feature flag type.
    /// 
    /// If the specified application feature flag type has not been declared as a feature flag, null is returned.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown if AppFeatureFlagType is <see langword="null"/></exception>
    /// <exception cref="ArgumentException">Thrown if AppFeatureFlagType does not derive from <see cref="IAppFeatureFlag"/></exception>
    IAppFeatureFlag GetOrNull(Type AppFeatureFlagType);


    /// <summary>
    /// Tries to get an instance of the specified application feature flag type.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown if AppFeatureFlagType is <see langword="null"/></exception>
    /// <exception cref="ArgumentException">Thrown if AppFeatureFlagType does not derive from <see cref="IAppFeatureFlag"/></exception>
    bool TryGetValue(Type AppFeatureFlagType, out IAppFeatureFlag value);


    /// <summary>
    /// Gets an instance of the specified application feature flag type.
    /// 
    /// If the specified application feature flag type has not been declared as a feature flag, an exception is raised.
    /// </summary>
    TAppFeatureFlag Get<TAppFeatureFlag>() where TAppFeatureFlag : class;


    /// <summary>
    /// Gets an instance of the specified application feature flag type.
    /// 
    /// If the specified application feature flag type has not been declared as a feature flag, null is returned.
    /// </summary>
    TAppFeatureFlag GetOrNull<TAppFeatureFlag>() where TAppFeatureFlag : class;


    /// <summary>
    /// Tries to get an instance of the specified application feature flag type.
    /// </summary>
    bool TryGetValue<TAppFeatureFlag>(out TAppFeatureFlag? value) where TAppFeatureFlag : class;
}

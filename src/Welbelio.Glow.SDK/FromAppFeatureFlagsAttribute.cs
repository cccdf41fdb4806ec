using System;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Flags a parameter to be filled with the application feature flags
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromAppFeatureFlagsAttribute : Attribute
{
	/// <summary>
	/// Whether the feature flags are required (defaults to true)
	/// </summary>
	public bool Required { get; set; } = true;
} // FromAppFeatureFlagsAttribute


/// <summary>
/// Flags a parameter to be filled with a specific feature flag
/// </summary>
/// <typeparam name="T">The feature flag definition type.</typeparam>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromAppFeatureFlagAttribute<T> : FromAppFeatureFlagAttribute
	where T : IAppFeatureFlag
{
	/// <summary>
	/// Creates an instance of the attribute
	/// </summary>
	public FromAppFeatureFlagAttribute() : base(typeof(T))
	{ }
} // FromAppFeatureFlagAttribute

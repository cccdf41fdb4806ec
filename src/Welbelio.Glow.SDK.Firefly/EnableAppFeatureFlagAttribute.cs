/*
 * Assembly-level attributes that name feature flag types and module types by Type. Each
 * non-generic form stores the Type it is given. Its generic subclass passes typeof of its type
 * argument, so [X<T>] and [X(typeof(T))] store the same value.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Only one non-generic instance is allowed per assembly, and it accepts any Type.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
public class EnableAppFeatureFlagAttribute : Attribute
{
	public Type AppFeatureFlag;

	public EnableAppFeatureFlagAttribute(Type AppFeatureFlag)
	{
		this.AppFeatureFlag = AppFeatureFlag;
	}
}

/// <summary>
/// Unlike the base, this form requires T to implement IAppFeatureFlag, which the compiler checks,
/// and it may repeat.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class EnableAppFeatureFlagAttribute<T> : EnableAppFeatureFlagAttribute where T : IAppFeatureFlag
{
	public EnableAppFeatureFlagAttribute() : base(typeof(T))
	{
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class AppFeatureFlagModuleVersionSelectorAttribute : Attribute
{
	public Type ModuleType;

	public AppFeatureFlagModuleVersionSelectorAttribute(Type ModuleType)
	{
		this.ModuleType = ModuleType;
	}
}

/// <summary>
/// There is no constraint on TModule, so any type can be named.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class AppFeatureFlagModuleVersionSelectorAttribute<TModule> : AppFeatureFlagModuleVersionSelectorAttribute
{
	public AppFeatureFlagModuleVersionSelectorAttribute() : base(typeof(TModule))
	{
	}
}

/*
 * Attributes that describe typed feature flags on a class. A shared abstract base holds the
 * display and placement metadata: title, description, scope, category, group and order. One
 * subclass per value kind adds its default value and, for numbers, bounds. Each may appear once
 * per class and is not seen on derived classes. The types only carry data written in the attribute
 * syntax; every constructor requires the title, and the other base values are set as named
 * arguments.
 */
using System;
using System.ComponentModel;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Hidden from editor completion so only the concrete subclasses are offered; being abstract, it
/// cannot be applied by itself.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public abstract class AppFeatureFlagBaseParametersAttribute : Attribute
{
	public string Title { get; set; }
	public string Description { get; set; }
	public GlowAppScope Scope { get; set; }
	public string Category { get; set; }
	public string Group { get; set; }
	public int Order { get; set; }

	/// <summary>
	/// Protected, so only subclasses call it; every subclass constructor forwards its Title
	/// argument here.
	/// </summary>
	protected AppFeatureFlagBaseParametersAttribute(string Title)
	{
		this.Title = Title;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagIntAttribute : AppFeatureFlagBaseParametersAttribute
{
	public int DefaultValue { get; set; }
	/// <summary>
	/// Min and Max default to the full int range, so the two-argument constructor leaves the value
	/// unbounded; all values are stored as given, without checking DefaultValue against Min and
	/// Max.
	/// </summary>
	public int Min { get; set; } = int.MinValue;
	public int Max { get; set; } = int.MaxValue;

	public AppFeatureFlagIntAttribute(string Title, int DefaultValue) : base(Title)
	{
		this.DefaultValue = DefaultValue;
	}

	public AppFeatureFlagIntAttribute(string Title, int DefaultValue, int Min, int Max) : base(Title)
	{
		this.DefaultValue = DefaultValue;
		this.Min = Min;
		this.Max = Max;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagBoolAttribute : AppFeatureFlagBaseParametersAttribute
{
	public bool DefaultValue { get; set; }

	public AppFeatureFlagBoolAttribute(string Title, bool DefaultValue) : base(Title)
	{
		this.DefaultValue = DefaultValue;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagFloatAttribute : AppFeatureFlagBaseParametersAttribute
{
	public float DefaultValue { get; set; }
	/// <summary>
	/// Infinite defaults mean no bound unless the four-argument constructor or a named argument
	/// sets one; for example, Min = 0f alone keeps the upper end open.
	/// </summary>
	public float Min { get; set; } = float.NegativeInfinity;
	public float Max { get; set; } = float.PositiveInfinity;

	public AppFeatureFlagFloatAttribute(string Title, float DefaultValue) : base(Title)
	{
		this.DefaultValue = DefaultValue;
	}

	public AppFeatureFlagFloatAttribute(string Title, float DefaultValue, float Min, float Max) : base(Title)
	{
		this.DefaultValue = DefaultValue;
		this.Min = Min;
		this.Max = Max;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagStringAttribute : AppFeatureFlagBaseParametersAttribute
{
	public string DefaultValue { get; set; }
	/// <summary>
	/// Not set by the constructor, so it stays 0 unless given as a named argument.
	/// </summary>
	public int Lines { get; set; }

	public AppFeatureFlagStringAttribute(string Title, string DefaultValue) : base(Title)
	{
		this.DefaultValue = DefaultValue;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagIPAddressAttribute : AppFeatureFlagBaseParametersAttribute
{
	public string DefaultValue { get; set; }

	public AppFeatureFlagIPAddressAttribute(string Title, string DefaultValue) : base(Title)
	{
		this.DefaultValue = DefaultValue;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagJsonAttribute : AppFeatureFlagBaseParametersAttribute
{
	public string DefaultValue { get; set; }

	public AppFeatureFlagJsonAttribute(string Title, string DefaultValue) : base(Title)
	{
		this.DefaultValue = DefaultValue;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagPercentageAttribute : AppFeatureFlagBaseParametersAttribute
{
	/// <summary>
	/// Stored as passed with no range check here, so 150 or -5 would be kept as is.
	/// </summary>
	public int EnabledForPercentage { get; set; }

	public AppFeatureFlagPercentageAttribute(string Title, int EnabledForPercentage) : base(Title)
	{
		this.EnabledForPercentage = EnabledForPercentage;
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public class AppFeatureFlagTriggerAttribute : AppFeatureFlagBaseParametersAttribute
{
	/// <summary>
	/// Carries only the base metadata, with no default value.
	/// </summary>
	public AppFeatureFlagTriggerAttribute(string Title) : base(Title) { }
}

/*
 * Two switch attributes, one to skip model validations and one to ignore their errors. Applying
 * either without arguments stores true, the bool constructor allows an explicit false, and neither
 * is inherited.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property, Inherited = false)]
public class SkipModelValidationsAttribute : Attribute
{
	public bool SkipValidations = true;

	public SkipModelValidationsAttribute()
	{
	}

	public SkipModelValidationsAttribute(bool SkipValidations)
	{
		this.SkipValidations = SkipValidations;
	}
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = false)]
public class IgnoreModelValidationErrorsAttribute : Attribute
{
	public bool IgnoreValidations = true;

	public IgnoreModelValidationErrorsAttribute()
	{
	}

	public IgnoreModelValidationErrorsAttribute(bool IngoreValidations)
	{
		this.IgnoreValidations = IngoreValidations;
	}
}

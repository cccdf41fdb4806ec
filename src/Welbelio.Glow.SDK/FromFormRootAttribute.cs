using System;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Indicates that a parameter should be bound from the root of the request's form.
/// </summary>
/// <remarks>
/// Apply this attribute to an action parameter to bind from the root of the form, so that the form fields are mapped directly to
/// the parameter without specifying a field name.
/// </remarks>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromFormRootAttribute : FromFormAttribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="FromFormRootAttribute"/> class.
	/// </summary>
	public FromFormRootAttribute() =>
		BindOnRoot = true;
} // FromFormRootAttribute

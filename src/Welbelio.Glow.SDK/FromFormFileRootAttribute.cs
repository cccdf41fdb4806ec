using System;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Indicates that a parameter should be bound from the root of the request's form files.
/// </summary>
/// <remarks>
/// Apply this attribute to an action parameter to bind from the root of the form files, so that the form files are mapped directly to
/// the parameter without specifying a field name.
/// </remarks>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromFormFileRootAttribute : FromFormFileAttribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="FromFormFileRootAttribute"/> class.
	/// </summary>
	public FromFormFileRootAttribute() =>
		BindOnRoot = true;
} // FromFormFileRootAttribute

using System;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// On a model type: every property below it is validated, not only those marked ValidateObject.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
public class EnableDeepValidationAttribute : Attribute
{
}

/// <summary>
/// On a property: the object it holds is validated as well.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class ValidateObjectAttribute : Attribute
{
}

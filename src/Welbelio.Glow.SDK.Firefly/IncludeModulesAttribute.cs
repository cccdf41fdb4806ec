/*
 * Stores a Type on an assembly or class, and may repeat; the readonly field is set only by the
 * constructor.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class IncludeModulesAttribute : Attribute
{
	public readonly Type AssemblyTypes;

	public IncludeModulesAttribute(Type assemblyTypes)
	{
		AssemblyTypes = assemblyTypes;
	}
}

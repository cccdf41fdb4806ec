/*
 * Gives a class any number of string aliases, one per attribute, not inherited by subclasses.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class ModuleAliasAttribute : Attribute
{
	public string Alias;

	public ModuleAliasAttribute(string Alias)
	{
		this.Alias = Alias;
	}
}

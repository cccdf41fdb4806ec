/*
 * Registers route paths at assembly level, one attribute per path, any number per assembly.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class DynamicRoutingRuleAttribute : Attribute
{
	public string Path;

	public DynamicRoutingRuleAttribute(string path)
	{
		Path = path;
	}
}

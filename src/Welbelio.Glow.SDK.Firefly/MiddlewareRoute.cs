/*
 * Attaches route paths to a class, one attribute per path, and names middleware Types at assembly
 * level, one per attribute. Both attributes may repeat.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class MiddlewareRouteAttribute : Attribute
{
	public string Path;

	public MiddlewareRouteAttribute(string path)
	{
		Path = path;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class EnableMiddlewareRoutesAttribute : Attribute
{
	public Type Middleware;

	public EnableMiddlewareRoutesAttribute(Type Middleware)
	{
		this.Middleware = Middleware;
	}
}

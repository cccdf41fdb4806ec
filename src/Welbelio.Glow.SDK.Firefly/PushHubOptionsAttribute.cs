/*
 * Method-level options with two flags that both default to true and change only through named
 * arguments.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
public class PushHubOptionsAttribute : Attribute
{
	public bool RestrictToService = true;
	public bool RequiresRegistration = true;

	public PushHubOptionsAttribute()
	{
	}
}

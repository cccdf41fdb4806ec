/*
 * Marker with no data for a method, once per method, not inherited by overrides.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
public class IsUpgradableConnectionAttribute : Attribute
{
}

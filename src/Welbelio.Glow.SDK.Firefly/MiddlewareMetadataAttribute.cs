/*
 * Marker with no data for classes or methods; it also implements IMiddlewareMetadata, so it can be
 * found by that interface.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = false)]
public class MiddlewareMetadataAttribute : Attribute, IMiddlewareMetadata
{
	public MiddlewareMetadataAttribute()
	{
	}
}

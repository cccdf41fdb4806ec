/*
 * Two markers for static file serving: one flags an assembly or class, the other names a fallback
 * file and the status code to send with it.
 */
using System;
using System.Net;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, Inherited = true)]
public class IsStaticFileServiceAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
public class ResourceNotFoundFallbackPolicyAttribute : Attribute
{
	public string FilePath;
	/// <summary>
	/// Defaults to 404 with the one-argument constructor; the second constructor overrides it, so
	/// HttpStatusCode.OK sends 200.
	/// </summary>
	public HttpStatusCode ResponseCode = HttpStatusCode.NotFound;

	public ResourceNotFoundFallbackPolicyAttribute(string FilePath)
	{
		this.FilePath = FilePath;
	}
	public ResourceNotFoundFallbackPolicyAttribute(string FilePath, HttpStatusCode ResponseCode)
	{
		this.FilePath = FilePath;
		this.ResponseCode = ResponseCode;
	}
}

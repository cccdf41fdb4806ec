/*
 * Declares named CORS policies at assembly level, any number per assembly. Unset fields keep
 * permissive defaults: every origin and header, any method, credentials on and an 86400-second
 * (24-hour) max age.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = true)]
public class CORS_PolicyAttribute : Attribute
{
	public string PolicyName;
	public string[] Origins = ["*"];
	public Methods? Methods = Welbelio.Glow.SDK.Methods.Any;
	public string[] Headers = ["*"];
	public string[] ExposedHeaders;
	public TimeSpan? MaxAge = TimeSpan.FromSeconds(86400);
	public bool? Credentials = true;

	public CORS_PolicyAttribute(string PolicyName)
	{
		this.PolicyName = PolicyName;
	}
	/// <summary>
	/// A call with only the name binds to the first constructor rather than this one with an empty
	/// array, so Origins stays ["*"].
	/// </summary>
	public CORS_PolicyAttribute(string PolicyName, params string[] Origins)
	{
		this.PolicyName = PolicyName;
		this.Origins = Origins;
	}
}

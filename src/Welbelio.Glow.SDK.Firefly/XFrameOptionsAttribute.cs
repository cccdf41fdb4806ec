using System;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// The X-Frame-Options header Prism sends with the responses of an action, of a module's actions
/// or of the whole service (the nearest one wins). AllowFromDomain is the domain of AllowFrom.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class XFrameOptionsAttribute : Attribute
{
	public XFrameOptions Option;
	public string AllowFromDomain;

	public XFrameOptionsAttribute(XFrameOptions Option)
	{
		this.Option = Option;
	}

	public XFrameOptionsAttribute(XFrameOptions Option, string AllowFromDomain)
	{
		this.Option = Option;
		this.AllowFromDomain = AllowFromDomain;
	}
}

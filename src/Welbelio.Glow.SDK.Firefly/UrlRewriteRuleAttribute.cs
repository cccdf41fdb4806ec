/*
 * Declares URL rewrite rules at assembly level as From and To string pairs, any number per
 * assembly.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class UrlRewriteRuleAttribute : Attribute
{
	public string From { get; set; }
	public string To { get; set; }

	public UrlRewriteRuleAttribute(string From, string To)
	{
		this.From = From;
		this.To = To;
	}
}

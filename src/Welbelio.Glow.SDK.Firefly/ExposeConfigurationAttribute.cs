/*
 * Exposes configuration sections at assembly level, any number per assembly. Each constructor adds
 * one more of SectionName, DisplayName and Description, and IsSensitive can only be set as a named
 * argument, defaulting to false.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class ExposeConfigurationAttribute : Attribute
{
	public string SectionName;
	public bool IsSensitive;
	public string DisplayName;
	public string Description;

	public ExposeConfigurationAttribute(string SectionName)
	{
		this.SectionName = SectionName;
	}

	public ExposeConfigurationAttribute(string SectionName, string DisplayName)
	{
		this.SectionName = SectionName;
		this.DisplayName = DisplayName;
	}

	public ExposeConfigurationAttribute(string SectionName, string DisplayName, string Description)
	{
		this.SectionName = SectionName;
		this.DisplayName = DisplayName;
		this.Description = Description;
	}
}

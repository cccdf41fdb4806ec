/*
 * Marks a property or field as bound to a configuration section, once per member. The constructors
 * fill in the section name and then the two flags in a fixed order, and AllowNull can only be set
 * as a named argument.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public class ConfigurationAttribute : Attribute
{
	public string SectionName;
	public bool IsSensitive;
	public bool RegisterInServices;
	public bool AllowNull;

	/// <summary>
	/// Leaves SectionName null and all flags false.
	/// </summary>
	public ConfigurationAttribute()
	{
	}

	public ConfigurationAttribute(string SectionName)
	{
		this.SectionName = SectionName;
	}
	public ConfigurationAttribute(string SectionName, bool RegisterInServices)
	{
		this.SectionName = SectionName;
		this.RegisterInServices = RegisterInServices;
	}
	public ConfigurationAttribute(string SectionName, bool RegisterInServices, bool IsSensitive)
	{
		this.SectionName = SectionName;
		this.RegisterInServices = RegisterInServices;
		this.IsSensitive = IsSensitive;
	}
}

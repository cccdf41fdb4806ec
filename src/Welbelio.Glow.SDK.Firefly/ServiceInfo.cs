/*
 * Names a service and its groups on an assembly or class. The name may appear once and, with
 * Inherited left at its default, is seen on subclasses. The group and group-exclude attributes
 * repeat, hold one group string each, and are not inherited.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = false)]
public class ServiceNameAttribute : Attribute
{
	public string ServiceName;

	public ServiceNameAttribute(string ServiceName)
	{
		this.ServiceName = ServiceName;
	}
}

[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class ServiceGroupAttribute : Attribute
{
	public string ServiceGroup;

	public ServiceGroupAttribute(string ServiceGroup)
	{
		this.ServiceGroup = ServiceGroup;
	}
}

[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public class ServiceGroupExcludeAttribute : Attribute
{
	public string ServiceGroup;

	public ServiceGroupExcludeAttribute(string ServiceGroup)
	{
		this.ServiceGroup = ServiceGroup;
	}
}

/*
 * Assembly-level, repeatable rate limit policies. An abstract base holds the policy name,
 * enforcement mode and partition key sources. Three subclasses add fixed window, sliding window or
 * concurrency limits as plain ints, and a separate single attribute names a policy for static
 * files.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Has no AttributeUsage of its own; each subclass declares its usage. The constructor does not set
/// Mode or PartitionKeySources, so they hold the enum's zero value unless given as named arguments.
/// </summary>
public abstract class RateLimitPolicyAttribute : Attribute
{
	public string PolicyName;

	public RateLimitEnforcementModes Mode { get; set; }
	public RateLimitPartitionKeySources PartitionKeySources { get; set; }

	public RateLimitPolicyAttribute(string PolicyName)
	{
		this.PolicyName = PolicyName;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = true)]
public class FixedWindowRateLimitPolicyAttribute : RateLimitPolicyAttribute
{
	public int Window { get; set; }
	public int PermitLimit { get; set; }
	public int QueueLimit { get; set; }

	public FixedWindowRateLimitPolicyAttribute(string PolicyName, int Window, int PermitLimit, int QueueLimit) : base(PolicyName)
	{
		this.Window = Window;
		this.PermitLimit = PermitLimit;
		this.QueueLimit = QueueLimit;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = true)]
public class SlidingWindowRateLimitPolicyAttribute : RateLimitPolicyAttribute
{
	public int Window { get; set; }
	public int PermitLimit { get; set; }
	public int QueueLimit { get; set; }
	public int SegmentsPerWindow { get; set; }

	/// <summary>
	/// The argument order differs from the declaration order: ("p", 60, 6, 100, 10) gives Window
	/// 60, SegmentsPerWindow 6, PermitLimit 100 and QueueLimit 10.
	/// </summary>
	public SlidingWindowRateLimitPolicyAttribute(string PolicyName, int Window, int SegmentsPerWindow, int PermitLimit, int QueueLimit) : base(PolicyName)
	{
		this.Window = Window;
		this.SegmentsPerWindow = SegmentsPerWindow;
		this.PermitLimit = PermitLimit;
		this.QueueLimit = QueueLimit;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = true)]
public class ConcurrencyRateLimitPolicyAttribute : RateLimitPolicyAttribute
{
	/// <summary>
	/// Holds only permit and queue limits, with no window.
	/// </summary>
	public int PermitLimit { get; set; }
	public int QueueLimit { get; set; }

	public ConcurrencyRateLimitPolicyAttribute(string PolicyName, int PermitLimit, int QueueLimit) : base(PolicyName)
	{
		this.PermitLimit = PermitLimit;
		this.QueueLimit = QueueLimit;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
public class EnableStaticFileRateLimitAttribute : Attribute
{
	/// <summary>
	/// Stores a policy name string, once per assembly.
	/// </summary>
	public string Policy;

	public EnableStaticFileRateLimitAttribute(string Policy)
	{
		this.Policy = Policy;
	}
}

/*
 * Two enums; the service states step by 100, from Starting at 0 to Stopping at 300.
 */
namespace Welbelio.Glow.SDK.Firefly;

public enum XFrameOptions
{
	Deny,
	SameOrigin,
	AllowFrom,
	AllowAll
}

public enum FireflyServiceStates
{
	Starting = 0,
	Running = 100,
	Holding = 200,
	Stopping = 300,
}

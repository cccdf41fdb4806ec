/*
 * Healthy is 0 and Unhealthy is 1, so the default value is Healthy.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Firefly;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum ServiceHealthStatus
	{
	Healthy		= 0,
	Unhealthy	= 1,
	};

/*
 * Reports whether a service is deployed, deploying or not found.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Firefly;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum ServiceDeploymentStatus
	{
	Deployed	= 0,
	Deploying	= 1,
	NotFound	= 2,
	};

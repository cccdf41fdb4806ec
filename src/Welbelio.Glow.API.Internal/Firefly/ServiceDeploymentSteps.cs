/*
 * Lists the deployment steps in numeric order, from Idle (0) through Starting_New_Service (5).
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Firefly;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum ServiceDeploymentSteps
	{
	Idle					= 0,
	Initializing			= 1,
	Copying_Old_Files		= 2,
	Syncing_Files 			= 3,
	Stopping_Old_Service 	= 4,
	Starting_New_Service 	= 5,
	};

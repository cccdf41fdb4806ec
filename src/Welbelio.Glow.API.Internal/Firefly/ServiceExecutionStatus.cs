/*
 * Lists a service's run states, Starting (0) through Error (5).
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Firefly;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum ServiceExecutionStatus
	{
	Starting	= 0,
	Running 	= 1,
	Hold		= 2,
	Stopping	= 3,
	Stopped		= 4,
	Error		= 5,
	};

/*
 * Logging options for Firefly as a UInt32 flag set; only None exists.
 */
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Firefly;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum LoggingFlags : UInt32
	{
	None		= 0,
	}

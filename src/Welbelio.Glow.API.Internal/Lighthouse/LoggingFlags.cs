/*
 * Logging options for Lighthouse as an int flag set; only None exists.
 */
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum LoggingFlags
	{
	None		= 0,
	}

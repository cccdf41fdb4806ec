using System;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse;

/// <summary>
/// Backed by Int16, so at most 16 bits are available; 1 &lt;&lt; 6 is the highest used so far.
/// </summary>
[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum LogEntryFlags : Int16
	{
	None			= 0,

	Enrichment		= 1 << 0,
	Ephemeral		= 1 << 1,
	ClientSide		= 1 << 2,
	HasProperties	= 1 << 3,
	HasTraceData	= 1 << 4,
	/// <summary>
	/// log entries that do not have a RayLog ObjectId (LogEntry.ObjectID == ObjectId.Unknown)
	/// </summary>
	IsOrphan		= 1 << 5,
	IsConsoleLog	= 1 << 6,
	Internal		= 1 << 7,
	}

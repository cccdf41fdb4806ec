using System;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse;

/// <summary>
/// Bits 2 to 6 record which components contributed logs to this RayLog.
/// </summary>
[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum RayLogFlags
	{
	None							= 0,

	IsNew 							= 1 << 0,
	IsMark 							= 1 << 1,
	HasLogsFromFirefly 				= 1 << 2,
	HasLogsFromPrism 				= 1 << 3,
	HasLogsFromKaleidoscope 		= 1 << 4,
	HasLogsFromLighthouse 			= 1 << 5,
	HasLogsFromClient	 			= 1 << 6,
	/// <summary>
	/// RayLogs that were not previously announsed
	/// </summary>
	IsOrphan 						= 1 << 7,
	/// <summary>
	/// Set on every ray row the log writer creates itself from incoming entries.
	/// </summary>
	IsRaw 							= 1 << 8,
	/// <summary>
	/// The ray's TimestampTicks in this update is meant to be applied.
	/// </summary>
	HasTimestampTicks 				= 1 << 9,
	/// <summary>
	/// Rays from an unknown source whose entries are flagged Internal.
	/// </summary>
	Internal 						= 1 << 10,
	}

/*
 * Service list request: service names, option flags, a metrics count and an optional date range.
 * StartDate and EndDate are nullable, so either end of the range can be left as nil. The flag
 * members are independent bits.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("Services")]
	public string[] Services { get; set; } = default!;


	[global::MessagePack.Key("Flags")]
	public Request.eFlags Flags { get; set; } = default!;


	[global::MessagePack.Key("MetricsCount")]
	public int MetricsCount { get; set; } = default!;


	[global::MessagePack.Key("StartDate")]
	public DateTime? StartDate { get; set; } = default!;


	[global::MessagePack.Key("EndDate")]
	public DateTime? EndDate { get; set; } = default!;


	[global::System.Flags]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0,
		/// <summary>
		/// Each member is a separate bit. GetServiceMetrics | GetRuntimeServices is 1 | 4 = 5, and
		/// testing 5 with (Flags &amp; GetServiceGroups) gives 0, so that option is off.
		/// </summary>
		GetServiceMetrics = 1,
		GetServiceGroups = 1 << 1,
		GetRuntimeServices = 1 << 2,
	}
}

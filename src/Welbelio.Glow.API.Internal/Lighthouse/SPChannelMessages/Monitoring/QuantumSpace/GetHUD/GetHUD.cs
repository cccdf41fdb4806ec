/*
 * MessagePack shapes for one quantum space's summary. A request names the space by a non-nullable
 * long plus a flag set. The response aggregates it: percentile gauges, ulong totals for requests,
 * status codes and network traffic, int counts of fireflies, prisms, services and incidents, and
 * ulong log counts by level. Every key is a string, so the fields travel as a map by name.
 */
using Welbelio.Glow.API.Internal;
using System;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHUD;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[Key("QuantumSpace")]
	public long QuantumSpace { get; set; }
	/// <summary>
	/// The only named value is None, so in practice the flags are 0; any other bit has no named
	/// meaning yet.
	/// </summary>
	[Key("Flags")]
	public eFlags Flags { get; set; }

	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0
	}
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	[Key("Timestamp")]
	public DateTime Timestamp { get; set; }
	[Key("IsDisabled")]
	public bool IsDisabled { get; set; }
	/// <summary>
	/// The gauges are percentile sets (float for ratios, uint for megabytes) rather than single
	/// readings like those in EntityDescriptor.
	/// </summary>
	[Key("Health")]
	public MetricsPercentiles1<float> Health { get; set; }
	[Key("CPU_Usage")]
	public MetricsPercentiles1<float> CPU_Usage { get; set; }
	[Key("Memory_Usage")]
	public MetricsPercentiles1<float> Memory_Usage { get; set; }
	[Key("MemoryUsed_MB")]
	public MetricsPercentiles1<uint> MemoryUsed_MB { get; set; }
	/// <summary>
	/// A single uint total placed beside the MemoryUsed_MB percentile set above, so the two carry
	/// the same unit in different forms.
	/// </summary>
	[Key("MemoryUsedTotal_MB")]
	public uint MemoryUsedTotal_MB { get; set; }
	[Key("Disk_Free")]
	public MetricsPercentiles1<float> Disk_Free { get; set; }
	[Key("Disk_Usage")]
	public MetricsPercentiles1<float> Disk_Usage { get; set; }
	/// <summary>
	/// The counters widen to ulong here, against uint in EntityDescriptor and ServiceData, so
	/// totals larger than uint.MaxValue (4,294,967,295) still fit.
	/// </summary>
	[Key("RequestCount")]
	public ulong RequestCount { get; set; }
	[Key("IncomingRequestCount")]
	public ulong IncomingRequestCount { get; set; }
	[Key("ConnectedClients")]
	public ulong ConnectedClients { get; set; }
	[Key("ConnectedPushHubClients")]
	public ulong ConnectedPushHubClients { get; set; }
	[Key("RequestDuration")]
	public MetricsPercentiles1<uint> RequestDuration { get; set; }
	[Key("ResponseStatusCodes_000")]
	public ulong ResponseStatusCodes_000 { get; set; }
	[Key("ResponseStatusCodes_2xx")]
	public ulong ResponseStatusCodes_2xx { get; set; }
	[Key("ResponseStatusCodes_4xx")]
	public ulong ResponseStatusCodes_4xx { get; set; }
	[Key("ResponseStatusCodes_5xx")]
	public ulong ResponseStatusCodes_5xx { get; set; }
	[Key("DBQueryDuration")]
	public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
	[Key("NetworkTx")]
	public ulong NetworkTx { get; set; }
	[Key("NetworkRx")]
	public ulong NetworkRx { get; set; }
	/// <summary>
	/// SDK.EntityTypes is qualified through the SDK namespace because the property shares the
	/// enum's name.
	/// </summary>
	[Key("EntityTypes")]
	public SDK.EntityTypes EntityTypes { get; set; }
	[Key("FireflyCount")]
	public int FireflyCount { get; set; }
	[Key("PrismCount")]
	public int PrismCount { get; set; }
	[Key("ServiceCount")]
	public int ServiceCount { get; set; }
	[Key("IncidentsCount")]
	public int IncidentsCount { get; set; }
	/// <summary>
	/// The three log counters are ulong, while GetLogGraph's buckets use int for the same levels.
	/// </summary>
	[Key("Logs_Information")]
	public ulong Logs_Information { get; set; }
	[Key("Logs_Warnings")]
	public ulong Logs_Warnings { get; set; }
	[Key("Logs_Errors")]
	public ulong Logs_Errors { get; set; }
}

/*
 * MessagePack shapes for health history across quantum spaces. A request lists the space ids, a
 * flag set, a data point count and an optional date range. The response returns QSpaceMetricsData
 * samples in two forms: a flat Metrics list and a dictionary of lists keyed by space id. Each
 * sample uses integer keys, so it serializes as a compact array.
 */
using Welbelio.Glow.API.Internal;
using System;
using System.Collections.Generic;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[Key("QuantumSpaces")]
	public long[] QuantumSpaces { get; set; } = null!;
	[Key("Flags")]
	public eFlags Flags { get; set; }
	/// <summary>
	/// An int with no range check in this type, so zero or negative values reach the receiver
	/// unchanged.
	/// </summary>
	[Key("DataPoints")]
	public int DataPoints { get; set; }
	/// <summary>
	/// Both dates are nullable, so either end of the range can be left open and sent as nil.
	/// </summary>
	[Key("StartDate")]
	public DateTime? StartDate { get; set; }
	[Key("EndDate")]
	public DateTime? EndDate { get; set; }

	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0
	}
}

/// <summary>
/// The integer keys 0 through 20 are array positions on the wire. Adding a field must use key 21,
/// because reusing or shifting a number misaligns every later field for existing peers.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class QSpaceMetricsData : SafeType
{
	[Key(0)]
	public SDK.EntityTypes EntityTypes { get; set; }
	[Key(1)]
	public DateTime Timestamp { get; set; }
	[Key(2)]
	public MetricsPercentiles1<float> Health { get; set; }
	[Key(3)]
	public MetricsPercentiles1<float> CPU_Usage { get; set; }
	[Key(4)]
	public MetricsPercentiles1<float> Memory_Usage { get; set; }
	[Key(5)]
	public MetricsPercentiles1<uint> MemoryUsed_MB { get; set; }
	[Key(6)]
	public MetricsPercentiles1<float> Disk_Free { get; set; }
	[Key(7)]
	public MetricsPercentiles1<float> Disk_Usage { get; set; }
	[Key(8)]
	public ulong RequestCount { get; set; }
	/// <summary>
	/// This sample also counts blocked requests, a field that the GetHUD response lacks.
	/// </summary>
	[Key(9)]
	public ulong BlockedRequestCount { get; set; }
	[Key(10)]
	public ulong IncomingRequestCount { get; set; }
	[Key(11)]
	public MetricsPercentiles1<uint> RequestDuration { get; set; }
	[Key(12)]
	public ulong ResponseStatusCodes_000 { get; set; }
	[Key(13)]
	public ulong ResponseStatusCodes_2xx { get; set; }
	[Key(14)]
	public ulong ResponseStatusCodes_4xx { get; set; }
	[Key(15)]
	public ulong ResponseStatusCodes_5xx { get; set; }
	[Key(16)]
	public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
	[Key(17)]
	public ulong NetworkTx { get; set; }
	[Key(18)]
	public ulong NetworkRx { get; set; }
	[Key(19)]
	public ulong ConnectedClients { get; set; }
	[Key(20)]
	public ulong ConnectedPushHubClients { get; set; }
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	[Key("Metrics")]
	public List<QSpaceMetricsData> Metrics { get; set; } = null!;
	/// <summary>
	/// The long keys serialize as MessagePack integers. This dictionary is a second container
	/// beside Metrics, and both stay null unless assigned.
	/// </summary>
	[Key("QuantumSpaces")]
	public Dictionary<long, List<QSpaceMetricsData>> QuantumSpaces { get; set; } = null!;
}

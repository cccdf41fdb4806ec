/*
 * MessagePack shapes for a health query over entities. A request filters by arrays of entity types
 * and ids, holds a flag set and may pin one quantum space. The response returns a list of
 * EntityDescriptor records, one per entity. Each record carries that entity's own gauges and
 * counters plus a dictionary of per-service ServiceData samples. Two key styles are in use: the
 * descriptors and the messages use string keys, so they serialize as maps by name, while
 * ServiceData uses integer keys and serializes as a positional array.
 */
using Welbelio.Glow.API.Internal;
using System;
using System.Collections.Generic;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	/// <summary>
	/// Both filters are arrays whose `= null!` leaves them null until set; a null array is sent as
	/// nil, which the receiver sees as a different value from an empty array.
	/// </summary>
	[Key("EntityTypes")]
	public string[] EntityTypes { get; set; } = null!;
	[Key("EntityIds")]
	public string[] EntityIds { get; set; } = null!;
	[Key("Flags")]
	public eFlags Flags { get; set; }
	/// <summary>
	/// Nullable, so a request can leave the quantum space unset, which goes out as nil; the doc
	/// comment on the second flag ties that flag's effect to this value being set.
	/// </summary>
	[Key("QuantumSpace")]
	public long? QuantumSpace { get; set; }

	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0,
		/// <summary>
		/// Bit 0. With the next flag (1 &lt;&lt; 1 = 2), a request that asks for both sends Flags =
		/// 3.
		/// </summary>
		GetServiceMetrics = 1,
		/// <summary>
		/// With QuantumSpace set, only entities that serve that space are returned.
		/// </summary>
		ReturnEntitiesOperatingOnSpecifiedQuantumSpaceOnly = 1 << 1
	}
}

/// <summary>
/// The integer keys make this an array on the wire: key N is element N. Renumbering or inserting a
/// key shifts every later field for peers built against the old layout, so new fields need the next
/// free number (18).
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ServiceData : SafeType
{
	[Key(0)]
	public DateTime Timestamp { get; set; }
	[Key(1)]
	public float Health { get; set; }
	[Key(2)]
	public float CPU_Usage { get; set; }
	[Key(3)]
	public float Memory_Usage { get; set; }
	[Key(4)]
	public uint MemoryUsed_MB { get; set; }
	[Key(5)]
	public float Disk_Free { get; set; }
	[Key(6)]
	public float Disk_Usage { get; set; }
	[Key(7)]
	public uint RequestCount { get; set; }
	/// <summary>
	/// MetricsPercentiles1&lt;uint&gt; is a generic type taking uint here, while the percentile
	/// gauges in the quantum-space messages use float.
	/// </summary>
	[Key(8)]
	public MetricsPercentiles1<uint> RequestDuration { get; set; }
	[Key(9)]
	public uint ResponseStatusCodes_000 { get; set; }
	[Key(10)]
	public uint ResponseStatusCodes_2xx { get; set; }
	[Key(11)]
	public uint ResponseStatusCodes_4xx { get; set; }
	[Key(12)]
	public uint ResponseStatusCodes_5xx { get; set; }
	[Key(13)]
	public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
	[Key(14)]
	public uint NetworkTx { get; set; }
	[Key(15)]
	public uint NetworkRx { get; set; }
	[Key(16)]
	public ulong ConnectedClients { get; set; }
	[Key(17)]
	public ulong ConnectedPushHubClients { get; set; }
}

/// <summary>
/// Each entity's gauges and counters mirror ServiceData, plus host machine readings, ping data and
/// a deployment id. Because the keys here are strings, these fields can be reordered safely, but
/// renaming a Key string breaks older peers.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class EntityDescriptor : SafeType
{
	[Key("Id")]
	public string Id { get; set; } = null!;
	[Key("Flags")]
	public eFlags Flags { get; set; }
	/// <summary>
	/// An int, kept separate from LastPingTimestamp, so the two values are read independently.
	/// </summary>
	[Key("LastPingBefore")]
	public int LastPingBefore { get; set; }
	[Key("LastPingTimestamp")]
	public DateTime LastPingTimestamp { get; set; }
	[Key("MetricsTimestamp")]
	public DateTime MetricsTimestamp { get; set; }
	[Key("DeploymentId")]
	public long DeploymentId { get; set; }
	[Key("Health")]
	public float Health { get; set; }
	[Key("CPU_Usage")]
	public float CPU_Usage { get; set; }
	[Key("Memory_Usage")]
	public float Memory_Usage { get; set; }
	[Key("MemoryUsed_MB")]
	public uint MemoryUsed_MB { get; set; }
	[Key("Disk_Free")]
	public float Disk_Free { get; set; }
	[Key("Disk_Usage")]
	public float Disk_Usage { get; set; }
	[Key("HostMachine_CPU_Usage")]
	public float HostMachine_CPU_Usage { get; set; }
	[Key("HostMachine_Memory_Usage")]
	public float HostMachine_Memory_Usage { get; set; }
	[Key("HostMachine_MemoryUsed_MB")]
	public uint HostMachine_MemoryUsed_MB { get; set; }
	[Key("RequestCount")]
	public uint RequestCount { get; set; }
	[Key("RequestDuration")]
	public MetricsPercentiles1<uint> RequestDuration { get; set; }
	[Key("ResponseStatusCodes_000")]
	public uint ResponseStatusCodes_000 { get; set; }
	[Key("ResponseStatusCodes_2xx")]
	public uint ResponseStatusCodes_2xx { get; set; }
	[Key("ResponseStatusCodes_4xx")]
	public uint ResponseStatusCodes_4xx { get; set; }
	[Key("ResponseStatusCodes_5xx")]
	public uint ResponseStatusCodes_5xx { get; set; }
	[Key("DBQueryDuration")]
	public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
	[Key("NetworkTx")]
	public uint NetworkTx { get; set; }
	[Key("NetworkRx")]
	public uint NetworkRx { get; set; }
	[Key("ConnectedClients")]
	public ulong ConnectedClients { get; set; }
	[Key("ConnectedPushHubClients")]
	public ulong ConnectedPushHubClients { get; set; }
	/// <summary>
	/// A string-keyed map whose values are ServiceData in array form. It stays null unless it is
	/// assigned, even when the entity has no services.
	/// </summary>
	[Key("Services")]
	public Dictionary<string, ServiceData> Services { get; set; } = null!;

	/// <summary>
	/// A bit set with values 1, 4 and 8. For example, an entity that is online and suspended
	/// carries 1 | 4 = 5, and a test with &amp; finds each bit on its own.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0,
		IsOnline = 1,
		IsSuspended = 4,
		DoesNotServeSpecifiedQuantumSpace = 8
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
	[Key("Entities")]
	public List<EntityDescriptor> Entities { get; set; } = null!;
}

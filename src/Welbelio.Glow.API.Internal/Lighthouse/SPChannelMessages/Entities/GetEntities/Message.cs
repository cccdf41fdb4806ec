/*
 * Defines the entity query: the request filters by type, id, quantum space and date range and
 * picks extra data with bit flags, and the response returns one EntityDescriptor per entity. Each
 * descriptor can hold a log of MetricsData samples and, per service, lists of ServiceMetricsData
 * samples. The descriptor and response use string keys and are written as maps, while both metrics
 * classes use integer keys and are written as compact arrays.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	/// <summary>
	/// Bit flags, so options combine: GetServiceGroups | GetHardwareInfo is 1 | 8 = 9; None is 0.
	/// </summary>
	[Flags]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum eFlags
	{
		None				= 0,
		GetServiceGroups	= 1,
		GetEntityMetrics	= 2,
		GetServiceMetrics	= 4,
		GetHardwareInfo		= 8,
	}

	/// <summary>
	/// Nullable arrays; a null and an empty array are distinct on the wire.
	/// </summary>
	[Key( "EntityTypes" )]
	public string[]? EntityTypes { get; set; }

	[Key( "EntityIds" )]
	public string[]? EntityIds { get; set; }

	[Key( "Flags" )]
	public eFlags Flags { get; set; }

	/// <summary>
	/// Plain int with no range set here; it is not nullable, so 0 is sent when unset.
	/// </summary>
	[Key( "MetricsLogCount" )]
	public int MetricsLogCount { get; set; }

	[Key( "QuantumSpace" )]
	public long? QuantumSpace { get; set; }

	/// <summary>
	/// Both bounds are optional and nullable independently.
	/// </summary>
	[Key( "StartDate" )]
	public DateTime? StartDate { get; set; }

	[Key( "EndDate" )]
	public DateTime? EndDate { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class MetricsData : SafeType
{
	/// <summary>
	/// Integer keys make MessagePack write this as an array ordered by key, so a key's number is
	/// its position; renumbering or reusing one breaks decoding by any peer on the other layout.
	/// </summary>
	[Key( 0 )]
	public bool IsValid { get; set; }

	[Key( 1 )]
	public DateTime Timestamp { get; set; }

	[Key( 2 )]
	public float Health { get; set; }

	[Key( 3 )]
	public float Entity_CPU_Usage { get; set; }

	[Key( 4 )]
	public float Entity_Memory_Usage { get; set; }

	[Key( 5 )]
	public uint Entity_MemoryUsed_MB { get; set; }

	[Key( 6 )]
	public float Entity_Disk_Free { get; set; }

	[Key( 7 )]
	public float Entity_Disk_Usage { get; set; }

	[Key( 8 )]
	public float HostMachine_CPU_Usage { get; set; }

	[Key( 9 )]
	public float HostMachine_Memory_Usage { get; set; }

	[Key( 10 )]
	public uint HostMachine_MemoryUsed_MB { get; set; }

	[Key( 11 )]
	public ulong RequestCount { get; set; }

	/// <summary>
	/// Uses the generic MetricsPercentiles1 with uint, which must itself be
	/// MessagePack-serializable.
	/// </summary>
	[Key( 12 )]
	public MetricsPercentiles1<uint> RequestDuration { get; set; }

	[Key( 13 )]
	public ulong ResponseStatusCodes_000 { get; set; }

	[Key( 14 )]
	public ulong ResponseStatusCodes_2xx { get; set; }

	[Key( 15 )]
	public ulong ResponseStatusCodes_4xx { get; set; }

	[Key( 16 )]
	public ulong ResponseStatusCodes_5xx { get; set; }

	[Key( 17 )]
	public MetricsPercentiles1<uint> DBQueryDuration { get; set; }

	[Key( 18 )]
	public ulong NetworkTx { get; set; }

	[Key( 19 )]
	public ulong NetworkRx { get; set; }

	[Key( 20 )]
	public ulong ConnectedClients { get; set; }

	[Key( 21 )]
	public ulong ConnectedPushHubClients { get; set; }
}

/// <summary>
/// Same array layout as MetricsData without the host machine fields, so matching fields sit at
/// different indexes: RequestCount is 11 there and 8 here.
/// </summary>
[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ServiceMetricsData : SafeType
{
	[Key( 0 )]
	public bool IsValid { get; set; }

	[Key( 1 )]
	public DateTime Timestamp { get; set; }

	[Key( 2 )]
	public float Health { get; set; }

	[Key( 3 )]
	public float CPU_Usage { get; set; }

	[Key( 4 )]
	public float Memory_Usage { get; set; }

	[Key( 5 )]
	public uint MemoryUsed_MB { get; set; }

	[Key( 6 )]
	public float Disk_Free { get; set; }

	[Key( 7 )]
	public float Disk_Usage { get; set; }

	[Key( 8 )]
	public ulong RequestCount { get; set; }

	[Key( 9 )]
	public MetricsPercentiles1<uint> RequestDuration { get; set; }

	[Key( 10 )]
	public ulong ResponseStatusCodes_000 { get; set; }

	[Key( 11 )]
	public ulong ResponseStatusCodes_2xx { get; set; }

	[Key( 12 )]
	public ulong ResponseStatusCodes_4xx { get; set; }

	[Key( 13 )]
	public ulong ResponseStatusCodes_5xx { get; set; }

	[Key( 14 )]
	public MetricsPercentiles1<uint> DBQueryDuration { get; set; }

	[Key( 15 )]
	public ulong NetworkTx { get; set; }

	[Key( 16 )]
	public ulong NetworkRx { get; set; }

	[Key( 17 )]
	public ulong ConnectedClients { get; set; }

	[Key( 18 )]
	public ulong ConnectedPushHubClients { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class EntityDescriptor : SafeType
{
	/// <summary>
	/// Bit flags assigned by shift: IsOnline | IsSuspended is 2 | 8 = 10; 1 &lt;&lt; 2 has no name
	/// here.
	/// </summary>
	[Flags]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum eFlags
	{
		None							= 0,
		IsEphemeral						= 1 << 0,
		IsOnline						= 1 << 1,
		IsSuspended						= 1 << 3,
		DoesNotServeSpecifiedQuantumSpace = 1 << 4,
		IsSecondaryMode					= 1 << 5,
	}

	[Key( "Id" )]
	public string? Id { get; set; }

	[Key( "DeploymentId" )]
	public long DeploymentId { get; set; }

	[Key( "Type" )]
	public string? Type { get; set; }

	[Key( "Name" )]
	public string? Name { get; set; }

	[Key( "Responded" )]
	public bool Responded { get; set; }

	[Key( "SDK_Compatibility_Version" )]
	public uint SDK_Compatibility_Version { get; set; }

	[Key( "Flags" )]
	public eFlags Flags { get; set; }

	[Key( "ServiceGroups" )]
	public List<string?>? ServiceGroups { get; set; }

	[Key( "LastPingTimestamp" )]
	public int LastPingTimestamp { get; set; }

	[Key( "HostMachine_TotalPhysicalMemory_MB" )]
	public uint HostMachine_TotalPhysicalMemory_MB { get; set; }

	/// <summary>
	/// The key string must match peers character for character, as spelled.
	/// </summary>
	[Key( "HadwareInfoJson" )]
	public string? HadwareInfoJson { get; set; }

	/// <summary>
	/// Element type is the array-keyed MetricsData, so index order inside each entry matters.
	/// </summary>
	[Key( "MetricsLog" )]
	public List<MetricsData>? MetricsLog { get; set; }

	/// <summary>
	/// Maps a nullable string key to a nullable list of ServiceMetricsData, so both a key's list
	/// and the dictionary itself may be absent.
	/// </summary>
	[Key( "Services" )]
	public Dictionary<string?, List<ServiceMetricsData>?>? Services { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }

	/// <summary>
	/// Response has no permission-denied flag, unlike the configure responses.
	/// </summary>
	[Key( "Entities" )]
	public List<EntityDescriptor>? Entities { get; set; }
}

/*
 * Defines a health reply that lists services, each described by a ServiceDescriptor. A descriptor
 * identifies the service by Name, DeploymentId and DeploymentVersion and carries a flags value and
 * an EntityTypes value. It then holds a metrics snapshot stamped by MetricsTimestamp. The snapshot
 * has percentile summaries for health, CPU, memory and disk, and plain counters for requests,
 * status-code buckets, network traffic and connected clients. The response holds the usual
 * IsSuccess, IsPermissionDenied and Message keys plus the Services list; the file declares no
 * request type.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class ServiceDescriptor : SafeType
{
    [global::MessagePack.KeyAttribute ("Name")]
    public string Name { get; set; }

    [global::MessagePack.KeyAttribute ("DeploymentId")]
    public long DeploymentId { get; set; }

    [global::MessagePack.KeyAttribute ("DeploymentVersion")]
    public ulong DeploymentVersion { get; set; }

    [global::MessagePack.KeyAttribute ("Flags")]
    public eFlags Flags { get; set; }

    [global::MessagePack.KeyAttribute ("EntityTypes")]
    public global::Welbelio.Glow.SDK.EntityTypes EntityTypes { get; set; }

    /// <summary>
    /// It is the only time value in the descriptor, so all the metric fields that follow it share
    /// this one timestamp.
    /// </summary>
    [global::MessagePack.KeyAttribute ("MetricsTimestamp")]
    public global::System.DateTime MetricsTimestamp { get; set; }

    [global::MessagePack.KeyAttribute ("Health")]
    public global::Welbelio.MetricsPercentiles1<float> Health { get; set; }

    [global::MessagePack.KeyAttribute ("CPU_Usage")]
    public global::Welbelio.MetricsPercentiles1<float> CPU_Usage { get; set; }

    [global::MessagePack.KeyAttribute ("Memory_Usage")]
    public global::Welbelio.MetricsPercentiles1<float> Memory_Usage { get; set; }

    /// <summary>
    /// Unlike the float percentiles for CPU, memory and disk usage, this one is uint and counts
    /// megabytes, as its key says.
    /// </summary>
    [global::MessagePack.KeyAttribute ("MemoryUsed_MB")]
    public global::Welbelio.MetricsPercentiles1<uint> MemoryUsed_MB { get; set; }

    [global::MessagePack.KeyAttribute ("Disk_Free")]
    public global::Welbelio.MetricsPercentiles1<float> Disk_Free { get; set; }

    [global::MessagePack.KeyAttribute ("Disk_Usage")]
    public global::Welbelio.MetricsPercentiles1<float> Disk_Usage { get; set; }

    [global::MessagePack.KeyAttribute ("RequestCount")]
    public ulong RequestCount { get; set; }

    [global::MessagePack.KeyAttribute ("IncomingRequestCount")]
    public ulong IncomingRequestCount { get; set; }

    [global::MessagePack.KeyAttribute ("RequestDuration")]
    public global::Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }

    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_000")]
    public ulong ResponseStatusCodes_000 { get; set; }

    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_2xx")]
    public ulong ResponseStatusCodes_2xx { get; set; }

    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_4xx")]
    public ulong ResponseStatusCodes_4xx { get; set; }

    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_5xx")]
    public ulong ResponseStatusCodes_5xx { get; set; }

    [global::MessagePack.KeyAttribute ("DBQueryDuration")]
    public global::Welbelio.MetricsPercentiles1<uint> DBQueryDuration { get; set; }

    [global::MessagePack.KeyAttribute ("NetworkTx")]
    public ulong NetworkTx { get; set; }

    [global::MessagePack.KeyAttribute ("NetworkRx")]
    public ulong NetworkRx { get; set; }

    [global::MessagePack.KeyAttribute ("ConnectedClients")]
    public ulong ConnectedClients { get; set; }

    [global::MessagePack.KeyAttribute ("ConnectedPushHubClients")]
    public ulong ConnectedPushHubClients { get; set; }


    [global::System.Flags]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public enum eFlags
    {
        None = 0,
        /// <summary>
        /// Bit 0, value 1. Test it with (Flags &amp; eFlags.IsEnabled) != 0 rather than equality: a
        /// value such as 3 still has the bit set, yet 3 is not equal to IsEnabled.
        /// </summary>
        IsEnabled = (1 << 0)
    }
}


[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [global::MessagePack.KeyAttribute ("IsSuccess")]
    public bool IsSuccess { get; set; }

    [global::MessagePack.KeyAttribute ("IsPermissionDenied")]
    public bool IsPermissionDenied { get; set; }

    [global::MessagePack.KeyAttribute ("Message")]
    public string? Message { get; set; }


    /// <summary>
    /// Each entry is a full ServiceDescriptor; the list has no initializer, so a response built
    /// without assigning it sends nil rather than an empty array.
    /// </summary>
    [global::MessagePack.KeyAttribute ("Services")]
    public global::System.Collections.Generic.List<ServiceDescriptor> Services { get; set; }
}

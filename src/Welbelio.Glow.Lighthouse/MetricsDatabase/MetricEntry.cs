/*
 * Stores a wider metric row than EndpointMetricEntry: health, CPU, memory and disk readings as
 * percentile summaries, request counts and durations, status-class counts, network traffic and
 * connected clients. The five concrete types below inherit it without adding members, so they
 * share one column set and are all keyless EF Core entities.
 */
using System;

namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    /// <summary>
    /// Implements the same interface as EndpointMetricEntry and repeats that type's request and
    /// query members with matching names and types, adding BlockedRequestCount.
    /// </summary>
    public abstract class MetricEntry : BaseMetricEntry, IMetricEntry_Common
    {
        // Health
        public float Health_P0 { get; set; }
        /// <summary>
        /// Each group holds P0, P50, P75, P95 and P100: the smallest sample, the median, two upper
        /// percentiles and the largest sample.
        /// </summary>
        public float Health_P50 { get; set; }
        public float Health_P75 { get; set; }
        public float Health_P95 { get; set; }
        public float Health_P100 { get; set; }

        // CPU
        public float CPU_Usage_P0 { get; set; }
        public float CPU_Usage_P50 { get; set; }
        public float CPU_Usage_P75 { get; set; }
        public float CPU_Usage_P95 { get; set; }
        public float CPU_Usage_P100 { get; set; }

        // Memory
        public float Memory_Usage_P0 { get; set; }
        public float Memory_Usage_P50 { get; set; }
        public float Memory_Usage_P75 { get; set; }
        public float Memory_Usage_P95 { get; set; }
        public float Memory_Usage_P100 { get; set; }
        /// <summary>
        /// Memory appears twice: as the float usage figures above and as whole megabytes in
        /// unsigned integers.
        /// </summary>
        public uint Memory_Used_MB_P0 { get; set; }
        public uint Memory_Used_MB_P50 { get; set; }
        public uint Memory_Used_MB_P75 { get; set; }
        public uint Memory_Used_MB_P95 { get; set; }
        public uint Memory_Used_MB_P100 { get; set; }

        // Disk
        public float Disk_Free_P0 { get; set; }
        public float Disk_Free_P50 { get; set; }
        public float Disk_Free_P75 { get; set; }
        public float Disk_Free_P95 { get; set; }
        public float Disk_Free_P100 { get; set; }
        /// <summary>
        /// Free and used disk are kept as separate percentile groups rather than one being derived
        /// from the other.
        /// </summary>
        public float Disk_Usage_P0 { get; set; }
        public float Disk_Usage_P50 { get; set; }
        public float Disk_Usage_P75 { get; set; }
        public float Disk_Usage_P95 { get; set; }
        public float Disk_Usage_P100 { get; set; }

        // Requests
        public ulong RequestCount { get; set; }
        public ulong IncomingRequestCount { get; set; }
        public ulong BlockedRequestCount { get; set; }

        /// <summary>
        /// Durations are unsigned whole numbers, unlike the float resource readings above.
        /// </summary>
        public uint RequestDuration_P0 { get; set; }
        public uint RequestDuration_P50 { get; set; }
        public uint RequestDuration_P75 { get; set; }
        public uint RequestDuration_P95 { get; set; }
        public uint RequestDuration_P100 { get; set; }
        public ulong ResponseStatusCodes_000 { get; set; }
        public ulong ResponseStatusCodes_2xx { get; set; }
        public ulong ResponseStatusCodes_4xx { get; set; }
        public ulong ResponseStatusCodes_5xx { get; set; }

        public uint DBQueryDuration_P0 { get; set; }
        public uint DBQueryDuration_P50 { get; set; }
        public uint DBQueryDuration_P75 { get; set; }
        public uint DBQueryDuration_P95 { get; set; }
        public uint DBQueryDuration_P100 { get; set; }

        // Network
        public ulong NetworkTx { get; set; }
        public ulong NetworkRx { get; set; }

        // Clients
        public ulong ConnectedClients { get; set; }
        public ulong ConnectedPushHubClients { get; set; }

    }

    /// <summary>
    /// Keyless like the endpoint rows, so EF Core reads these without change tracking or saving.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_E : MetricEntry
    {
    }

    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_Q : MetricEntry
    {
    }

    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_QE : MetricEntry
    {
    }

    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_QES : MetricEntry
    {
    }

    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_QS : MetricEntry
    {
    }
}

/*
 * Defines the metrics exchange: a request that names quantum spaces by long id, with a data-point
 * count and an optional date range, and a response that holds QSpaceMetricsData samples both as
 * one list and grouped by id. Each sample mixes percentile summaries built on MetricsPercentiles1
 * with ulong counters.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Lighthouse.API.Dtos.QuantumSpace.Metrics
{
    [MessagePackObject]
    public sealed class Request : SafeType
    {
        /// <summary>
        /// Only None (0) is defined; any other value has no name in this enum.
        /// </summary>
        [Flags]
        public enum eFlags
        {
            None                = 0
        }

        [Key("QuantumSpaces")]
        public long[] QuantumSpaces { get; set; }

        [Key("Flags")]
        public eFlags Flags { get; set; }
        [Key("DataPoints")]
        public int DataPoints { get; set; }
        /// <summary>
        /// Both dates are nullable, so either end of the range can be left unset.
        /// </summary>
        [Key("StartDate")]
        public DateTime? StartDate { get; set; }
        [Key("EndDate")]
        public DateTime? EndDate { get; set; }
    }

    /// <summary>
    /// Integer keys 0 to 20 make each sample a MessagePack array, so those indices fix the field
    /// order and both sides must agree on them.
    /// </summary>
    [MessagePackObject]
    public sealed class QSpaceMetricsData : SafeType
    {
        [Key(0)]
        public EntityTypes EntityTypes { get; set; }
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
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("Message")]
        public string Message { get; set; }
        [Key("Metrics")]
        public List<QSpaceMetricsData> Metrics { get; set; }
        /// <summary>
        /// Keyed by long like the ids in Request.QuantumSpaces, with each key mapping to its own
        /// list of samples.
        /// </summary>
        [Key("QuantumSpaces")]
        public Dictionary<long, List<QSpaceMetricsData>> QuantumSpaces { get; set; }
    }
}

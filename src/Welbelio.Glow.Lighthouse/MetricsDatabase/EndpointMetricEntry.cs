
/*
 * Stores per-endpoint request metrics as rows: an abstract shape with request counts, request and
 * database query duration percentiles and status-class counts, plus four keyless EF Core entity
 * types built on it. The concrete types add no members, so all four carry the same columns.
 */
namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    public abstract class EndpointMetricEntry : BaseMetricEntry, IMetricEntry_Common
    {
        public long MetadataGroupId_Q { get; set; }
        public ulong RequestCount { get; set; }
        public ulong IncomingRequestCount { get; set; }
        /// <summary>
        /// Five-point percentile summary; with samples 10, 20, 30 and 40, P0 is 10 and P100 is 40.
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
    }

    /// <summary>
    /// Keyless, so EF Core reads these rows in queries but does not track them or save them through
    /// SaveChanges.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_QSM : EndpointMetricEntry
    {
    }

    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_QESM : EndpointMetricEntry
    {
    }

    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_QSMEp : EndpointMetricEntry
    {
    }

    [Microsoft.EntityFrameworkCore.Keyless]
    public class MetricEntry_QESMEp : EndpointMetricEntry
    {
    }
}

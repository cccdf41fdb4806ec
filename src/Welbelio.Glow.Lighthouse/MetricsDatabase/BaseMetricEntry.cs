/*
 * Base shape of stored metric rows: a timestamp, the id of the metadata row each describes, and
 * byte-sized flags.
 */
using System;

namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
    public abstract class BaseMetricEntry
    {
        public long Timestamp { get; set; }
        public long MetadataId { get; set; }
        public MetricEntryFlags Flags { get; set; }

        [Flags]
        public enum MetricEntryFlags : byte
        {
            None = 0,
            IsValid = 1 << 1,
        }
    }
}

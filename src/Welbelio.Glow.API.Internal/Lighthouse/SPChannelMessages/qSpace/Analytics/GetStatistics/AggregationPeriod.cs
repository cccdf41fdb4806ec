/*
 * Lists the time buckets statistics can be grouped by; with no explicit numbers min30 is 0 and
 * hour48 is 5, so reordering changes values.
 */
#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics
{
    using global::System.ComponentModel;
    using MessagePack;


    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum AggregationPeriod
    {
        min30,
        hour1,
        hour6,
        hour12,
        hour24,
        hour48,
    }
}

/*
 * Holds fixed tooltip texts for the p0, p50, p75, p95 and p100 percentile labels, with p0 and p100
 * being the minimum and maximum.
 */
namespace Welbelio.Glow.Blaze;

/// <summary>
/// These are static readonly strings rather than const, so they are read at runtime and not copied
/// into callers.
/// </summary>
public static class Constants
{
    public static readonly string ToolTip_p0 = "The p0 is the minimum value in the dataset.";
    public static readonly string ToolTip_p50 = "the p50 percentile represents the middle value in a dataset, separating the lower 50% from the higher 50%";
    public static readonly string ToolTip_p75 = "The p75 percentile indicates that 75% of the data points in the dataset are lower than this value.";
    public static readonly string ToolTip_p95 = "The p95 percentile indicates that 95% of the data points in the dataset are lower than this value.";
    public static readonly string ToolTip_p100 = "The p100 is the maximum value in the dataset.";
}

// Lays out metric charts: one LineChart per AddDataPointCommand, in a wrapping grid. Used by
// QuantumSpaceMetricsViewer and EntityMetricsViewer.
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Components;

internal static class MetricsCharts
{
    public static void Render(RenderTreeBuilder builder, int dataPointCount, params (string title, AddDataPointCommand command, int lines)[] charts)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex; flex-wrap:wrap; gap:10px;");
        foreach (var (title, command, lines) in charts)
        {
            builder.OpenElement(2, "div");
            builder.SetKey(command);
            builder.AddAttribute(3, "style", "flex:1 1 700px; min-width:680px; height:180px;");
            builder.OpenComponent<LineChart>(4);
            builder.AddComponentParameter(5, "Title", title);
            builder.AddComponentParameter(6, "DataPointsCount", dataPointCount);
            builder.AddComponentParameter(7, "Lines", Enumerable.Range(0, lines).Select(i => new LineChart.Line() { Color = palette[i % palette.Length] }).ToList());
            builder.AddComponentParameter(8, "AddDataPoint", command);
            // the y labels follow the largest value shown; the x values are the samples' timestamps,
            // time on the first label row and date on the second, whole at the cursor
            builder.AddComponentParameter(9, "CursorPointXFormat", "[[0]] UTC");
            builder.AddComponentParameter(10, "CursorPointInfo_Width", 250);
            builder.AddComponentParameter(11, "MaxValue", 0f);
            builder.AddComponentParameter(12, "AutoComputeYAxisValues", true);
            builder.AddComponentParameter(13, "YAxisValueLabelsWidth", 60);
            builder.AddComponentParameter(14, "YAxisValueLabel0", "");
            builder.AddComponentParameter(15, "YAxisValueLabel50", "");
            builder.AddComponentParameter(16, "YAxisValueLabel100", "");
            builder.AddComponentParameter(17, "YAxisValueLabelFormat", "[[0:0.##]]");
            builder.AddComponentParameter(18, "XAxisValueLabel0", "");
            builder.AddComponentParameter(19, "XAxisValueLabel25", "");
            builder.AddComponentParameter(20, "XAxisValueLabel50", "");
            builder.AddComponentParameter(21, "XAxisValueLabel75", "");
            builder.AddComponentParameter(22, "XAxisValueLabel100", "");
            builder.AddComponentParameter(23, "XAxisValueLabelFormat", "[[0:HH:mm:ss]]");
            builder.AddComponentParameter(24, "XAxisValueLabel2_0", "");
            builder.AddComponentParameter(25, "XAxisValueLabel2_25", "");
            builder.AddComponentParameter(26, "XAxisValueLabel2_50", "");
            builder.AddComponentParameter(27, "XAxisValueLabel2_75", "");
            builder.AddComponentParameter(28, "XAxisValueLabel2_100", "");
            builder.AddComponentParameter(29, "XAxisValueLabel2Format", "[[0:d/M/yyyy]]");
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    static readonly string[] palette = { "#4fc3f7", "#ffb74d", "#81c784", "#e57373", "#ba68c8", "#fff176" };
}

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
            builder.AddAttribute(3, "style", "flex:1 1 420px; min-width:320px; height:180px;");
            builder.OpenComponent<LineChart>(4);
            builder.AddComponentParameter(5, "Title", title);
            builder.AddComponentParameter(6, "DataPointsCount", dataPointCount);
            builder.AddComponentParameter(7, "Lines", Enumerable.Range(0, lines).Select(i => new LineChart.Line() { Color = palette[i % palette.Length] }).ToList());
            builder.AddComponentParameter(8, "AddDataPoint", command);
            // the x values are the samples' timestamps, which the chart's default "{0:0}" cannot format
            builder.AddComponentParameter(9, "CursorPointXFormat", "[[0]] UTC");
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    static readonly string[] palette = { "#4fc3f7", "#ffb74d", "#81c784", "#e57373", "#ba68c8", "#fff176" };
}

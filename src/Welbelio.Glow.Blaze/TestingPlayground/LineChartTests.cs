/*
 * Test page at /TestingPlayground/LineChartTests that hosts one LineChart in a 900 by 200 pixel
 * box and feeds it a scripted series. The chart is configured in BuildRenderTree with fixed
 * parameters, while data arrives through AddDataPoint_Line_1, a command object created with the
 * page and handed to the chart. OnInitializedAsync waits half a second and then pushes seventeen
 * values into that object, so the chart can first appear empty and then receive its data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Shared;
using Welbelio.GUI.LineChart;

namespace Welbelio.Glow.Blaze.TestingPlayground;

[Route("/TestingPlayground/LineChartTests")]
[Layout(typeof(Welbelio.Glow.Base.GUI.Layouts.NoLayout))]
public class LineChartTests : ComponentBase
{
    [Inject] protected IAlertService AlertService { get; set; }
    [Inject] protected IPlatformServices PlatformServices { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// Defines one series, drawn in white with FillMultiplier 0.25; each batch entry below carries
    /// exactly one value, matching this single line.
    /// </summary>
    private List<LineChart.Line> Lines = new()
    {
        new()
        {
            Color = "white",
            FillMultiplier = 0.25f
        }
    };
    /// <summary>
    /// Passed as DataPointsCount; the batch below holds 17 entries, which is more than this count.
    /// </summary>
    private int DataPointCount = 10;
    /// <summary>
    /// Created once with the page and kept for its lifetime, so the instance given to the chart is
    /// the same one that OnInitializedAsync fills.
    /// </summary>
    public AddDataPointCommand AddDataPoint_Line_1 { get; } = new();


    protected override async Task OnInitializedAsync()
    {
        // Blazor renders the component when this method yields an incomplete Task, so the first
        // render happens before the batch below is added.
        await Task.Delay(500);

        (object _0ms, (float Value, object ToolTipInfo)[] Items)[] batch_1 = new[]
        {
            ((object)default, new[] { (Value: 20 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 40 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 10 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 10 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 20 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 80 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 90 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 100 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 100 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 50 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 50 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 100 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 100 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 0 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 100 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 0 / 100f, ToolTipInfo: (object)default) }),
            ((object)default, new[] { (Value: 90 / 100f, ToolTipInfo: (object)default) }),
        };
        // Each entry pairs a null first element with a one-item array holding a fraction and null
        // tooltip info: 20 / 100f gives 0.2 and 100 / 100f gives 1.0.
        AddDataPoint_Line_1.AddRange(batch_1);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Fixed-size wrapper that sets the 900 by 200 pixel area the chart sits in.
        builder.AddAttribute(1, "style", "width:900px; height:200px;");

        builder.OpenComponent<LineChart>(2);
        builder.AddComponentParameter(3, "DataPointsCount", DataPointCount);
        builder.AddComponentParameter(4, "Lines", Lines);
        builder.AddComponentParameter(5, "CursorPointInfo_Show", true);

        // The Y labels read 0 %, 50 % and 100 % and NormalizedValueScale is 100, while the values
        // fed in lie between 0 and 1 (0.2 for the first point).
        builder.AddComponentParameter(6, "YAxisValueLabelsWidth", 60);
        builder.AddComponentParameter(7, "YAxisValueLabel0", "0 %");
        builder.AddComponentParameter(8, "YAxisValueLabel50", "50 %");
        builder.AddComponentParameter(9, "YAxisValueLabel100", "100 %");
        builder.AddComponentParameter(10, "NormalizedValueScale", 100f);
        builder.AddComponentParameter(11, "YAxisValueLabelFormat", "[[0:0]] %");

        // The X labels are passed as empty strings with AutoComputeXAxisValues set to true. The
        // formats use a [[0:...]] placeholder with a .NET date pattern: HH:mm:ss for
        // XAxisValueLabelFormat and d/M/yyyy for XAxisValueLabel2Format.
        builder.AddComponentParameter(12, "XAxisValueLabel0", "");
        builder.AddComponentParameter(13, "XAxisValueLabel25", "");
        builder.AddComponentParameter(14, "XAxisValueLabel50", "");
        builder.AddComponentParameter(15, "XAxisValueLabel75", "");
        builder.AddComponentParameter(16, "XAxisValueLabel100", "");
        builder.AddComponentParameter(17, "XAxisValueLabelFormat", "[[0:HH:mm:ss]]");
        builder.AddComponentParameter(18, "AutoComputeXAxisValues", true);
        builder.AddComponentParameter(19, "XAxisValueLabelFontSize", 10f);

        builder.AddComponentParameter(20, "XAxisValueLabel2_0", "");
        builder.AddComponentParameter(21, "XAxisValueLabel2_25", "");
        builder.AddComponentParameter(22, "XAxisValueLabel2_50", "");
        builder.AddComponentParameter(23, "XAxisValueLabel2_75", "");
        builder.AddComponentParameter(24, "XAxisValueLabel2_100", "");
        builder.AddComponentParameter(25, "XAxisValueLabel2Format", "[[0:d/M/yyyy]]");
        builder.AddComponentParameter(26, "CursorPointInfo_ShowXValue", true);
        builder.AddComponentParameter(27, "CursorPointInfo_Width", 250);
        builder.AddComponentParameter(28, "CursorPointXFormat", "[[0]] UTC");
        builder.AddComponentParameter(29, "CursorPointInfo_Top", 8);

        // The same command instance filled in OnInitializedAsync is passed here. Sequence numbers
        // 2 to 30 stay constant so that Blazor can match parameters between renders.
        builder.AddComponentParameter(30, "AddDataPoint", AddDataPoint_Line_1);
        builder.CloseComponent();

        builder.CloseElement();
    }
}

// Stand-in for CodeBeam.MudBlazor.Extensions' MudSplitter: a plain two-pane flex layout. The start
// pane takes Dimension percent of the width, the end pane the rest, with a bar between them.
// Dragging the bar is not offered (EnableSlide is accepted but does nothing); callers change the
// split by setting Dimension.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MudExtensions;

public class MudSplitter : ComponentBase
{
    [Parameter] public RenderFragment StartContent { get; set; }
    [Parameter] public RenderFragment EndContent { get; set; }
    /// <summary>Width of the start pane, in percent of the whole.</summary>
    [Parameter] public double Dimension { get; set; } = 50;
    [Parameter] public EventCallback<double> DimensionChanged { get; set; }
    [Parameter] public bool EnableSlide { get; set; } = true;
    /// <summary>Puts a small margin inside both panes.</summary>
    [Parameter] public bool EnableMargin { get; set; } = true;
    [Parameter] public string Height { get; set; }
    [Parameter] public string Class { get; set; }
    [Parameter] public string Style { get; set; }
    [Parameter] public string BarStyle { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        double dim = Math.Clamp(Dimension, 0, 100);
        string margin = EnableMargin ? " padding:8px;" : "";
        string invariant(double d) => d.ToString(System.Globalization.CultureInfo.InvariantCulture);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", ("mud-splitter " + Class).Trim());
        builder.AddAttribute(2, "style", $"display:flex; flex-direction:row; width:100%;{(Height != null ? $" height:{Height};" : "")} {Style}");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "mud-splitter-content mud-splitter-start");
        builder.AddAttribute(5, "style", $"flex:0 0 {invariant(dim)}%; overflow:auto; min-width:0;{margin}");
        builder.AddContent(6, StartContent);
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "mud-splitter-bar");
        builder.AddAttribute(9, "style", $"flex:0 0 auto; width:4px; {BarStyle}");
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "mud-splitter-content mud-splitter-end");
        builder.AddAttribute(12, "style", $"flex:1 1 0; overflow:auto; min-width:0;{margin}");
        builder.AddContent(13, EndContent);
        builder.CloseElement();

        builder.CloseElement();
    }
}

// Holds the content that follows a historical data selection, framed in the warning colour while
// a historical range is shown so it is not taken for live data. Written from its callers
// (IsViewingHistoricalData, ChildContent).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Components.HistoricalData;

public class HistoricalDataContainer : ComponentBase
{
    [Parameter] public bool IsViewingHistoricalData { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", IsViewingHistoricalData ? "historical_data_container historical" : "historical_data_container");
        builder.AddAttribute(2, "style", IsViewingHistoricalData ? "border:1px solid var(--mud-palette-warning); border-radius:4px;" : "border:1px solid transparent;");
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}

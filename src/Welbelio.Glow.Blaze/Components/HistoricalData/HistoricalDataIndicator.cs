// Tells the user that the view shows a chosen historical range instead of live data. Written
// from its callers (IsViewingHistoricalData); shows nothing while the data is live.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Welbelio.Glow.Blaze.Components.HistoricalData;

public class HistoricalDataIndicator : ComponentBase
{
    [Parameter] public bool IsViewingHistoricalData { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!IsViewingHistoricalData)
            return;
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Color", Color.Warning);
        builder.AddComponentParameter(2, "Icon", Icons.Material.Filled.History);
        builder.AddComponentParameter(3, "Text", "Viewing historical data");
        builder.CloseComponent();
    }
}

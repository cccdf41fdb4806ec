// An info icon that shows Text as a tooltip (at Placement). Written from its caller (the quantum
// space create/edit page: Text, Placement).
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Components;

public class InfoTip : ComponentBase
{
    [Parameter] public string Text { get; set; }
    [Parameter] public Placement Placement { get; set; } = Placement.Top;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTooltip>(0);
        builder.AddComponentParameter(1, "Text", Text);
        builder.AddComponentParameter(2, "Placement", Placement);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudIcon>(0);
            b.AddComponentParameter(1, "Icon", Icons.Material.Outlined.Info);
            b.AddComponentParameter(2, "Size", Size.Small);
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

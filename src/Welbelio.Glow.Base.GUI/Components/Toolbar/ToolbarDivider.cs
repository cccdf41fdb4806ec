using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Base.GUI.Components.Toolbar;

/// <summary>
/// A divider between groups of a Toolbar: vertical by default, else a horizontal rule.
/// </summary>
public class ToolbarDivider : ComponentBase
{
    [Parameter] public bool HasVertical { get; set; } = true;
    [Parameter] public string Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudDivider>(0);
        builder.AddComponentParameter(1, "Vertical", HasVertical);
        builder.AddComponentParameter(2, "FlexItem", HasVertical);
        builder.AddComponentParameter(3, "Class", Class ?? (HasVertical ? "mx-2" : "my-2"));
        builder.CloseComponent();
    }
}

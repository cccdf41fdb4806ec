using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Base.GUI.Components;

/// <summary>
/// A side panel (DrawerContent) shown left of the main content while IsVisible is set.
/// </summary>
public class SimpleDrawer : ComponentBase
{
    [Parameter] public bool IsVisible { get; set; }
    [Parameter] public RenderFragment DrawerContent { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "simple_drawer");
        builder.AddAttribute(2, "style", "display:flex; width:100%;");
        if (IsVisible)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "simple_drawer_panel");
            builder.AddAttribute(5, "style", "flex:0 0 auto;");
            builder.AddContent(6, DrawerContent);
            builder.CloseElement();
        }
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "simple_drawer_content");
        builder.AddAttribute(9, "style", "flex:1 1 auto; min-width:0;");
        builder.AddContent(10, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Base.GUI.Components.Toolbar;

/// <summary>
/// A page's tool bar: one wrapping row with CompactContent first and then ChildContent.
/// </summary>
public class Toolbar : ComponentBase
{
    [Parameter] public bool HasPadding { get; set; }
    [Parameter] public RenderFragment CompactContent { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page_toolbar");
        builder.AddAttribute(2, "style", "display:flex; flex-wrap:wrap; align-items:center; gap:4px;" + (HasPadding ? " padding:4px 8px;" : null));
        builder.AddContent(3, CompactContent);
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}

// A toolbar/dashboard tile: an icon image over a caption, clickable, with an optional tooltip.
// Written from its callers (Icon, Text, OnClick, ToolTip, IconSize, FontSize).
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Welbelio.Glow.Blaze.Components;

public class DashboardButton : ComponentBase
{
    [Parameter] public string Icon { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public string ToolTip { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    /// <summary>Icon height in pixels.</summary>
    [Parameter] public int IconSize { get; set; } = 32;
    /// <summary>Caption size in pixels.</summary>
    [Parameter] public int FontSize { get; set; } = 12;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dashboard_button");
        builder.AddAttribute(2, "style", "display:inline-flex; flex-direction:column; align-items:center; cursor:pointer; padding:4px 10px; user-select:none;");
        if (!string.IsNullOrEmpty(ToolTip))
            builder.AddAttribute(3, "title", ToolTip);
        builder.AddAttribute(4, "onclick", OnClick);
        if (!string.IsNullOrEmpty(Icon))
        {
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "src", Icon);
            builder.AddAttribute(7, "style", $"height:{IconSize}px;");
            builder.CloseElement();
        }
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "style", $"font-size:{FontSize}px;");
        builder.AddContent(10, Text);
        builder.CloseElement();
        builder.CloseElement();
    }
}

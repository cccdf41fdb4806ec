// A toolbar/dashboard tile: an icon image over a caption, clickable, with an optional tooltip.
// Written from its callers (Icon, Text, OnClick, ToolTip, IconSize, FontSize, Variant, Style,
// Padding, IconPadding, FlickerIcon, BadgeData, BadgeDot, BadgeColor).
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
    /// <summary>The icon blinks (an incident is open).</summary>
    [Parameter] public bool FlickerIcon { get; set; }
    /// <summary>A count shown in a badge on the tile; none when null.</summary>
    [Parameter] public int? BadgeData { get; set; }
    /// <summary>A dot badge on the tile.</summary>
    [Parameter] public bool BadgeDot { get; set; }
    [Parameter] public Color BadgeColor { get; set; } = Color.Default;
    /// <summary>Caption size in pixels.</summary>
    [Parameter] public int FontSize { get; set; } = 12;
    /// <summary>Filled or Outlined gives the tile a background or a border.</summary>
    [Parameter] public Variant Variant { get; set; } = Variant.Text;
    /// <summary>Extra style, after the tile's own.</summary>
    [Parameter] public string Style { get; set; }
    /// <summary>Padding around the tile's content, in pixels.</summary>
    [Parameter] public int? Padding { get; set; }
    /// <summary>Space under the icon, in pixels.</summary>
    [Parameter] public int IconPadding { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (BadgeData != null || BadgeDot)
        {
            builder.OpenComponent<MudBadge>(20);
            builder.AddComponentParameter(21, "Content", BadgeData);
            builder.AddComponentParameter(22, "Dot", BadgeDot && BadgeData == null);
            builder.AddComponentParameter(23, "Color", BadgeColor);
            builder.AddComponentParameter(24, "Overlap", true);
            builder.AddAttribute(25, "ChildContent", (RenderFragment)buildTile);
            builder.CloseComponent();
        }
        else
            buildTile(builder);
    }

    void buildTile(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dashboard_button");
        builder.AddAttribute(2, "style", "display:inline-flex; flex-direction:column; align-items:center; justify-content:center; cursor:pointer; user-select:none; border-radius:6px;"
            + (Padding is int padding ? $" padding:{padding}px;" : " padding:4px 10px;")
            + (Variant == Variant.Filled ? " background-color:var(--mud-palette-primary); color:var(--mud-palette-primary-text);" : Variant == Variant.Outlined ? " border:1px solid var(--mud-palette-lines-default);" : "")
            + " " + Style);
        if (!string.IsNullOrEmpty(ToolTip))
            builder.AddAttribute(3, "title", ToolTip);
        builder.AddAttribute(4, "onclick", OnClick);
        if (!string.IsNullOrEmpty(Icon))
        {
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "src", Icon);
            builder.AddAttribute(7, "style", $"height:{IconSize}px; margin-bottom:{IconPadding}px;" + (FlickerIcon ? " animation:dashboard_button_flicker 1s steps(2) infinite;" : ""));
            builder.CloseElement();
        }
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "style", $"font-size:{FontSize}px;");
        builder.AddContent(10, Text);
        builder.CloseElement();
        builder.CloseElement();
        if (FlickerIcon)
            builder.AddMarkupContent(11, "<style>@keyframes dashboard_button_flicker { to { opacity: 0.2; } }</style>");
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Welbelio.Glow.Base.GUI.Components;

/// <summary>
/// A title line (Text, or TitleContent when given) that toggles the child content below it.
/// Collapsed by default; IsExpanded can be bound.
/// </summary>
public class SimpleExpander : ComponentBase
{
    [Parameter] public string Text { get; set; }
    [Parameter] public string TextStyle { get; set; }
    [Parameter] public RenderFragment TitleContent { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public bool IsExpanded { get; set; }
    [Parameter] public EventCallback<bool> IsExpandedChanged { get; set; }

    private Task toggle()
    {
        IsExpanded = !IsExpanded;
        return IsExpandedChanged.InvokeAsync(IsExpanded);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "simple_expander");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "display:flex; cursor:pointer; user-select:none;");
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, toggle));
        builder.OpenComponent<MudBlazor.MudIcon>(5);
        builder.AddComponentParameter(6, "Icon", IsExpanded ? MudBlazor.Icons.Material.Filled.ExpandLess : MudBlazor.Icons.Material.Filled.ExpandMore);
        builder.AddComponentParameter(7, "Size", MudBlazor.Size.Small);
        builder.AddComponentParameter(8, "Style", "margin:auto 2px;");
        builder.CloseComponent();
        if (TitleContent != null)
        {
            builder.AddContent(9, TitleContent);
        }
        else
        {
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "style", TextStyle);
            builder.AddContent(12, Text);
            builder.CloseElement();
        }
        builder.CloseElement();

        if (IsExpanded)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "simple_expander_content");
            builder.AddContent(15, ChildContent);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}

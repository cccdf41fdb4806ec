// Stand-in for the BlazorContextMenu package, which NuGet does not serve here. Only the members the
// tree calls. One menu entry: a click closes the menu and calls OnClick with the menu's Data.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BlazorContextMenu;

public class Item : ComponentBase
{
    [CascadingParameter] private ContextMenu? Menu { get; set; }

    [Parameter] public EventCallback<ItemClickEventArgs> OnClick { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private async Task onClick(MouseEventArgs e)
    {
        if (!Enabled)
            return;
        var data = Menu?.Data;
        if (Menu != null)
            await Menu.Hide();
        await OnClick.InvokeAsync(new ItemClickEventArgs(e, Menu?.Id, data));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "blazor-context-menu__item" + (Enabled ? null : " blazor-context-menu__item--disabled"));
        builder.AddAttribute(2, "style", Enabled ? "padding:4px 12px; cursor:pointer; display:flex; align-items:center;" : "padding:4px 12px; display:flex; align-items:center; opacity:0.5;");
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}

// Stand-in for the BlazorContextMenu package, which NuGet does not serve here. Only the members the
// tree calls. Wraps its content; a right-click on it opens the menu named by MenuId with Data.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BlazorContextMenu;

public class ContextMenuTrigger : ComponentBase
{
    [Inject] private BlazorContextMenuService Service { get; set; } = default!;

    [Parameter] public string MenuId { get; set; } = default!;
    [Parameter] public object? Data { get; set; }
    [Parameter] public bool StopPropagation { get; set; } = true;
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object>? Attributes { get; set; }

    private Task onContextMenu(MouseEventArgs e)
    {
        var menu = Service.Find(MenuId);
        return menu?.Show(e.ClientX, e.ClientY, Data) ?? Task.CompletedTask;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, Attributes);
        builder.AddAttribute(2, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, onContextMenu));
        builder.AddEventPreventDefaultAttribute(3, "oncontextmenu", true);
        builder.AddEventStopPropagationAttribute(4, "oncontextmenu", StopPropagation);
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }
}

// Stand-in for the BlazorContextMenu package, which NuGet does not serve here. Only the members the
// tree calls. The menu renders nothing until a ContextMenuTrigger with its Id is right-clicked; it
// then shows its items at the mouse position, and a click anywhere else closes it.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace BlazorContextMenu;

public class ContextMenu : ComponentBase, IDisposable
{
    [Inject] private BlazorContextMenuService Service { get; set; } = default!;

    [Parameter] public string Id { get; set; } = default!;
    [Parameter] public string? CssClass { get; set; }
    [Parameter] public RenderFragment<MenuRenderingContext>? ChildContent { get; set; }

    private string? registeredId;
    private bool visible;
    private double left, top;

    internal object? Data { get; private set; }

    protected override void OnParametersSet()
    {
        if (registeredId != Id)
        {
            if (registeredId != null)
                Service.Unregister(this);
            Service.Register(this);
            registeredId = Id;
        }
    }

    internal Task Show(double x, double y, object? data)
    {
        return InvokeAsync(() =>
        {
            left = x;
            top = y;
            Data = data;
            visible = true;
            StateHasChanged();
        });
    }

    internal Task Hide()
    {
        return InvokeAsync(() =>
        {
            if (!visible)
                return;
            visible = false;
            StateHasChanged();
        });
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!visible)
            return;

        // The overlay catches the click outside the menu that closes it.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "position:fixed; left:0; top:0; right:0; bottom:0; z-index:9998;");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Hide));
        builder.AddAttribute(3, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, Hide));
        builder.AddEventPreventDefaultAttribute(4, "oncontextmenu", true);
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "id", Id);
        builder.AddAttribute(12, "class", "blazor-context-menu " + CssClass);
        builder.AddAttribute(13, "style", FormattableString.Invariant($"position:fixed; left:{left}px; top:{top}px; z-index:9999; min-width:160px; padding:4px 0; background:var(--mud-palette-surface, #333); color:var(--mud-palette-text-primary, #eee); box-shadow:0 2px 8px rgba(0,0,0,0.5); border-radius:4px;"));
        builder.OpenComponent<CascadingValue<ContextMenu>>(14);
        builder.AddComponentParameter(15, "Value", this);
        builder.AddComponentParameter(16, "IsFixed", true);
        if (ChildContent != null)
            builder.AddComponentParameter(17, "ChildContent", ChildContent(new MenuRenderingContext(Id, Data)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    public void Dispose()
    {
        if (registeredId != null)
            Service.Unregister(this);
    }
}

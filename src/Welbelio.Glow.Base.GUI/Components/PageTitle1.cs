using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Welbelio.Glow.Base.GUI.Components;

/// <summary>
/// A page's title line: a back button (unless AllowBack is off), the icon and the title. Before
/// going back it asks CaptureBackButton, when given; false keeps the page.
/// </summary>
public class PageTitle1 : ComponentBase
{
    [Inject] private IJSRuntime JSRuntime { get; set; }

    [Parameter] public string Icon { get; set; }
    [Parameter] public bool AllowBack { get; set; } = true;
    [Parameter] public Func<Task<bool>> CaptureBackButton { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    private async Task goBack()
    {
        if (CaptureBackButton != null && !await CaptureBackButton())
            return;
        try
        {
            await JSRuntime.InvokeVoidAsync("history.back");
        }
        catch { }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page_title");
        builder.AddAttribute(2, "style", "display:flex; align-items:center; gap:8px; margin:6px 4px;");
        if (AllowBack)
        {
            builder.OpenComponent<MudBlazor.MudIconButton>(3);
            builder.AddComponentParameter(4, "Icon", MudBlazor.Icons.Material.Filled.ArrowBack);
            builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, goBack));
            builder.CloseComponent();
        }
        if (Icon != null)
        {
            builder.OpenElement(6, "img");
            builder.AddAttribute(7, "src", Icon);
            builder.AddAttribute(8, "width", "32");
            builder.AddAttribute(9, "height", "32");
            builder.CloseElement();
        }
        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "style", "font-size:22px;");
        builder.AddContent(12, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}

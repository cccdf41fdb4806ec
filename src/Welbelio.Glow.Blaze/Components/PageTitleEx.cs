// The page heading the Blaze pages put at their top: an icon, a title and, when asked, a refresh
// button. Written from its callers (Icon or MudIcon, Title, HasRefresh, OnRefreshClick, and the
// back button: AllowBack, CaptureBackButton answering whether to leave, DidNotPushedBreadcrumb,
// NoInfo).
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Welbelio.Glow.Blaze.Components;

public class PageTitleEx : ComponentBase
{
    [Parameter] public string Icon { get; set; }
    [Parameter] public string Title { get; set; }
    [Parameter] public bool HasRefresh { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnRefreshClick { get; set; }
    [Parameter] public string MudIcon { get; set; }
    [Parameter] public bool AllowBack { get; set; } = true;
    [Parameter] public Func<Task<bool>> CaptureBackButton { get; set; }
    [Parameter] public bool DidNotPushedBreadcrumb { get; set; }
    [Parameter] public bool NoInfo { get; set; }

    [Inject] IJSRuntime JS { get; set; }

    async Task Back()
    {
        if (CaptureBackButton != null && !await CaptureBackButton())
            return;
        await JS.InvokeVoidAsync("history.back");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(b => b.AddContent(0, Title)));
        builder.CloseComponent();

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "page_title");
        builder.AddAttribute(4, "style", "display:flex; align-items:center; gap:10px;");
        if (AllowBack && !DidNotPushedBreadcrumb)
        {
            builder.OpenComponent<MudIconButton>(13);
            builder.AddComponentParameter(14, "Icon", Icons.Material.Filled.ArrowBack);
            builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Back));
            builder.CloseComponent();
        }
        if (!string.IsNullOrEmpty(MudIcon))
        {
            builder.OpenComponent<MudBlazor.MudIcon>(16);
            builder.AddComponentParameter(17, "Icon", MudIcon);
            builder.CloseComponent();
        }
        if (!string.IsNullOrEmpty(Icon))
        {
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "src", Icon);
            builder.AddAttribute(7, "style", "height:32px;");
            builder.CloseElement();
        }
        builder.OpenElement(8, "h2");
        builder.AddContent(9, Title);
        builder.CloseElement();
        if (HasRefresh)
        {
            builder.OpenComponent<MudIconButton>(10);
            builder.AddComponentParameter(11, "Icon", Icons.Material.Filled.Refresh);
            builder.AddComponentParameter(12, "OnClick", OnRefreshClick);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}

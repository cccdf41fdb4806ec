// A service's console logs (log entries outside any ray), loaded once and then followed every
// couple of seconds, with entity and category filters, non-orphan entries on request, and
// clearing. Written from its caller, the service page (BusyPage, Channel, ServiceName,
// TopOffset: the height above the list, which fills the rest of the window), over
// OrphanRayInspectorViewModel; the entries are drawn by LogEntriesChunk.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;

namespace Welbelio.Glow.Blaze.Components.OrphanRayInspector;

public class Inspector : ComponentBase, IDisposable
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public string ServiceName { get; set; }
    [Parameter] public int TopOffset { get; set; }

    OrphanRayInspectorViewModel ViewModel;
    Timer timer;

    protected override async Task OnInitializedAsync()
    {
        ViewModel = new OrphanRayInspectorViewModel(BusyPage, Channel) { ServiceName = ServiceName };
        await BusyPage.Initialized;
        await ViewModel.UpdateLogsAsync();
        timer = new Timer(_ => InvokeAsync(async () =>
        {
            if (await ViewModel.timer_Tick())
                StateHasChanged();
        }), null, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2));
    }

    async Task Reload()
    {
        await ViewModel.UpdateLogsAsync();
        StateHasChanged();
    }

    async Task Filter_EntityId_Changed(string value)
    {
        ViewModel.Filter_EntityId = value;
        await Reload();
    }

    async Task Filter_Category_Changed(string value)
    {
        ViewModel.Filter_Category = value;
        await Reload();
    }

    async Task IncludeNonOrphan_Changed(bool value)
    {
        ViewModel.IncludeNonOrhpan = value;
        await Reload();
    }

    async Task Clear_Click()
    {
        await ViewModel.btn_Clear_Click();
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ViewModel == null)
            return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page_toolbar_w_padding");
        builder.AddAttribute(2, "style", "display:flex; align-items:center; gap:10px;");

        builder.OpenComponent<MudSelect<string>>(3);
        builder.AddComponentParameter(4, "Label", "Entity");
        builder.AddComponentParameter(5, "Style", "min-width:200px;");
        builder.AddComponentParameter(6, "Value", ViewModel.Filter_EntityId);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, Filter_EntityId_Changed));
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(b =>
        {
            option(b, null, "All entities");
            foreach (var e in ViewModel.Entities)
                option(b, e.Id, e.UIString);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudSelect<string>>(9);
        builder.AddComponentParameter(10, "Label", "Category");
        builder.AddComponentParameter(11, "Style", "min-width:200px;");
        builder.AddComponentParameter(12, "Value", ViewModel.Filter_Category);
        builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<string>(this, Filter_Category_Changed));
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(b =>
        {
            option(b, null, "All categories");
            foreach (var c in ViewModel.Categories.ToList())
                option(b, c, c);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudCheckBox<bool>>(15);
        builder.AddComponentParameter(16, "Label", "Include non-orphans");
        builder.AddComponentParameter(17, "Value", ViewModel.IncludeNonOrhpan);
        builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<bool>(this, IncludeNonOrphan_Changed));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(19);
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(20);
        builder.AddComponentParameter(21, "StartIcon", Icons.Material.Filled.Refresh);
        builder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Reload));
        builder.AddComponentParameter(23, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Refresh")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(24);
        builder.AddComponentParameter(25, "StartIcon", Icons.Material.Filled.Delete);
        builder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Clear_Click));
        builder.AddComponentParameter(27, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Clear")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "orphan_ray_entries");
        builder.AddAttribute(30, "style", $"height:calc(100vh - {TopOffset}px); overflow-y:auto;");
        if (ViewModel.EntryChunks.All(c => c.Entries.Count == 0))
        {
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "style", "opacity:0.6; padding:10px;");
            builder.AddContent(33, "No console logs.");
            builder.CloseElement();
        }
        foreach (var chunk in ViewModel.EntryChunks)
        {
            builder.OpenComponent<LogEntriesChunk>(34);
            builder.SetKey(chunk);
            builder.AddComponentParameter(35, "Chunk", chunk);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    static void option(RenderTreeBuilder b, string value, string text)
    {
        b.OpenComponent<MudSelectItem<string>>(0);
        b.AddComponentParameter(1, "Value", value);
        b.AddComponentParameter(2, "ChildContent", (RenderFragment)(c => c.AddContent(0, text)));
        b.CloseComponent();
    }

    public void Dispose()
    {
        timer?.Dispose();
    }
}

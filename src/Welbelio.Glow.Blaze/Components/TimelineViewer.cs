// The timeline of events (who added, removed, enabled... what) for a quantum space or a user,
// newest first: a search box, the events as coloured text runs, and a "Load more" button.
// Written from its callers (BusyPage, Channel, QuantumSpaceId, UserId) over
// TimelineViewerViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.SPChannel;
using TextRunColor = Welbelio.Glow.Base.Blaze.ViewModels.Components.TimelineViewerViewModel.TextRunColor;

namespace Welbelio.Glow.Blaze.Components;

public class TimelineViewer : ComponentBase
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long? QuantumSpaceId { get; set; }
    [Parameter] public long? UserId { get; set; }

    TimelineViewerViewModel ViewModel;

    protected override void OnInitialized()
    {
        ViewModel = new TimelineViewerViewModel(BusyPage, Channel);
    }

    protected override async Task OnParametersSetAsync()
    {
        if (ViewModel.QuantumSpaceId != QuantumSpaceId || ViewModel.UserId != UserId || ViewModel.Items.Count == 0)
        {
            ViewModel.QuantumSpaceId = QuantumSpaceId;
            ViewModel.UserId = UserId;
            await ViewModel.Reload();
        }
    }

    async Task LoadMore()
    {
        await ViewModel.LoadMoreAsync();
    }

    static string ColorOf(TextRunColor c) => c switch
    {
        TextRunColor.White => "#ffffff",
        TextRunColor.Red => "#ff6b6b",
        TextRunColor.Gray => "#9e9e9e",
        TextRunColor.ValueType_User => "#7ec8ff",
        TextRunColor.ValueType_QuantumSpace => "#c39bff",
        TextRunColor.Action_Added or TextRunColor.Action_Enabled => "#7fd67f",
        TextRunColor.Action_Removed or TextRunColor.Action_Disabled => "#ff8a80",
        TextRunColor.TextHighlight => "#ffd54f",
        _ => null,
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", "Search");
        builder.AddComponentParameter(2, "Value", ViewModel.SearchFilterText);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, text => ViewModel.ReApplyFilter(text)));
        builder.AddComponentParameter(4, "Immediate", true);
        builder.CloseComponent();

        foreach (var ev in ViewModel.Items_Filtered)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "timeline_event");
            builder.AddAttribute(7, "style", "padding:4px 0; border-bottom:1px solid #333;");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "style", "opacity:0.7; font-size:smaller; margin-right:8px;");
            builder.AddAttribute(10, "title", ev.TimestampStr);
            builder.AddContent(11, ev.TimestampPassed);
            builder.CloseElement();
            if (ev.TextRuns != null)
            {
                foreach (var run in ev.TextRuns)
                {
                    builder.OpenElement(12, "span");
                    var color = ColorOf(run.Foreground);
                    var back = run.HighlightBackground == TextRunColor.HighlightBackground ? " background-color:rgba(255,255,255,0.12);" : "";
                    builder.AddAttribute(13, "style", (color != null ? $"color:{color};" : "") + back);
                    if (run.Tooltip != null)
                        builder.AddAttribute(14, "title", run.Tooltip);
                    builder.AddContent(15, run.Text);
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddContent(16, ev.Text);
            }
            builder.CloseElement();
        }

        if (ViewModel.ShowLoadMoreButton)
        {
            builder.OpenComponent<MudButton>(17);
            builder.AddComponentParameter(18, "Variant", Variant.Outlined);
            builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, LoadMore));
            builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Load more")));
            builder.CloseComponent();
        }
    }
}

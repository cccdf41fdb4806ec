/*
 * Blazor component that takes its busy page, channel and entity details as parameters, builds an
 * analytics view model from the busy page and channel, and loads it once the busy page reports it
 * is initialized. Blazor runs the synchronous OnInitialized before OnInitializedAsync, so the view
 * model always exists before loading begins.
 */
using MudBlazor;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.Analytics;
using Welbelio.Glow.Blaze.Components.HistoricalData;
using Welbelio.Glow.Base.GUI.Components.Toolbar;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics;

namespace Welbelio.Glow.Blaze.Components.Analytics;

public partial class AnalyticsViewer : ComponentBase
{
    [Inject]
    private ILogger<AnalyticsViewer> logger { get; set; }
    private AnalyticsViewerViewModel ViewModel { get; set; }

    [Parameter]
    public IBusyPage? BusyPage { get; set; }
    [Parameter]
    public IChannel? Channel { get; set; }
    [Parameter]
    public string? ServiceName { get; set; }
    [Parameter]
    public string? ModuleName { get; set; }
    [Parameter]
    public string? EntityId { get; set; }
    [Parameter]
    public string? EntityType { get; set; }

    private DateTime? StartDate { get; set; }
    private DateTime? EndDate { get; set; }

    /// <summary>
    /// Both dates must be set for historical mode; a single set date still counts as live viewing.
    /// </summary>
    private bool IsViewingHistoricalData => StartDate is not null && EndDate is not null;


    private int activePanelIndex { get; set; }

    private int MaxResultCount { get; set; } = 100;
    private AggregationPeriod AggregationPeriod { get; set; }

    protected override void OnInitialized()
    {
        ViewModel = new AnalyticsViewerViewModel(BusyPage, Channel);
    }

    protected override async Task OnInitializedAsync()
    {
        // Loading starts only after the busy page's Initialized task completes.
        await BusyPage.Initialized;
        // If ViewModel is null, the fallback awaits an already completed task, so nothing loads.
        await (ViewModel?.Load() ?? Task.CompletedTask);
    }
}

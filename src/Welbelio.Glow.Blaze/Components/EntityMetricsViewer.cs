// One entity's metrics as charts (health, CPU, memory, disk, requests, durations, status codes,
// database, network), live every few seconds or over a chosen historical range. Written from its
// caller (BusyPage, Channel, QuantumSpaceId, EntityId, EntityType) over
// EntityMetricsViewerViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Blaze.Components.HistoricalData;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Blaze.Components;

public class EntityMetricsViewer : ComponentBase, IDisposable
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long? QuantumSpaceId { get; set; }
    [Parameter] public string EntityId { get; set; }
    [Parameter] public string EntityType { get; set; }

    EntityMetricsViewerViewModel ViewModel;
    Timer timer;
    DateTime? startDate, endDate;

    protected override async Task OnInitializedAsync()
    {
        ViewModel = new EntityMetricsViewerViewModel(BusyPage, Channel)
        {
            QuantumSpaceId = QuantumSpaceId,
            EntityId = EntityId,
            EntityType = EntityType,
        };
        await ViewModel.Reload();
        timer = new Timer(_ => InvokeAsync(async () =>
        {
            if (!ViewModel.IsViewingHistoricalData)
            {
                await ViewModel.reloadEntitiesTimer_TickAsync();
                StateHasChanged();
            }
        }), null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
    }

    async Task Range_Changed(DateTime? start, DateTime? end)
    {
        startDate = start;
        endDate = end;
        await ViewModel.Metrics_StartEnd_Changed(start, end, corrected => startDate = corrected);
        await ViewModel.Reload();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ViewModel == null)
            return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "margin-bottom:6px;");
        builder.AddContent(2, (ViewModel.IsOnline ? "Online" : "Offline") + $" · Health {(int)(ViewModel.Health * 100)}%");
        builder.CloseElement();
        builder.OpenComponent<HistoricalDataSelector>(3);
        builder.AddComponentParameter(4, "StartDate", startDate);
        builder.AddComponentParameter(5, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, d => Range_Changed(d, endDate)));
        builder.AddComponentParameter(6, "EndDate", endDate);
        builder.AddComponentParameter(7, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, d => Range_Changed(startDate, d)));
        builder.CloseComponent();
        builder.AddContent(8, b => MetricsCharts.Render(b, ViewModel.DataPointCount,
            ("Health", ViewModel.AddDataPoint_Health, 1),
            ("CPU", ViewModel.AddDataPoint_CPU, 2),
            ("Memory", ViewModel.AddDataPoint_Memory, 2),
            ("Disk", ViewModel.AddDataPoint_Disk, 2),
            ("Requests", ViewModel.AddDataPoint_RequestCount, 1),
            ("Request Duration", ViewModel.AddDataPoint_RequestDuration, 5),
            ("Response Status Codes", ViewModel.AddDataPoint_ResponseStatusCodes, 4),
            ("DB Query Duration", ViewModel.AddDataPoint_DBQueryDuration, 5),
            ("Network", ViewModel.AddDataPoint_Network, 2)));
    }

    public void Dispose()
    {
        timer?.Dispose();
    }
}

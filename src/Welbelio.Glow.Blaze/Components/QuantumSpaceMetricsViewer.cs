// The quantum space's metrics as charts (health, CPU, memory, disk, requests, durations, status
// codes, database, network, clients), live every few seconds or over a chosen historical range.
// Written from its caller (BusyPage, Channel, QuantumSpaceId) over
// QuantumSpaceMetricsViewerViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Blaze.Components.HistoricalData;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Blaze.Components;

public class QuantumSpaceMetricsViewer : ComponentBase, IDisposable
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }

    QuantumSpaceMetricsViewerViewModel ViewModel;
    Timer timer;
    DateTime? startDate, endDate;

    protected override async Task OnInitializedAsync()
    {
        ViewModel = new QuantumSpaceMetricsViewerViewModel(BusyPage, Channel) { QuantumSpaceId = QuantumSpaceId };
        await ViewModel.Reload();
        timer = new Timer(_ => InvokeAsync(async () =>
        {
            if (!ViewModel.IsViewingHistoricalData)
                await ViewModel.sampleFetchTimer_TickAsync();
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
        builder.OpenComponent<HistoricalDataSelector>(0);
        builder.AddComponentParameter(1, "StartDate", startDate);
        builder.AddComponentParameter(2, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, d => Range_Changed(d, endDate)));
        builder.AddComponentParameter(3, "EndDate", endDate);
        builder.AddComponentParameter(4, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, d => Range_Changed(startDate, d)));
        builder.CloseComponent();
        builder.AddContent(5, b => MetricsCharts.Render(b, ViewModel.DataPointCount,
            ("Health", ViewModel.AddDataPoint_Health, 5),
            ("CPU", ViewModel.AddDataPoint_CPU, 5),
            ("Memory", ViewModel.AddDataPoint_Memory, 5),
            ("Disk Free", ViewModel.AddDataPoint_Disk_Free, 5),
            ("Requests", ViewModel.AddDataPoint_RequestCount, 3),
            ("Request Duration", ViewModel.AddDataPoint_RequestDuration, 5),
            ("Response Status Codes", ViewModel.AddDataPoint_ResponseStatusCodes, 4),
            ("DB Query Duration", ViewModel.AddDataPoint_DBQueryDuration, 5),
            ("Network", ViewModel.AddDataPoint_Network, 2),
            ("Connected Clients", ViewModel.AddDataPoint_ConnectedClients, 2)));
    }

    public void Dispose()
    {
        timer?.Dispose();
    }
}

// The service's metrics as charts (health, CPU, memory, requests, durations, status codes,
// database, network), live every few seconds or over a chosen historical range. Written from its
// caller, the service page (BusyPage, Channel, ServiceName), over ServiceMetricsViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service.Components;
using Welbelio.Glow.Blaze.Components.HistoricalData;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Services.Service;

public class ServiceMetrics : ComponentBase, IDisposable
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public string ServiceName { get; set; }

    ServiceMetricsViewModel ViewModel;
    Timer timer;
    DateTime? startDate, endDate;

    protected override async Task OnInitializedAsync()
    {
        ViewModel = new ServiceMetricsViewModel(BusyPage, Channel, ServiceName);
        await BusyPage.Initialized;
        await ViewModel.LoadServiceInfo();
        timer = new Timer(_ => InvokeAsync(() => ViewModel.metricsUpdateTimer_TickAsync()), null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
    }

    async Task Range_Changed(DateTime? start, DateTime? end)
    {
        startDate = start;
        endDate = end;
        await ViewModel.Metrics_StartEnd_Changed(start, end, corrected => startDate = corrected);
        await ViewModel.UpdateMetrics();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ViewModel == null)
            return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex; align-items:center; margin-bottom:6px;");
        builder.OpenComponent<HistoricalDataSelector>(2);
        builder.AddComponentParameter(3, "StartDate", startDate);
        builder.AddComponentParameter(4, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, d => Range_Changed(d, endDate)));
        builder.AddComponentParameter(5, "EndDate", endDate);
        builder.AddComponentParameter(6, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, d => Range_Changed(startDate, d)));
        builder.CloseComponent();
        builder.OpenComponent<MudSpacer>(7);
        builder.CloseComponent();
        builder.OpenComponent<HistoricalDataIndicator>(8);
        builder.AddComponentParameter(9, "IsViewingHistoricalData", ViewModel.IsViewingHistoricalData);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddContent(10, b => MetricsCharts.Render(b, ViewModel.DataPointCount,
            ("Health", ViewModel.AddDataPoint_Health, 5),
            ("CPU", ViewModel.AddDataPoint_CPU, 5),
            ("Memory", ViewModel.AddDataPoint_Memory, 5),
            ("Requests", ViewModel.AddDataPoint_RequestCount, 2),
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

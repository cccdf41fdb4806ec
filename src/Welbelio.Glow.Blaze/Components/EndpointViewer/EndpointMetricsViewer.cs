// One endpoint's metrics as charts (requests, durations, status codes, database), live every few
// seconds or over the historical range the endpoint viewer has chosen. Written from its caller
// (BusyPage, Channel, QuantumSpaceId, EntityId, EntityType, ServiceName, ModuleName, EndpointName,
// startDate, endDate) over EndpointMetricsViewerViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.EndpointViewer;

namespace Welbelio.Glow.Blaze.Components.EndpointViewer;

public class EndpointMetricsViewer : ComponentBase, IDisposable
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }
    [Parameter] public string EntityId { get; set; }
    [Parameter] public string EntityType { get; set; }
    [Parameter] public string ServiceName { get; set; }
    [Parameter] public string ModuleName { get; set; }
    [Parameter] public string EndpointName { get; set; }
    [Parameter] public DateTime? StartDate { get; set; }
    [Parameter] public DateTime? EndDate { get; set; }

    EndpointMetricsViewerViewModel ViewModel;
    Timer timer;

    protected override async Task OnParametersSetAsync()
    {
        if (ViewModel == null)
        {
            ViewModel = new EndpointMetricsViewerViewModel(BusyPage, Channel, QuantumSpaceId);
            await BusyPage.Initialized;
            timer = new Timer(_ => InvokeAsync(() => ViewModel.reloadTimer_TickAsync()), null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
        }
        else if (ViewModel.EntityId == EntityId && ViewModel.EntityType == EntityType && ViewModel.ServiceName == ServiceName
            && ViewModel.ModuleName == ModuleName && ViewModel.EndpointName == EndpointName && ViewModel.StartDate == StartDate && ViewModel.EndDate == EndDate)
            return;
        ViewModel.EntityId = EntityId;
        ViewModel.EntityType = EntityType;
        ViewModel.ServiceName = ServiceName;
        ViewModel.ModuleName = ModuleName;
        ViewModel.EndpointName = EndpointName;
        await ViewModel.Metrics_StartEnd_Changed(StartDate, EndDate, null);
        await ViewModel.Load();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ViewModel == null)
            return;
        builder.AddContent(0, b => MetricsCharts.Render(b, ViewModel.DataPointCount,
            ("Requests", ViewModel.AddDataPoint_RequestCount, 2),
            ("Request Duration", ViewModel.AddDataPoint_RequestDuration, 5),
            ("Response Status Codes", ViewModel.AddDataPoint_ResponseStatusCodes, 4),
            ("DB Query Duration", ViewModel.AddDataPoint_DBQueryDuration, 5)));
    }

    public void Dispose()
    {
        timer?.Dispose();
    }
}

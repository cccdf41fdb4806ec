// The quantum space's log counts for the last days as one stacked bar per day (information,
// warnings, errors), refreshed every minute. Written from its caller (BusyPage, Channel,
// QuantumSpaceId, and ServiceName for one service's logs) over LogsGraphViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Blaze.Components;

public class LogsGraph : ComponentBase, IDisposable
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }
    [Parameter] public string ServiceName { get; set; }

    LogsGraphViewModel ViewModel;
    Timer timer;

    protected override async Task OnInitializedAsync()
    {
        ViewModel = new LogsGraphViewModel(BusyPage, Channel) { QuantumSpaceId = QuantumSpaceId, ServiceName = ServiceName };
        await ViewModel.Load();
        timer = new Timer(_ => InvokeAsync(async () =>
        {
            await ViewModel.sampleFetchTimer_TickAsync();
            StateHasChanged();
        }), null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ViewModel == null)
            return;
        int max = Math.Max(1, ViewModel.Data.Max(d => d.Information + d.Warnings + d.Errors));
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "logs_graph");
        builder.AddAttribute(2, "style", "display:flex; align-items:flex-end; gap:2px; height:120px;");
        foreach (var day in ViewModel.Data)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "title", $"{day.Date:yyyy-MM-dd} : {day.Information} information, {day.Warnings} warnings, {day.Errors} errors");
            builder.AddAttribute(5, "style", "flex:1; display:flex; flex-direction:column-reverse; height:100%;");
            void bar(int seq, int count, string color)
            {
                builder.OpenElement(seq, "div");
                builder.AddAttribute(seq + 1, "style", $"height:{(100.0 * count / max).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)}%; background-color:{color};");
                builder.CloseElement();
            }
            bar(6, day.Information, "#4f8bd6");
            bar(8, day.Warnings, "#e0b44c");
            bar(10, day.Errors, "#d9534f");
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    public void Dispose()
    {
        timer?.Dispose();
    }
}

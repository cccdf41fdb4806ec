// The quantum space's live figures at the top of its dashboard: health, CPU, memory, requests,
// connected clients and network traffic, refreshed every few seconds. Written from its caller
// (BusyPage, Channel, QuantumSpaceId) over QuantumSpaceHUDViewModel.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Blaze.Components;

public class QuantumSpaceHUD : ComponentBase, IDisposable
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }

    QuantumSpaceHUDViewModel ViewModel;
    Timer timer;

    protected override async Task OnInitializedAsync()
    {
        ViewModel = new QuantumSpaceHUDViewModel(BusyPage, Channel) { QuantumSpaceId = QuantumSpaceId };
        await ViewModel.Load();
        timer = new Timer(_ => InvokeAsync(async () =>
        {
            await ViewModel.sampleFetchTimer_TickAsync();
            StateHasChanged();
        }), null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
    }

    void Figure(RenderTreeBuilder builder, string label, string value, string tooltip = null)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex; flex-direction:column; align-items:center; padding:4px 12px;");
        if (tooltip != null)
            builder.AddAttribute(2, "title", tooltip);
        builder.OpenElement(3, "span");
        builder.AddAttribute(4, "style", "font-size:11px; opacity:0.7;");
        builder.AddContent(5, label);
        builder.CloseElement();
        builder.OpenElement(6, "span");
        builder.AddAttribute(7, "style", "font-size:16px;");
        builder.AddContent(8, value);
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ViewModel == null)
            return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "qspace_hud");
        builder.AddAttribute(2, "style", "display:flex; flex-wrap:wrap; gap:4px;" + (ViewModel.IsEnabled ? "" : " opacity:0.5;"));
        builder.AddContent(3, b => Figure(b, "Health", ViewModel.Health < 0 ? "-" : $"{(int)(ViewModel.Health * 100)}%", ViewModel.HealthTooltip));
        builder.AddContent(4, b => Figure(b, "CPU", $"{ViewModel.CPU}%", ViewModel.CPUTooltip));
        builder.AddContent(5, b => Figure(b, "Memory", $"{ViewModel.MemoryStr} / {ViewModel.MemoryTotalStr}"));
        builder.AddContent(6, b => Figure(b, "Requests", ViewModel.Requests.ToString()));
        builder.AddContent(7, b => Figure(b, "Clients", ViewModel.ConnectedClients.ToString()));
        builder.AddContent(8, b => Figure(b, "Network Rx / Tx", ViewModel.NetworkStr));
        builder.CloseElement();
    }

    public void Dispose()
    {
        timer?.Dispose();
    }
}

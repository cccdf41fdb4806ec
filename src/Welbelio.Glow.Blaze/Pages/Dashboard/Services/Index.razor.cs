using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Services;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Services")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Services" });

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Services", "/img/Service.png");
            await ViewModel.UpdateServices();
            // the services' metrics, live as on the service page
            timer = new Timer(_ => InvokeAsync(async () => { await ViewModel.metricsUpdateTimer_TickAsync(); StateHasChanged(); }), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5));

            MarkInitialized();
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    private async Task btn_Refresh_Click()
        => await ViewModel.UpdateServices();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/Service.png");
        builder.AddComponentParameter(2, "Title", "Services");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(20);
        builder.AddComponentParameter(21, "Label", "Filter");
        builder.AddComponentParameter(22, "Immediate", true);
        builder.AddComponentParameter(23, "Text", ViewModel.SearchFilterText);
        builder.AddComponentParameter(24, "TextChanged", EventCallback.Factory.Create<string>(this, t => ViewModel.ReApplyFilter(t)));
        builder.CloseComponent();

        builder.OpenElement(5, "ul");
        foreach (var service in ViewModel.Services_Filtered)
        {
            builder.OpenElement(6, "li");
            builder.SetKey(service);
            builder.OpenElement(7, "a");
            builder.AddAttribute(8, "href", Service.Index.BuildURI(QuantumSpace, service.Model?.Name));
            builder.AddContent(9, service.Model?.Name);
            builder.CloseElement();
            builder.AddContent(10, " " + service.HealthTooltip + (service.IsDefault ? " (default)" : "") + "  " + service.Status);
            builder.OpenComponent<MudButton>(11);
            builder.AddComponentParameter(12, "Variant", Variant.Text);
            builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.btn_EnableDisable_Click(service, !service.IsEnabled)));
            builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(b => b.AddContent(0, service.IsEnabled ? "Disable" : "Enable")));
            builder.CloseComponent();
            builder.OpenComponent<MudButton>(15);
            builder.AddComponentParameter(16, "Variant", Variant.Text);
            builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.btn_Restart_Click(service)));
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Restart")));
            builder.CloseComponent();
            builder.AddContent(19, b => MetricsCharts.Render(b, service.DataPointCount,
                ("Health", service.AddDataPoint_Health, 5),
                ("CPU", service.AddDataPoint_CPU, 5),
                ("Memory", service.AddDataPoint_Memory, 5),
                ("Requests", service.AddDataPoint_RequestCount, 2),
                ("Request Duration", service.AddDataPoint_RequestDuration, 5),
                ("Response Status Codes", service.AddDataPoint_ResponseStatusCodes, 4),
                ("DB Query Duration", service.AddDataPoint_DBQueryDuration, 5),
                ("Network", service.AddDataPoint_Network, 2)));
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    Timer? timer;

    protected override void OnDispose() => timer?.Dispose();
}

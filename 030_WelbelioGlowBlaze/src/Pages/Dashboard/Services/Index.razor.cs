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

        builder.OpenElement(5, "ul");
        foreach (var service in ViewModel.Services_Filtered)
        {
            builder.OpenElement(6, "li");
            builder.SetKey(service);
            builder.OpenElement(7, "a");
            builder.AddAttribute(8, "href", Service.Index.BuildURI(QuantumSpace, service.Model?.Name));
            builder.AddContent(9, service.Model?.Name);
            builder.CloseElement();
            builder.AddContent(10, " " + service.HealthTooltip);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

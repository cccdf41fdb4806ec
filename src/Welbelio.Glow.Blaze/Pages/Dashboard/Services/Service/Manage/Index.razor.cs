using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service.Manage;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Services.Service.Manage;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Service/{ServiceName}/Manage")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace, string ServiceName)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Service", ServiceName, "Manage" });

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }
    [Parameter] public string ServiceName { get; set; } = null!;

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager, ServiceName);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Manage [" + ServiceName + "]", "/img/gear.png");
            await ViewModel.LoadServiceInfo();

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
        => await ViewModel.LoadServiceInfo();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/gear.png");
        builder.AddComponentParameter(2, "Title", "Manage [" + ServiceName + "]");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(5);
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(b => b.AddContent(0,
            (ViewModel.IsEnabled ? "Enabled" : "Disabled") + (ViewModel.IsDefault ? " (default)" : "")
            + " - Deployment " + ViewModel.DeploymentId + " v" + ViewModel.DeploymentVersion)));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(7);
        builder.AddComponentParameter(8, "Variant", Variant.Outlined);
        builder.AddComponentParameter(9, "Class", "ma-2");
        builder.AddComponentParameter(10, "Disabled", ViewModel.IsQSpaceDisabled);
        builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.btn_EnableDisable_Click(!ViewModel.IsEnabled)));
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(b => b.AddContent(0, ViewModel.IsEnabled ? "Disable" : "Enable")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(13);
        builder.AddComponentParameter(14, "Variant", Variant.Outlined);
        builder.AddComponentParameter(15, "Class", "ma-2");
        builder.AddComponentParameter(16, "Disabled", ViewModel.IsQSpaceDisabled);
        builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.btn_Restart_Click));
        builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Restart")));
        builder.CloseComponent();
    }
}

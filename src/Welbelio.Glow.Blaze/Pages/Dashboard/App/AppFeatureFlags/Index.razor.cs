using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppFeatureFlags;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppFeatureFlags;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppFeatureFlags")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppFeatureFlags" });

    /// <summary>
    /// Same page limited to one service; the name travels as the ServiceName query value.
    /// </summary>
    public static string BuildURI(long QuantumSpace, string ServiceName)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppFeatureFlags" }, ("ServiceName", ServiceName));

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? ServiceName { get; set; }

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Feature Flags", "/img/app_features.png");

            ViewModel.ServiceName = ServiceName;
            await ViewModel.LoadAsync();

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
        => await ViewModel.LoadAsync();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/app_features.png");
        builder.AddComponentParameter(2, "Title", ServiceName == null ? "Feature Flags" : "Feature Flags [" + ServiceName + "]");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();
        // Without a service in the address, the flags of the space's shared scope or of one of its
        // services are picked here.
        if (ServiceName == null)
        {
            builder.OpenComponent<MudSelect<MainViewModel.ServiceInfo>>(10);
            builder.AddComponentParameter(11, "Label", "Scope");
            builder.AddComponentParameter(12, "Variant", Variant.Filled);
            builder.AddComponentParameter(13, "Value", ViewModel.SelectedService);
            builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<MainViewModel.ServiceInfo>(this, s => ViewModel.SelectedService = s));
            builder.AddComponentParameter(15, "ToStringFunc", (Func<MainViewModel.ServiceInfo, string>)(s => s?.Label ?? s?.Name));
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(items =>
            {
                foreach (var service in ViewModel.Services)
                {
                    items.OpenComponent<MudSelectItem<MainViewModel.ServiceInfo>>(0);
                    items.AddComponentParameter(1, "Value", service);
                    items.AddComponentParameter(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, service.Label ?? service.Name)));
                    items.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
        builder.OpenComponent<Welbelio.Glow.Blaze.Components.AppFeatures.AppFeatureFlagViewer>(5);
        builder.AddComponentParameter(6, "BusyPage", this);
        builder.AddComponentParameter(7, "Channel", ConnectionManager);
        builder.AddComponentParameter(8, "QuantumSpaceId", QuantumSpace);
        builder.AddComponentParameter(9, "ServiceName", ServiceName ?? ViewModel.SelectedService?.Name);
        builder.CloseComponent();
    }
}

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Hologram")]
public class HologramPage : PageBase<HologramViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Hologram" });

    [Inject] private ILogger<HologramPage> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }

    protected override HologramViewModel ConstructViewModel() => new HologramViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Hologram", "/img/hologram.png");
            // No HologramId: the deployed hologram of the space.
            await ViewModel.LoadAsync(null);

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
        => await ViewModel.LoadAsync(null);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/hologram.png");
        builder.AddComponentParameter(2, "Title", "Hologram");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenElement(5, "ul");
        foreach (var domain in ViewModel.CleanDomains ?? new List<string>())
        {
            builder.OpenElement(6, "li");
            builder.AddContent(7, domain);
            builder.CloseElement();
        }
        builder.CloseElement();

        // The deployed hologram, as the Hologram viewer shows one; its logs links open this
        // space's logs filtered on the service, module and action.
        if (ViewModel.Hologram != null)
        {
            builder.OpenComponent<Welbelio.Glow.Base.GUI.Components.HologramViewer>(8);
            builder.AddComponentParameter(9, "BusyPage", this);
            builder.AddComponentParameter(10, "Channel", ConnectionManager);
            builder.AddComponentParameter(11, "Hologram", ViewModel.Hologram);
            builder.AddComponentParameter(12, "Domain", ViewModel.CleanDomains?.FirstOrDefault());
            builder.AddComponentParameter(13, "AutoCompleteUrlPrefix", ViewModel.CleanDomains);
            builder.AddComponentParameter(14, "ViewLogs", (Action<string, string, string>)((service, module, action) =>
                NavigationManager.NavigateTo(Logs.Index.BuildURI(QuantumSpace, service, module, action))));
            builder.CloseComponent();
        }
    }
}

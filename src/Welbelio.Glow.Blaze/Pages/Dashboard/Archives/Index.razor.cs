using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Archives;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Archives;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Archives")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Archives" });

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
            PushBreadcrumb("Archives", "/img/Archives.png");
            await ViewModel.UpdateArchives();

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
        => await ViewModel.UpdateArchives();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/Archives.png");
        builder.AddComponentParameter(2, "Title", "Archives");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(5);
        builder.AddComponentParameter(6, "Variant", Variant.Text);
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.btn_Purge_Click));
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Purge archives")));
        builder.CloseComponent();

        builder.OpenElement(9, "ul");
        foreach (var archive in ViewModel.Archives)
        {
            builder.OpenElement(10, "li");
            builder.SetKey(archive);
            builder.AddAttribute(11, "title", archive.FullString);
            builder.AddContent(12, archive.TimestampLongLocal + " (" + archive.TimestampPassed + ") - " + archive.Description + (archive.IsDeployed ? " (deployed)" : ""));
            // an archived hologram is deployed again through the Deploy page's archive route
            builder.OpenComponent<MudButton>(13);
            builder.AddComponentParameter(14, "Variant", Variant.Text);
            builder.AddComponentParameter(15, "Href", $"/QuantumSpace/{QuantumSpace}/Dashboard/Deploy/Archive/{archive.HologramId}");
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Deploy")));
            builder.CloseComponent();
            builder.OpenComponent<MudIconButton>(17);
            builder.AddComponentParameter(18, "Icon", Icons.Material.Filled.Delete);
            builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.ctxMenu_Delete_Click(archive)));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Manage" });

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager, QuantumSpace);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Manage", "/img/gear.png");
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

    /// <summary>
    /// One button per management page of this space.
    /// </summary>
    private (string Text, Func<string> Uri)[] Links => new (string, Func<string>)[]
    {
        ("Users", () => Users.Index.BuildURI(QuantumSpace)),
        ("Roles", () => Roles.Index.BuildURI(QuantumSpace)),
        ("Alerts", () => Alerts.Index.BuildURI(QuantumSpace)),
        ("IP Filtering", () => IPFiltering.Index.BuildURI(QuantumSpace)),
        ("Jobs", () => Jobs.Index.BuildURI(QuantumSpace)),
        ("Service Auth Keys", () => ServiceAuthKeys.Index.BuildURI(QuantumSpace)),
    };

    string? maintenanceCookieUrl;

    private async Task btn_MaintenanceCookie_Click()
    {
        try { maintenanceCookieUrl = await ViewModel.GetMaintenanceCookieTokenUrlAsync(); }
        catch (Exception ex) { await ShowOperationError(ex); }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/gear.png");
        builder.AddComponentParameter(2, "Title", "Manage");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        if (ViewModel.HasFaultedAlerts)
        {
            builder.OpenComponent<MudAlert>(5);
            builder.AddComponentParameter(6, "Severity", Severity.Error);
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Some alerts are faulted.")));
            builder.CloseComponent();
        }

        // the link that lets a browser through the space's maintenance mode (its cookie token)
        builder.OpenComponent<MudButton>(13);
        builder.AddComponentParameter(14, "Variant", Variant.Outlined);
        builder.AddComponentParameter(15, "Class", "ma-2");
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_MaintenanceCookie_Click));
        builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Maintenance access link")));
        builder.CloseComponent();
        if (maintenanceCookieUrl != null)
        {
            builder.OpenComponent<MudTextField<string>>(18);
            builder.AddComponentParameter(19, "Label", "Maintenance access link");
            builder.AddComponentParameter(20, "ReadOnly", true);
            builder.AddComponentParameter(21, "Text", maintenanceCookieUrl);
            builder.CloseComponent();
        }

        foreach (var link in Links)
        {
            builder.OpenComponent<MudButton>(8);
            builder.AddComponentParameter(9, "Variant", Variant.Outlined);
            builder.AddComponentParameter(10, "Class", "ma-2");
            builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo(link.Uri())));
            builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(b => b.AddContent(0, link.Text)));
            builder.CloseComponent();
        }
    }
}

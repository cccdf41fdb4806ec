using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Logs;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Logs")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Logs" });

    /// <summary>
    /// Opens the logs filtered on one ray.
    /// </summary>
    public static string BuildURI(long QuantumSpace, string Filter_RayId)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Logs" }, ("Filter_RayId", Filter_RayId));

    /// <summary>
    /// Opens the logs filtered on a service, and optionally one of its modules and actions.
    /// </summary>
    public static string BuildURI(long QuantumSpace, string Filter_ServiceName, string Filter_ModuleName, string Filter_ActionName)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Logs" },
            ("Filter_ServiceName", Filter_ServiceName),
            ("Filter_ModuleName", Filter_ModuleName),
            ("Filter_ActionName", Filter_ActionName));

    /// <summary>
    /// The query keys are the names of the SupplyParameterFromQuery properties below, the same
    /// keys FilterPage uses; property filters travel as one JSON string.
    /// </summary>
    public static string BuildURI(
        long QuantumSpace,
        string Filter_RayId,
        string Filter_RayTag,
        string Filter_EntryMethod,
        string Filter_ClientId,
        string Filter_SourceIP,
        string Filter_DeploymentId,
        string Filter_ServiceName,
        string Filter_ModuleName,
        string Filter_ActionName,
        string Filter_Category,
        string Filter_Message,
        string Filter_AppUserId,
        string Filter_AppUserName,
        string Filter_AppUserEmail,
        List<LogFilterPropertyEntry>? filter_Properties)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Logs" },
            ("Filter_RayId", Filter_RayId),
            ("Filter_RayTag", Filter_RayTag),
            ("Filter_EntryMethod", Filter_EntryMethod),
            ("Filter_ClientId", Filter_ClientId),
            ("Filter_SourceIP", Filter_SourceIP),
            ("Filter_DeploymentId", Filter_DeploymentId),
            ("Filter_ServiceName", Filter_ServiceName),
            ("Filter_ModuleName", Filter_ModuleName),
            ("Filter_ActionName", Filter_ActionName),
            ("Filter_Category", Filter_Category),
            ("Filter_Message", Filter_Message),
            ("Filter_AppUserId", Filter_AppUserId),
            ("Filter_AppUserName", Filter_AppUserName),
            ("Filter_AppUserEmail", Filter_AppUserEmail),
            ("Filter_Properties_Json", filter_Properties?.ToJSON()));

    [Inject]
    private ILogger<Index> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_RayId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_RayTag { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_EntryMethod { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_ClientId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_SourceIP { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_DeploymentId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_ServiceName { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_ModuleName { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_ActionName { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_Category { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_Message { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_AppUserId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_AppUserName { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_AppUserEmail { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Filter_Properties_Json { get; set; }

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Logs", "/img/Logs.png");

            ViewModel.filter_RayId = Filter_RayId;
            ViewModel.filter_RayTag = Filter_RayTag;
            ViewModel.filter_EntryMethod = Filter_EntryMethod;
            ViewModel.filter_ClientId = Filter_ClientId;
            ViewModel.filter_SourceIP = Filter_SourceIP;
            ViewModel.filter_DeploymentId = Filter_DeploymentId;
            ViewModel.filter_ServiceName = Filter_ServiceName;
            ViewModel.filter_ModuleName = Filter_ModuleName;
            ViewModel.filter_ActionName = Filter_ActionName;
            ViewModel.filter_Category = Filter_Category;
            ViewModel.filter_Message = Filter_Message;
            ViewModel.filter_AppUserId = Filter_AppUserId;
            ViewModel.filter_AppUserName = Filter_AppUserName;
            ViewModel.filter_AppUserEmail = Filter_AppUserEmail;
            if (Filter_Properties_Json != null)
                ViewModel.filter_Properties = Filter_Properties_Json.FromJSON<List<LogFilterPropertyEntry>>();

            await ViewModel.UpdateList(BusyCancellationTokenSource?.Token ?? default, true);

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
        => await ViewModel.filter_applied_refresh(false);

    private void btn_Filter_Click()
        => NavigationManager.NavigateTo(FilterPage.BuildURI(
            QuantumSpace,
            ViewModel.filter_RayId,
            ViewModel.filter_RayTag,
            ViewModel.filter_EntryMethod,
            ViewModel.filter_ClientId,
            ViewModel.filter_SourceIP,
            ViewModel.filter_DeploymentId,
            ViewModel.filter_ServiceName,
            ViewModel.filter_ModuleName,
            ViewModel.filter_ActionName,
            ViewModel.filter_Category,
            ViewModel.filter_Message,
            ViewModel.filter_AppUserId,
            ViewModel.filter_AppUserName,
            ViewModel.filter_AppUserEmail,
            ViewModel.filter_Properties));

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/Logs.png");
        builder.AddComponentParameter(2, "Title", "Logs");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(5);
        builder.AddComponentParameter(6, "Variant", Variant.Filled);
        builder.AddComponentParameter(7, "Color", Color.Primary);
        builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Filter_Click));
        builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Filter")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Typo", Typo.body2);
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(b => b.AddContent(0, ViewModel.ShowFromTotal)));
        builder.CloseComponent();

        builder.OpenElement(13, "ul");
        foreach (var ray in ViewModel.LogList)
        {
            builder.OpenElement(14, "li");
            builder.SetKey(ray);
            builder.AddContent(15, ray.RayId + " " + ray.RayTag + " " + ray.TimestampLongLocal + " " + ray.EntriesCountStr);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

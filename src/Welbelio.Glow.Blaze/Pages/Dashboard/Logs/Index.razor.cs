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

    /// <summary>The ray inspector beside the list; a clicked ray is shown in it.</summary>
    Components.RayInspector.Inspector? rayInspector;

    private async Task btn_Ray_Click(MainViewModel.LogRayMV ray)
    {
        if (await ViewModel.btn_LogRayEntry_Click(ray) && rayInspector != null)
            await rayInspector.SetRay(ray);
    }

    /// <summary>A filter picked in the inspector is applied to the list, from its first page.</summary>
    private async Task applyFilter(Action set)
    {
        set();
        await ViewModel.filter_applied_refresh(true);
    }

    private void AddButton(RenderTreeBuilder builder, int sequence, string text, Func<Task> onClick, bool disabled = false)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Text);
        builder.AddComponentParameter(2, "Disabled", disabled);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(b => b.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/Logs.png");
        builder.AddComponentParameter(2, "Title", "Logs");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenComponent<Welbelio.Glow.Base.GUI.Components.Toolbar.Toolbar>(5);
        builder.AddComponentParameter(6, "HasPadding", true);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(toolbar =>
        {
            AddButton(toolbar, 0, "Filter", () => { btn_Filter_Click(); return Task.CompletedTask; });
            AddButton(toolbar, 1, ViewModel.IsViewingSavedLogs ? "View all logs" : "View saved logs", ViewModel.btn_ToggleViewSaved_Click);
            AddButton(toolbar, 2, "Delete rays in view", ViewModel.btn_DeleteRays_Click, ViewModel.FilteredRecords == 0);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Typo", Typo.body2);
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(b => b.AddContent(0, ViewModel.ShowFromTotal)));
        builder.CloseComponent();

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "style", "display:flex; gap:10px;");

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "log_rays");
        builder.AddAttribute(17, "style", "flex: 0 0 460px;");
        foreach (var ray in ViewModel.LogList)
        {
            if (ray.IsIndicator)
            {
                // a day header of the list, not a ray
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "log_day");
                builder.AddContent(20, ray.IndicatorDate + "  (" + ray.IndicatorDatePassed + ")");
                builder.CloseElement();
                continue;
            }

            builder.OpenElement(21, "div");
            builder.SetKey(ray);
            builder.AddAttribute(22, "class", "log_ray" + (ray.IsNew ? " log_ray_new" : null));
            builder.AddAttribute(23, "style", "display:flex; align-items:center;");

            builder.OpenComponent<MudButton>(24);
            builder.AddComponentParameter(25, "Variant", Variant.Text);
            builder.AddComponentParameter(26, "FullWidth", true);
            builder.AddComponentParameter(27, "Style", "justify-content: left; text-transform:none;");
            builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_Ray_Click(ray)));
            builder.AddComponentParameter(29, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "style", "text-align:left; line-height:16px;");
                b.AddContent(2, (ray.IsNew ? "* " : null) + ray.LogLevel + "  " + (ray.RayTag ?? ray.RayId));
                b.AddMarkupContent(3, "<br>");
                b.OpenElement(4, "span");
                b.AddAttribute(5, "style", "font-size:11px; opacity:0.85;");
                b.AddContent(6, ray.TimestampLongLocal + ray.TimestampPassed + " " + ray.EntriesCountStr);
                b.CloseElement();
                b.CloseElement();
            }));
            builder.CloseComponent();

            AddButton(builder, 30, ray.Model.IsSaved ? "Unsave" : "Save", () => ViewModel.saveLog(ray));
            AddButton(builder, 31, "Delete", () => ViewModel.btn_Delete_Click(ray), ray.IsDeleting);
            builder.CloseElement();
        }

        // paging
        if (ViewModel.PageCount > 1)
        {
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "log_pages");
            AddButton(builder, 34, "<", ViewModel.btn_PrevPage_Click, ViewModel.CurrentPage == 0);
            foreach (var page in ViewModel.Pages)
                AddButton(builder, 35, page.IsSelected ? "[" + page.PageText + "]" : page.PageText, () => ViewModel.btn_Page_Click(page));
            AddButton(builder, 36, ">", ViewModel.btn_NextPage_Click, ViewModel.CurrentPage + 1 >= ViewModel.PageCount);
            if (ViewModel.HasMorePages)
                builder.AddContent(37, "...");
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "style", "flex: 1 1 auto; min-width:0;");
        builder.OpenComponent<Components.RayInspector.Inspector>(40);
        builder.AddComponentParameter(41, "BusyPage", this);
        builder.AddComponentParameter(42, "Channel", ConnectionManager);
        builder.AddComponentParameter(43, "SetFilter_ServiceModuleAction", EventCallback.Factory.Create<(string serviceName, string moduleName, string actionName)>(this, f => applyFilter(() =>
            { ViewModel.filter_ServiceName = f.serviceName; ViewModel.filter_ModuleName = f.moduleName; ViewModel.filter_ActionName = f.actionName; })));
        builder.AddComponentParameter(44, "SetFilter_DeploymentId", EventCallback.Factory.Create<string>(this, v => applyFilter(() => ViewModel.filter_DeploymentId = v)));
        builder.AddComponentParameter(45, "SetFilter_RayTag", EventCallback.Factory.Create<string>(this, v => applyFilter(() => ViewModel.filter_RayTag = v)));
        builder.AddComponentParameter(46, "SetFilter_AppUserId", EventCallback.Factory.Create<string>(this, v => applyFilter(() => ViewModel.filter_AppUserId = v)));
        builder.AddComponentParameter(47, "SetFilter_AppUserName", EventCallback.Factory.Create<string>(this, v => applyFilter(() => ViewModel.filter_AppUserName = v)));
        builder.AddComponentParameter(48, "SetFilter_AppUserEmail", EventCallback.Factory.Create<string>(this, v => applyFilter(() => ViewModel.filter_AppUserEmail = v)));
        builder.AddComponentParameter(49, "SetFilter_SourceIP", EventCallback.Factory.Create<string>(this, v => applyFilter(() => ViewModel.filter_SourceIP = v)));
        builder.AddComponentParameter(50, "SetFilter_Message", EventCallback.Factory.Create<(string serviceName, string moduleName, string actionName, string messageTemplate)>(this, f => applyFilter(() =>
            { ViewModel.filter_ServiceName = f.serviceName; ViewModel.filter_ModuleName = f.moduleName; ViewModel.filter_ActionName = f.actionName; ViewModel.filter_Message = f.messageTemplate; })));
        builder.AddComponentParameter(51, "SetFilter_Property", EventCallback.Factory.Create<(string serviceName, string moduleName, string actionName, string messageTemplate, string propertyKey, string propertyValue)>(this, f => applyFilter(() =>
            { ViewModel.filter_ServiceName = f.serviceName; ViewModel.filter_ModuleName = f.moduleName; ViewModel.filter_ActionName = f.actionName; ViewModel.AddOrUpdateProperty(f.propertyKey, f.propertyValue); })));
        builder.AddComponentReferenceCapture(52, r => rayInspector = (Components.RayInspector.Inspector)r);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
}

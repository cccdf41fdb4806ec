/*
 * Displays one log ray in a Blazor component through a RayLogsInspectorViewModel built from the
 * BusyPage and Channel parameters. A parent loads data by calling SetRay or UpdateLogsAsync, and
 * the user can reload with the refresh button. Each of those sets IsBusy and re-renders, awaits
 * the view model, reports any exception through DebugEx.Assert instead of throwing, then clears
 * IsBusy and re-renders. Context-menu handlers read the clicked item's Data or the ray fields on
 * the view model. They either copy text through a JavaScript function or raise one of the
 * SetFilter callbacks so the parent can apply a filter.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MudBlazor;
using MudBlazor.Charts;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;

namespace Welbelio.Glow.Blaze.Components.RayInspector;

public partial class Inspector : ComponentBase
{
    [Inject] ILogger<Inspector> logger { get; set; } = null!;
    [Inject] IDialogService DialogService { get; set; } = null!;
    [Inject] IJSRuntime JSRuntime { get; set; } = null!;

    /// <summary>
    /// Created once in OnInitialized from the parameter values at that moment, so later changes to
    /// BusyPage or Channel do not rebuild it.
    /// </summary>
    RayLogsInspectorViewModel ViewModel { get; set; } = null!;

    /// <summary>
    /// Static, so every Inspector instance in the process reads and writes this one flag through
    /// IsTraceExpanded: expanding or collapsing the trace in one instance changes it for all of
    /// them.
    /// </summary>
    static bool _isTraceExpanded = true;

    const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";
    const string CopyIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M18,2H9C7.9,2,7,2.9,7,4v12c0,1.1,0.9,2,2,2h9c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M18,16H9V4h9V16z M3,15v-2h2v2H3z M3,9.5h2v2H3V9.5z M10,20h2v2h-2V20z M3,18.5v-2h2v2H3z M5,22c-1.1,0-2-0.9-2-2h2V22z M8.5,22h-2v-2h2V22z M13.5,22L13.5,22l0-2h2 v0C15.5,21.1,14.6,22,13.5,22z M5,6L5,6l0,2H3v0C3,6.9,3.9,6,5,6z\"/>";
    const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";
    const string ContentCopyIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 1H4c-1.1 0-2 .9-2 2v14h2V3h12V1zm3 4H8c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h11c1.1 0 2-.9 2-2V7c0-1.1-.9-2-2-2zm0 16H8V7h11v14z\"/>";

    [Parameter] public global::Welbelio.Glow.Base.Blaze.ViewModels.IBusyPage BusyPage { get; set; } = null!;
    [Parameter] public global::Welbelio.Glow.Base.Blaze.ViewModels.IChannel Channel { get; set; } = null!;
    /// <summary>
    /// Callers leave the trailing names null to widen the filter; for example, the Service menu
    /// item raises (service, null, null).
    /// </summary>
    [Parameter] public EventCallback<(string serviceName, string moduleName, string actionName)> SetFilter_ServiceModuleAction { get; set; }
    [Parameter] public EventCallback<string> SetFilter_DeploymentId { get; set; }
    [Parameter] public EventCallback<string> SetFilter_RayTag { get; set; }
    [Parameter] public EventCallback<string> SetFilter_AppUserId { get; set; }
    [Parameter] public EventCallback<string> SetFilter_AppUserName { get; set; }
    [Parameter] public EventCallback<string> SetFilter_AppUserEmail { get; set; }
    [Parameter] public EventCallback<string> SetFilter_SourceIP { get; set; }
    [Parameter] public EventCallback<(string serviceName, string moduleName, string actionName, string messageTemplate)> SetFilter_Message { get; set; }
    [Parameter] public EventCallback<(string serviceName, string moduleName, string actionName, string messageTemplate, string propertyKey, string propertyValue)> SetFilter_Property { get; set; }

    public bool IsBusy { get; set; }

    public bool IsTraceExpanded
    {
        get => _isTraceExpanded;
        set => _isTraceExpanded = value;
    }

    /// <summary>
    /// Runs before OnInitializedAsync with parameters already assigned, so ViewModel exists even
    /// while BusyPage.Initialized is still pending.
    /// </summary>
    protected override void OnInitialized()
    {
        ViewModel = new RayLogsInspectorViewModel(BusyPage, Channel);
    }

    protected override async Task OnInitializedAsync()
    {
        // The component can render before this await finishes, so markup must cope with a page
        // that is not yet initialized.
        await BusyPage.Initialized;
    }


    public global::Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs.MainViewModel.LogRayMV? GetRay() => ViewModel.Ray;


    /// <summary>
    /// Setting IsBusy and calling StateHasChanged before the await lets the busy state render while
    /// the view model loads. The finally block always clears the flag, and the closing
    /// StateHasChanged shows the result. A null ViewModel makes the call finish at once.
    /// </summary>
    public async Task SetRay(global::Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs.MainViewModel.LogRayMV? ray)
    {
        this.IsBusy = true;
        StateHasChanged();
        try
        {
            await (ViewModel?.SetRay(ray) ?? Task.CompletedTask);
        }
        catch (Exception ex)
        {
            // Exceptions are handed to DebugEx.Assert and not rethrown, so a failed load leaves
            // the previous display in place rather than faulting the caller.
            DebugEx.Assert(ex, "Unhandled exception", false);
        }
        finally
        {
            this.IsBusy = false;
        }
        StateHasChanged();
    }

    /// <summary>
    /// Uses the same busy, await, report and clear sequence as SetRay, reloading entries for the
    /// ray already set.
    /// </summary>
    public async Task UpdateLogsAsync()
    {
        IsBusy = true;
        StateHasChanged();
        try
        {
            await (ViewModel?.UpdateLogsAsync() ?? Task.CompletedTask);
        }
        catch (Exception e)
        {
            DebugEx.Assert(e, "Unhandled exception", false);
        }
        finally
        {
            IsBusy = false;
        }
        StateHasChanged();
    }

    /// <summary>
    /// Repeats the body of UpdateLogsAsync; a change to the reload sequence has to be made in both
    /// places.
    /// </summary>
    private async Task btn_Refresh_Click()
    {
        IsBusy = true;
        StateHasChanged();
        try
        {
            await (ViewModel?.UpdateLogsAsync() ?? Task.CompletedTask);
        }
        catch (Exception e)
        {
            DebugEx.Assert(e, "Unhandled exception", false);
        }
        finally
        {
            IsBusy = false;
        }
        StateHasChanged();
    }

    /// <summary>
    /// Calls a global JavaScript function named CopyToClipboard. Any interop failure is swallowed,
    /// so a menu click never throws, even when text is null.
    /// </summary>
    protected async ValueTask CopyToClipboard(string text)
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("CopyToClipboard", text);
        }
        catch (Exception) { }
    }

    /// <summary>
    /// If Data is not a GroupMV, the null-conditional chain passes null to CopyToClipboard.
    /// </summary>
    private async Task ctx_Copy_Service_Click(ItemClickEventArgs e) => await CopyToClipboard((e?.Data as RayLogsInspectorViewModel.GroupMV)?.Metadata.ServiceName);
    private async Task ctx_Copy_Module_Click(ItemClickEventArgs e) => await CopyToClipboard((e?.Data as RayLogsInspectorViewModel.GroupMV)?.Metadata.ModuleName);
    private async Task ctx_Copy_Action_Click(ItemClickEventArgs e) => await CopyToClipboard((e?.Data as RayLogsInspectorViewModel.GroupMV)?.Metadata.ActionName);

    /// <summary>
    /// The ray-info items copy values of the whole ray from the view model and ignore the clicked
    /// item.
    /// </summary>
    private async Task ctx_Copy_DeploymentId_Click(ItemClickEventArgs e) => await CopyToClipboard(ViewModel.DeploymentId);
    private async Task ctx_Copy_RayTag_Click(ItemClickEventArgs e) => await CopyToClipboard(ViewModel.RayTag);
    private async Task ctx_Copy_AppUserId_Click(ItemClickEventArgs e) => await CopyToClipboard(ViewModel.AppUserId);
    private async Task ctx_Copy_AppUserName_Click(ItemClickEventArgs e) => await CopyToClipboard(ViewModel.AppUserName);
    private async Task ctx_Copy_AppUserEmail_Click(ItemClickEventArgs e) => await CopyToClipboard(ViewModel.AppUserEmail);
    private async Task ctx_Copy_SourceIP_Click(ItemClickEventArgs e) => await CopyToClipboard(ViewModel.SourceIP);

    private async Task ctx_Copy_Message_Click(ItemClickEventArgs e) => await CopyToClipboard((e?.Data as RayLogsInspectorViewModel.SingleLogEntryMV)?.Message);

    private async Task ctx_Copy_Property_Key_Click(ItemClickEventArgs e)
    {
        try
        {
            // Data must be an (entry, message part) tuple. Any other value, or null, makes the
            // cast throw, and the catch turns the click into a no-op. The part's Tag is copied.
            await CopyToClipboard((((RayLogsInspectorViewModel.SingleLogEntryMV Entry, LogMessagePart MsgPart))e?.Data!).MsgPart?.Tag);
        }
        catch (Exception) { }
    }

    private async Task ctx_Copy_Property_Value_Click(ItemClickEventArgs e)
    {
        try
        {
            // Same tuple cast as the key handler, but this copies the part's Text.
            await CopyToClipboard((((RayLogsInspectorViewModel.SingleLogEntryMV Entry, LogMessagePart MsgPart))e?.Data!).MsgPart?.Text);
        }
        catch (Exception) { }
    }


    private async Task ctx_Copy_Exception_Click(ItemClickEventArgs e)
    {
        try
        {
            var json = (e?.Data as RayLogsInspectorViewModel.SingleLogEntryMV)?.Model?.Exception;
            // If CreateRawExceptionData returns null, the exception JSON itself is copied on the
            // next line.
            var rawExceptionData = ExceptionViewer.CreateRawExceptionData(json);
            await CopyToClipboard(rawExceptionData ?? json);
        }
        catch (Exception) { }
    }

    private async Task ctx_Copy_StateData_Click(ItemClickEventArgs e)
    {
        try
        {
            var json = (e?.Data as RayLogsInspectorViewModel.SingleLogEntryMV)?.Model?.State;
            // Parses and re-serializes the state JSON to reformat it. The copy falls back from the
            // formatted text, to the original JSON, to an empty string.
            var formattedJson = json == null ? null : Extensions.FromJSON(json, false)?.ToJSON(false, true, true, false);
            await CopyToClipboard(formattedJson ?? json ?? string.Empty);
        }
        catch (Exception) { }
    }

    private async Task ctx_SetAsFilter_Service_Click(ItemClickEventArgs e)
    {
        if (e?.Data is RayLogsInspectorViewModel.GroupMV group)
        {
            // Only the service name is passed; module and action stay null.
            await SetFilter_ServiceModuleAction.InvokeAsync((group.Metadata.ServiceName, null, null));
        }
    }

    private async Task ctx_SetAsFilter_Module_Click(ItemClickEventArgs e)
    {
        if (e?.Data is RayLogsInspectorViewModel.GroupMV group)
        {
            // Service and module are passed; action stays null.
            await SetFilter_ServiceModuleAction.InvokeAsync((group.Metadata.ServiceName, group.Metadata.ModuleName, null));
        }
    }

    private async Task ctx_SetAsFilter_Action_Click(ItemClickEventArgs e)
    {
        if (e?.Data is RayLogsInspectorViewModel.GroupMV group)
        {
            // All three names are passed, which gives the narrowest of the three group filters.
            await SetFilter_ServiceModuleAction.InvokeAsync((group.Metadata.ServiceName, group.Metadata.ModuleName, group.Metadata.ActionName));
        }
    }


    /// <summary>
    /// Each of these passes the ray-wide value from the view model, which may be null, straight to
    /// its callback.
    /// </summary>
    private async Task ctx_Menu_RayInfo_SetFilterItem_DeploymentId_Click(ItemClickEventArgs e) => await SetFilter_DeploymentId.InvokeAsync(ViewModel.DeploymentId);
    private async Task ctx_Menu_RayInfo_SetFilterItem_RayTag_Click(ItemClickEventArgs e) => await SetFilter_RayTag.InvokeAsync(ViewModel.RayTag);
    private async Task ctx_Menu_RayInfo_SetFilterItem_AppUserId_Click(ItemClickEventArgs e) => await SetFilter_AppUserId.InvokeAsync(ViewModel.AppUserId);
    private async Task ctx_Menu_RayInfo_SetFilterItem_AppUserName_Click(ItemClickEventArgs e) => await SetFilter_AppUserName.InvokeAsync(ViewModel.AppUserName);
    private async Task ctx_Menu_RayInfo_SetFilterItem_AppUserEmail_Click(ItemClickEventArgs e) => await SetFilter_AppUserEmail.InvokeAsync(ViewModel.AppUserEmail);
    private async Task ctx_Menu_RayInfo_SetFilterItem_SourceIP_Click(ItemClickEventArgs e) => await SetFilter_SourceIP.InvokeAsync(ViewModel.SourceIP);


    private async Task ctx_SetAsFilter_Message_Click(ItemClickEventArgs e)
    {
        if (e?.Data is RayLogsInspectorViewModel.SingleLogEntryMV entry)
        {
            // The message filter is keyed by the entry's service, module and action together with
            // its MessageTemplate, not by the rendered message.
            await SetFilter_Message.InvokeAsync((entry.Metadata.ServiceName, entry.Metadata.ModuleName, entry.Metadata.ActionName, entry.MessageTemplate));
        }
    }

    private async Task ctx_SetAsFilter_Property_Click(ItemClickEventArgs e)
    {
        try
        {
            // The first tuple element is a SingleLogEntryMV despite the name groupView. Both parts
            // are checked for null so that the callback receives only complete tuples.
            var (groupView, msgPart) = ((RayLogsInspectorViewModel.SingleLogEntryMV Entry, LogMessagePart MsgPart))e?.Data!;
            if (groupView is not null && msgPart is not null)
            {
                await SetFilter_Property.InvokeAsync((
                    groupView.Metadata.ServiceName,
                    groupView.Metadata.ModuleName,
                    groupView.Metadata.ActionName,
                    groupView.MessageTemplate,
                    msgPart.Tag,
                    msgPart.Text));
            }
        }
        catch (Exception) { }
    }


    private async Task btn_GroupLogs_Copy_Click(RayLogsInspectorViewModel.GroupMV group)
    {
        // The group must not be null. Raw is copied unchanged, and any clipboard failure is
        // already swallowed by CopyToClipboard.
        await CopyToClipboard(group.Raw);
    }
}

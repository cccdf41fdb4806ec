/*
 * Renders one incident with a single primary action whose target depends on the incident's
 * lifecycle state. When the component initializes, it picks the action's icon and tooltip from
 * Category and IncidentSource. The click handler reads the incident's own state flags, runs the
 * matching view model transition and then notifies the parent through OnActionPerformed. Other
 * handlers open dialogs on the incident's data, navigate to the logs for a ray id, map incident
 * types to header CSS classes and copy an id-bearing permalink through JS interop.
 */
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Pages.Dashboard.App;
using Welbelio.Glow.Blaze.Pages.Dashboard.Logs;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;


namespace Welbelio.Glow.Blaze.Components.Incidents;
public partial class IncidentItem
{
    #region Injectables

    [Inject] private ILogger<IncidentItem> logger { get; set; }
    [Inject] private MudBlazor.IDialogService DialogService { get; set; }
    [Inject] protected NavigationManager NavigationManager { get; set; }
    [Inject] protected IAlertService AlertService { get; set; }
    [Inject] protected Microsoft.JSInterop.IJSRuntime JSRuntime { get; set; }
    [Inject] protected IPlatformServices PlatformServices { get; set; }

    #endregion



    #region Parameters

    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    /// <summary>
    /// Changes the action for in-review incidents: System sources go to resolved, any other source
    /// goes to archived.
    /// </summary>
    [Parameter] public Base.Blaze.ViewModels.Components.IncidentViewerViewModel.eIncidentSource IncidentSource { get; set; }
    /// <summary>
    /// Used for log navigation, where a null value becomes 0 through GetValueOrDefault.
    /// </summary>
    [Parameter] public long? QuantumSpaceId { get; set; }

    [Parameter] public Base.Blaze.ViewModels.Components.IncidentViewerViewModel ViewModel { get; set; }
    [Parameter] public Base.Blaze.ViewModels.Components.IncidentViewerViewModel.IncidentMV incident { get; set; }
    /// <summary>
    /// Drives the icon and tooltip choice, while the action itself is chosen from the incident's
    /// flags.
    /// </summary>
    [Parameter] public IncidentStates Category { get; set; }

    private string ActionTooltip { get; set; }
    private string ActionIcon { get; set; }
    [Parameter] public EventCallback OnActionPerformed { get; set; }

    #endregion

    #region Initialization

    /// <summary>
    /// Icon and tooltip are worked out once, at initialization, from Category and IncidentSource.
    /// </summary>
    protected override void OnInitialized()
    {
        switch (Category)
        {
            case IncidentStates.Active:
                // Inline icon markup injected as raw content for the Active action.
                ActionIcon = $"<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M7,9H2V7h5V9z M7,12H2v2h5V12z M20.59,19l-3.83-3.83C15.96,15.69,15.02,16,14,16c-2.76,0-5-2.24-5-5s2.24-5,5-5s5,2.24,5,5 c0,1.02-0.31,1.96-0.83,2.75L22,17.59L20.59,19z M17,11c0-1.65-1.35-3-3-3s-3,1.35-3,3s1.35,3,3,3S17,12.65,17,11z M2,19h10v-2H2 V19z\"/></g>";
                break;
            case IncidentStates.InReview:
                // System sources reuse the default icon markup, and other sources reuse the
                // Resolved icon markup, matching the branch taken in btn_Action_Click.
                ActionIcon = IncidentSource == Base.Blaze.ViewModels.Components.IncidentViewerViewModel.eIncidentSource.System
                    ? "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>"
                    : "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20.54 5.23l-1.39-1.68C18.88 3.21 18.47 3 18 3H6c-.47 0-.88.21-1.16.55L3.46 5.23C3.17 5.57 3 6.02 3 6.5V19c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2V6.5c0-.48-.17-.93-.46-1.27zM12 17.5L6.5 12H10v-2h4v2h3.5L12 17.5zM5.12 5l.81-1h12l.94 1H5.12z\"/>";
                break;
            case IncidentStates.Resolved:
                ActionIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20.54 5.23l-1.39-1.68C18.88 3.21 18.47 3 18 3H6c-.47 0-.88.21-1.16.55L3.46 5.23C3.17 5.57 3 6.02 3 6.5V19c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2V6.5c0-.48-.17-.93-.46-1.27zM12 17.5L6.5 12H10v-2h4v2h3.5L12 17.5zM5.12 5l.81-1h12l.94 1H5.12z\"/>";
                break;
            case IncidentStates.Archived:
                ActionIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>";
                break;
            default:
                ActionIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>";
                break;
        }

        // Tooltips follow the same transitions that btn_Action_Click performs for each state.
        switch (Category)
        {
            case IncidentStates.Active:
                ActionTooltip = "Mark incident as under-review";
                break;
            case IncidentStates.InReview:
                ActionTooltip = IncidentSource == Base.Blaze.ViewModels.Components.IncidentViewerViewModel.eIncidentSource.System ? "Mark incident as Resolved in next deployment" : "Archive incident";
                break;
            case IncidentStates.Resolved:
                ActionTooltip = "Archive incident";
                break;
            case IncidentStates.Archived:
                ActionTooltip = "Permanently delete incident";
                break;
            default:
                ActionTooltip = "???";
                break;
        }

    }

    protected override async Task OnInitializedAsync()
    {
    }


    #endregion

    /// <summary>
    /// Does nothing without a view model, so OnActionPerformed is not raised in that case.
    /// </summary>
    private async Task btn_Action_Resove_Click(Base.Blaze.ViewModels.Components.IncidentViewerViewModel.IncidentMV incident)
    {
        if (ViewModel is null) return;

        await ViewModel.btn_MarkResolved_Click(incident);
        // The parent callback is started but not awaited, so this handler finishes without waiting
        // for the parent's refresh.
        OnActionPerformed.InvokeAsync().IgnoreWarning();
    }

    private async Task btn_Action_Click(Base.Blaze.ViewModels.Components.IncidentViewerViewModel.IncidentMV incident)
    {
        if (ViewModel is null) return;


        // Flags are tested in lifecycle order: Active goes to in-review, InReview goes to resolved
        // or archived, Resolved goes to archived and Archived is deleted.
        if (incident.IsActive)
            await ViewModel.btn_MarkInReview_Click(incident);
        else if (incident.IsInReview)
        {
            if (IncidentSource == Base.Blaze.ViewModels.Components.IncidentViewerViewModel.eIncidentSource.System)
                await ViewModel.btn_MarkResolved_Click(incident);
            else
                await ViewModel.btn_Archive_Click(incident);
        }
        else if (incident.IsResolved) await ViewModel.btn_Archive_Click(incident);
        else if (incident.IsArchived) await ViewModel.btn_Delete_Click(incident);


        // Raised even when none of the flags matched and no transition ran.
        OnActionPerformed.InvokeAsync().IgnoreWarning();
    }

    private Task btn_ViewData_Click(Base.Blaze.ViewModels.Components.IncidentViewerViewModel.IncidentMV incident)
    {
        // Opens the incident's data in a JSON editor dialog, passing null data through when the
        // incident has no model.
        return Base.GUI.Components.JsonEditorDialog.ShowEditor(DialogService, "Incident Data", incident.Model?.Data, true, false);
    }
    private Task btn_ViewException_Click(Base.Blaze.ViewModels.Components.IncidentViewerViewModel.IncidentMV incident)
    {
        // Shows the same data payload as the data viewer, here opened in an exception viewer
        // dialog.
        return ExceptionViewer.ShowDialog(DialogService, incident.Model?.Data, "Exception Viewer");
    }

    /// <summary>
    /// Navigates to the logs page filtered by ray id, scoped to the quantum space, or to 0 when no
    /// space id is set.
    /// </summary>
    private async Task btn_ViewRayLogs_Click(string RayId)
    {
        NavigationManager.NavigateTo(
            Pages.Dashboard.Logs.Index.BuildURI(
                QuantumSpaceId.GetValueOrDefault(),
                RayId
            )
        );
    }


    /// <summary>
    /// Groups incident types into four header styles, so for example PerformanceWarning gives
    /// "incident_header_warning" and unlisted types fall back to the information style.
    /// </summary>
    private string getHeaderClass(IncidentTypes type)
    {
        return type switch
        {
            IncidentTypes.Error or IncidentTypes.DataValidationError or IncidentTypes.Critical => "incident_header_error",
            IncidentTypes.Warning or IncidentTypes.DataValidationWarning or IncidentTypes.PerformanceWarning => "incident_header_warning",
            IncidentTypes.ServiceException => "incident_header_serviceException",
            IncidentTypes.Information or IncidentTypes.DataValidationInformation => "incident_header_information",
            _ => "incident_header_information",
        };
    }

    private async Task GetPermaLink()
    {
        try
        {
            string uri = NavigationManager.Uri;
            // Rebuilds the current URI with its "id" query parameter set to this incident's id,
            // replacing any existing value.
            uri = NavigationManager.GetUriWithQueryParameter("id", incident.Id);

            // Outside a browser host the URL is encoded by BlazeHelpers before copying, and
            // browser hosts copy it unchanged.
            if (!PlatformServices.IsBrowser)
                uri = BlazeHelpers.EncodeBlazeUrlForClipboard(uri);

            // copy to clipboard
            await JSRuntime.InvokeVoidAsync("CopyToClipboard", uri);

            // The success alert only shows if the JS call returned without throwing.
            AlertService.Info("Permalink copied to clipboard!");
        }
        catch (Exception ex)
        {
            // Interop or encoding failures are shown to the user as an error alert instead of
            // being rethrown.
            AlertService.Error($"Could not copy url to clipboard : {ex.Message}");
        }
    }
}

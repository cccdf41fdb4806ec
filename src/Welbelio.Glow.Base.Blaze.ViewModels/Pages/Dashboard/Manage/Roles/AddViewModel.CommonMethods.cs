/*
 * Holds the form state for adding a role: one bool property per permission checkbox, the role's
 * Name and Description, and group setters that tick or clear a whole category at once. Every
 * checkbox starts true, so a new role begins with all listed permissions and the user clears the
 * ones it should not have. btn_Save_Click reads these properties to build the permission enums.
 * The constructor hands the page and the channel to ViewModelBase, and btn_Save_Click uses that
 * Channel to send the request.
 */
using System.ComponentModel;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add;
using Welbelio.Glow.Base;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Roles;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed partial class AddViewModel : ViewModelBase
{
    public bool chk_General_XXX { get; set; } = true;

    /// <summary>
    /// Service flags cover three sub-areas in one group: the plain actions, ServiceGroup_ and
    /// ServiceAuthKeys_. group_Service_Set sets all eleven together, and on save they are folded
    /// into one ServicePermissions value.
    /// </summary>
    public bool chk_Service_List { get; set; } = true;
    public bool chk_Service_Restart { get; set; } = true;
    public bool chk_Service_Diagnostics { get; set; } = true;
    public bool chk_Service_ServiceGroup_Create { get; set; } = true;
    public bool chk_Service_ServiceGroup_Edit { get; set; } = true;
    public bool chk_Service_ServiceGroup_Delete { get; set; } = true;
    public bool chk_Service_ServiceAuthKeys_View { get; set; } = true;
    public bool chk_Service_ServiceAuthKeys_ViewKey { get; set; } = true;
    public bool chk_Service_ServiceAuthKeys_Create { get; set; } = true;
    public bool chk_Service_ServiceAuthKeys_Edit { get; set; } = true;
    public bool chk_Service_ServiceAuthKeys_Delete { get; set; } = true;

    public bool chk_Entity_OpenTunnel { get; set; } = true;

    public bool chk_Hologram_ViewCurrent { get; set; } = true;
    public bool chk_Hologram_ViewConfigurations { get; set; } = true;
    public bool chk_Hologram_ViewSensitiveConfigurations { get; set; } = true;
    public bool chk_Hologram_ListArchives { get; set; } = true;
    public bool chk_Hologram_ViewArchive { get; set; } = true;
    public bool chk_Hologram_DeleteArchive { get; set; } = true;
    public bool chk_Hologram_DownloadServiceFiles { get; set; } = true;
    public bool chk_Hologram_Push { get; set; } = true;
    public bool chk_Hologram_Deploy { get; set; } = true;

    /// <summary>
    /// These share the Management_ prefix, but only the first six feed the Management enum on save.
    /// Users, Roles and IPFiltering each have their own enum and request field.
    /// </summary>
    public bool chk_Management_Edit { get; set; } = true;
    public bool chk_Management_Restart { get; set; } = true;
    public bool chk_Management_EnableDisable { get; set; } = true;
    public bool chk_Management_SetMaintenanceMode { get; set; } = true;
    public bool chk_Management_SetInspectMode { get; set; } = true;
    public bool chk_Management_AttachDebugger { get; set; } = true;
    public bool chk_Management_Users_List { get; set; } = true;
    public bool chk_Management_Users_View { get; set; } = true;
    public bool chk_Management_Users_Add { get; set; } = true;
    public bool chk_Management_Users_Edit { get; set; } = true;
    public bool chk_Management_Users_Delete { get; set; } = true;
    public bool chk_Management_Roles_List { get; set; } = true;
    public bool chk_Management_Roles_View { get; set; } = true;
    public bool chk_Management_Roles_Add { get; set; } = true;
    public bool chk_Management_Roles_Edit { get; set; } = true;
    public bool chk_Management_Roles_Delete { get; set; } = true;
    public bool chk_Management_IPFiltering_List { get; set; } = true;
    public bool chk_Management_IPFiltering_View { get; set; } = true;
    public bool chk_Management_IPFiltering_Add { get; set; } = true;
    public bool chk_Management_IPFiltering_Edit { get; set; } = true;
    public bool chk_Management_IPFiltering_Delete { get; set; } = true;

    public bool chk_Incidents_View { get; set; } = true;
    public bool chk_Incidents_InReview { get; set; } = true;
    public bool chk_Incidents_Resolve { get; set; } = true;
    public bool chk_Incidents_Archive { get; set; } = true;
    public bool chk_Incidents_Delete { get; set; } = true;

    public bool chk_Logs_View { get; set; } = true;
    public bool chk_Logs_Delete { get; set; } = true;
    public bool chk_Logs_Purge { get; set; } = true;

    public bool chk_Management_Jobs_List { get; set; } = true;
    public bool chk_Management_Jobs_View { get; set; } = true;
    public bool chk_Management_Jobs_Add { get; set; } = true;
    public bool chk_Management_Jobs_Edit { get; set; } = true;
    public bool chk_Management_Jobs_Delete { get; set; } = true;
    public bool chk_Management_Jobs_Enable { get; set; } = true;
    public bool chk_Management_Jobs_Disable { get; set; } = true;
    public bool chk_Management_Jobs_Run { get; set; } = true;

    public bool chk_Management_Alerts_List { get; set; } = true;
    public bool chk_Management_Alerts_View { get; set; } = true;
    public bool chk_Management_Alerts_Add { get; set; } = true;
    public bool chk_Management_Alerts_Edit { get; set; } = true;
    public bool chk_Management_Alerts_Delete { get; set; } = true;

    public bool chk_App_AppFeatureFlags_List { get; set; } = true;
    public bool chk_App_AppFeatureFlags_Edit { get; set; } = true;

    public bool chk_App_AppCaches_List { get; set; } = true;
    public bool chk_App_AppCaches_View { get; set; } = true;
    public bool chk_App_AppCaches_Edit { get; set; } = true;
    public bool chk_App_AppCaches_Delete { get; set; } = true;
    public bool chk_App_AppCaches_Clear { get; set; } = true;
    public bool chk_App_AppCaches_Add_Entry { get; set; } = true;
    public bool chk_App_AppCaches_Edit_Entry { get; set; } = true;
    public bool chk_App_AppCaches_Delete_Entry { get; set; } = true;

    public bool chk_App_AppJobs_List { get; set; } = true;
    public bool chk_App_AppJobs_View { get; set; } = true;
    public bool chk_App_AppJobs_Edit { get; set; } = true;
    public bool chk_App_AppJobs_Delete { get; set; } = true;
    /// <summary>
    /// On save, this box sets the Purge member of the app jobs permissions.
    /// </summary>
    public bool chk_App_AppJobs_Clear { get; set; } = true;
    public bool chk_App_AppJobs_Add_Job { get; set; } = true;
    public bool chk_App_AppJobs_Edit_Job { get; set; } = true;
    public bool chk_App_AppJobs_Delete_Job { get; set; } = true;

    public bool chk_App_AppStateMachine_List { get; set; } = true;
    public bool chk_App_AppStateMachine_View { get; set; } = true;
    public bool chk_App_AppStateMachine_Edit { get; set; } = true;
    public bool chk_App_AppStateMachine_Delete { get; set; } = true;
    /// <summary>
    /// On save, this box sets the Purge member of the state machine permissions.
    /// </summary>
    public bool chk_App_AppStateMachine_Clear { get; set; } = true;
    public bool chk_App_AppStateMachine_Add_FSM { get; set; } = true;
    public bool chk_App_AppStateMachine_Edit_FSM { get; set; } = true;
    public bool chk_App_AppStateMachine_Delete_FSM { get; set; } = true;

    /// <summary>
    /// Name and Description are sent unchanged as the request's Name and Description. Nothing here
    /// checks them, and they stay null until the page sets them.
    /// </summary>
    public string Name { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// Both dependencies go straight to ViewModelBase, and this class keeps no fields of its own
    /// for them.
    /// </summary>
    public AddViewModel(IBusyPage BusyPage, IChannel Channel)
        : base(BusyPage, Channel) { }

    /// <summary>
    /// Completes at once without loading anything, because a new role has no existing data and the
    /// checkbox defaults above are the starting state.
    /// </summary>
    public async Task LoadAsync() { }

    /// <summary>
    /// C# assignment is right-associative and returns the assigned value, so this chain gives all
    /// eleven service checkboxes the same value.
    /// </summary>
    public void group_Service_Set(bool value)
    {
        chk_Service_List = chk_Service_Restart = chk_Service_Diagnostics = chk_Service_ServiceGroup_Create = chk_Service_ServiceGroup_Edit = chk_Service_ServiceGroup_Delete = chk_Service_ServiceAuthKeys_View = chk_Service_ServiceAuthKeys_ViewKey = chk_Service_ServiceAuthKeys_Create = chk_Service_ServiceAuthKeys_Edit = chk_Service_ServiceAuthKeys_Delete = value;
    }

    /// <summary>
    /// The entity group has a single checkbox, so its group setter is one assignment.
    /// </summary>
    public void group_Entity_Set(bool value)
    {
        chk_Entity_OpenTunnel = value;
    }

    public void group_Hologram_Set(bool value)
    {
        chk_Hologram_ViewCurrent = chk_Hologram_ViewConfigurations = chk_Hologram_ViewSensitiveConfigurations = chk_Hologram_ListArchives = chk_Hologram_ViewArchive = chk_Hologram_DeleteArchive = chk_Hologram_DownloadServiceFiles = chk_Hologram_Push = chk_Hologram_Deploy = value;
    }

    /// <summary>
    /// Sets every Management_ checkbox: Edit directly and the rest through the five sub-group
    /// setters. The sub-group setters touch disjoint properties, so their call order does not
    /// affect the result. Edit is set only here, while the actions sub-group covers Restart through
    /// AttachDebugger.
    /// </summary>
    public void group_Management_Set(bool value)
    {
        chk_Management_Edit = value;
        group_Management_Alerts_Set(value);
        group_Management_Jobs_Set(value);
        group_Management_IPFiltering_Set(value);
        group_Management_Roles_Set(value);
        group_Management_Users_Set(value);
        group_Management_Actions_Set(value);
    }

    /// <summary>
    /// Edit is not part of this sub-group, so toggling it leaves chk_Management_Edit as it was.
    /// </summary>
    public void group_Management_Actions_Set(bool value)
    {
        chk_Management_Restart = chk_Management_EnableDisable = chk_Management_SetMaintenanceMode = chk_Management_SetInspectMode = chk_Management_AttachDebugger = value;
    }

    public void group_Management_Users_Set(bool value)
    {
        chk_Management_Users_List = chk_Management_Users_View = chk_Management_Users_Add = chk_Management_Users_Edit = chk_Management_Users_Delete = value;
    }

    public void group_Management_Roles_Set(bool value)
    {
        chk_Management_Roles_List = chk_Management_Roles_View = chk_Management_Roles_Add = chk_Management_Roles_Edit = chk_Management_Roles_Delete = value;
    }

    public void group_Management_IPFiltering_Set(bool value)
    {
        chk_Management_IPFiltering_List = chk_Management_IPFiltering_View = chk_Management_IPFiltering_Add = chk_Management_IPFiltering_Edit = chk_Management_IPFiltering_Delete = value;
    }

    public void group_Incidents_Set(bool value)
    {
        chk_Incidents_View = chk_Incidents_InReview = chk_Incidents_Resolve = chk_Incidents_Archive = chk_Incidents_Delete = value;
    }

    public void group_Logs_Set(bool value)
    {
        chk_Logs_View = chk_Logs_Delete = chk_Logs_Purge = value;
    }

    /// <summary>
    /// Jobs and alerts are also toggled by group_Management_Set, yet on save they land in their own
    /// Management_Jobs and Management_Alerts request fields.
    /// </summary>
    public void group_Management_Jobs_Set(bool value)
    {
        chk_Management_Jobs_List = chk_Management_Jobs_View = chk_Management_Jobs_Add = chk_Management_Jobs_Edit = chk_Management_Jobs_Delete = chk_Management_Jobs_Enable = chk_Management_Jobs_Disable = chk_Management_Jobs_Run = value;
    }

    public void group_Management_Alerts_Set(bool value)
    {
        chk_Management_Alerts_List = chk_Management_Alerts_View = chk_Management_Alerts_Add = chk_Management_Alerts_Edit = chk_Management_Alerts_Delete = value;
    }

    /// <summary>
    /// None of the shown setters call the App_ group setters, so each must be called on its own to
    /// toggle its category.
    /// </summary>
    public void group_App_AppFeatureFlags_Set(bool value)
    {
        chk_App_AppFeatureFlags_List = chk_App_AppFeatureFlags_Edit = value;
    }

    public void group_App_AppCaches_Set(bool value)
    {
        chk_App_AppCaches_List = chk_App_AppCaches_View = chk_App_AppCaches_Edit = chk_App_AppCaches_Delete = chk_App_AppCaches_Clear = chk_App_AppCaches_Add_Entry = chk_App_AppCaches_Edit_Entry = chk_App_AppCaches_Delete_Entry = value;
    }

    public void group_App_AppJobs_Set(bool value)
    {
        // This group includes chk_App_AppJobs_Clear, so toggling it also toggles the Purge
        // permission sent on save.
        chk_App_AppJobs_List = chk_App_AppJobs_View = chk_App_AppJobs_Edit = chk_App_AppJobs_Delete = chk_App_AppJobs_Clear = chk_App_AppJobs_Add_Job = chk_App_AppJobs_Edit_Job = chk_App_AppJobs_Delete_Job = value;
    }

    public void group_App_AppStateMachine_Set(bool value)
    {
        chk_App_AppStateMachine_List = chk_App_AppStateMachine_View = chk_App_AppStateMachine_Edit = chk_App_AppStateMachine_Delete = chk_App_AppStateMachine_Clear = chk_App_AppStateMachine_Add_FSM = chk_App_AppStateMachine_Edit_FSM = chk_App_AppStateMachine_Delete_FSM = value;
    }
}

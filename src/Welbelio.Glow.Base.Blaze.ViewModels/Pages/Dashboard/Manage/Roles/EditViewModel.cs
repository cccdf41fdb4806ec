/*
 * Backs a page for editing one existing role: its name, its description and one boolean checkbox
 * per permission flag. LoadAsync asks the channel for the full role list, picks the role whose Id
 * equals EditingId, and unpacks each permission enum into its matching chk_ properties with
 * HasFlag. The group_*_Set methods let the page tick or clear a whole section at once, and
 * group_Management_Set cascades into every Management sub-section. btn_Save_Click does the reverse
 * of LoadAsync: it ORs the ticked flags back into each enum and sends an edit request for the same
 * EditingId. It reports the outcome through the base class's operation helpers. Call LoadAsync
 * first, because until then every checkbox is false and Name is null, and saving in that state
 * would send None for every section.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.SPChannel;
using EditRoles = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit;
using ListRoles = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Roles;

/// <summary>
/// EditorBrowsable(Never) hides the type from IntelliSense completion in referencing projects; it
/// has no effect at runtime or on the page that uses it.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class EditViewModel
    : ViewModelBase
{
    /// <summary>
    /// Id of the role being edited, fixed at construction. LoadAsync uses it to pick the role out
    /// of the list response, and btn_Save_Click sends it as the request Id, so both calls act on
    /// the same role.
    /// </summary>
    public readonly long EditingId;

    /// <summary>
    /// Filled from the loaded role. btn_Save_Click sends it with the null-forgiving operator, which
    /// only silences the compiler warning, so a null here still reaches the request unchanged.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Optional text. It is copied from the loaded role and sent back as-is on save, null included.
    /// </summary>
    public string? Description { get; set; }

    public bool chk_General_XXX { get; set; }

    /// <summary>
    /// Each Service checkbox maps one-to-one to a ServicePermissions flag of the same name, both in
    /// LoadAsync and in btn_Save_Click.
    /// </summary>
    public bool chk_Service_List { get; set; }
    public bool chk_Service_Restart { get; set; }
    public bool chk_Service_Diagnostics { get; set; }
    public bool chk_Service_ServiceGroup_Create { get; set; }
    public bool chk_Service_ServiceGroup_Edit { get; set; }
    public bool chk_Service_ServiceGroup_Delete { get; set; }

    /// <summary>
    /// The ServiceAuthKeys checkboxes live in the same ServicePermissions enum as the checkboxes
    /// above, so they are saved in the one Services value.
    /// </summary>
    public bool chk_Service_ServiceAuthKeys_View { get; set; }
    public bool chk_Service_ServiceAuthKeys_ViewKey { get; set; }
    public bool chk_Service_ServiceAuthKeys_Create { get; set; }
    public bool chk_Service_ServiceAuthKeys_Edit { get; set; }
    public bool chk_Service_ServiceAuthKeys_Delete { get; set; }

    /// <summary>
    /// Chained assignment runs right to left, so every Service checkbox, the ServiceAuthKeys ones
    /// included, ends up equal to value. These are auto-properties, so the writes raise no change
    /// events of their own.
    /// </summary>
    public void group_Service_Set(bool value)
    {
        chk_Service_List = chk_Service_Restart = chk_Service_Diagnostics = chk_Service_ServiceGroup_Create = chk_Service_ServiceGroup_Edit = chk_Service_ServiceGroup_Delete = chk_Service_ServiceAuthKeys_View = chk_Service_ServiceAuthKeys_ViewKey = chk_Service_ServiceAuthKeys_Create = chk_Service_ServiceAuthKeys_Edit = chk_Service_ServiceAuthKeys_Delete = value;
    }

    /// <summary>
    /// Only one Entity checkbox exists; it maps to EntityPermissions.OpenTunnel.
    /// </summary>
    public bool chk_Entity_OpenTunnel { get; set; }

    /// <summary>
    /// Kept in the same shape as the other group setters, although the Entity section has a single
    /// checkbox.
    /// </summary>
    public void group_Entity_Set(bool value)
    {
        chk_Entity_OpenTunnel = value;
    }

    /// <summary>
    /// Each checkbox maps to the HologramPermissions flag of the same name, read in LoadAsync and
    /// rebuilt in btn_Save_Click.
    /// </summary>
    public bool chk_Hologram_ViewCurrent { get; set; }
    public bool chk_Hologram_ViewConfigurations { get; set; }
    public bool chk_Hologram_ViewSensitiveConfigurations { get; set; }
    public bool chk_Hologram_ListArchives { get; set; }
    public bool chk_Hologram_ViewArchive { get; set; }
    public bool chk_Hologram_DeleteArchive { get; set; }
    public bool chk_Hologram_DownloadServiceFiles { get; set; }
    public bool chk_Hologram_Push { get; set; }
    public bool chk_Hologram_Deploy { get; set; }

    /// <summary>
    /// Sets all nine Hologram checkboxes to value in one chained assignment.
    /// </summary>
    public void group_Hologram_Set(bool value)
    {
        chk_Hologram_ViewCurrent = chk_Hologram_ViewConfigurations = chk_Hologram_ViewSensitiveConfigurations = chk_Hologram_ListArchives = chk_Hologram_ViewArchive = chk_Hologram_DeleteArchive = chk_Hologram_DownloadServiceFiles = chk_Hologram_Push = chk_Hologram_Deploy = value;
    }

    /// <summary>
    /// All six map to ManagementPermissions. chk_Management_Edit is set by group_Management_Set but
    /// is not part of the actions group.
    /// </summary>
    public bool chk_Management_Edit { get; set; }
    public bool chk_Management_Restart { get; set; }
    public bool chk_Management_EnableDisable { get; set; }
    public bool chk_Management_SetMaintenanceMode { get; set; }
    public bool chk_Management_SetInspectMode { get; set; }
    public bool chk_Management_AttachDebugger { get; set; }

    /// <summary>
    /// Leaves chk_Management_Edit alone; only group_Management_Set changes it together with the
    /// actions, so a page toggling just this group keeps Edit as it was.
    /// </summary>
    public void group_Management_Actions_Set(bool value)
    {
        chk_Management_Restart = chk_Management_EnableDisable = chk_Management_SetMaintenanceMode = chk_Management_SetInspectMode = chk_Management_AttachDebugger = value;
    }

    /// <summary>
    /// Maps to ManagementUsersPermissions, a separate enum from ManagementPermissions.
    /// </summary>
    public bool chk_Management_Users_List { get; set; }
    public bool chk_Management_Users_View { get; set; }
    public bool chk_Management_Users_Add { get; set; }
    public bool chk_Management_Users_Edit { get; set; }
    public bool chk_Management_Users_Delete { get; set; }

    /// <summary>
    /// Sets the five Users checkboxes. group_Management_Set calls this as part of its cascade.
    /// </summary>
    public void group_Management_Users_Set(bool value)
    {
        chk_Management_Users_List = chk_Management_Users_View = chk_Management_Users_Add = chk_Management_Users_Edit = chk_Management_Users_Delete = value;
    }

    /// <summary>
    /// Maps to ManagementRolesPermissions.
    /// </summary>
    public bool chk_Management_Roles_List { get; set; }
    public bool chk_Management_Roles_View { get; set; }
    public bool chk_Management_Roles_Add { get; set; }
    public bool chk_Management_Roles_Edit { get; set; }
    public bool chk_Management_Roles_Delete { get; set; }

    /// <summary>
    /// Sets the five Roles checkboxes. group_Management_Set also calls this.
    /// </summary>
    public void group_Management_Roles_Set(bool value)
    {
        chk_Management_Roles_List = chk_Management_Roles_View = chk_Management_Roles_Add = chk_Management_Roles_Edit = chk_Management_Roles_Delete = value;
    }

    /// <summary>
    /// Maps to ManagementIPFilteringPermissions.
    /// </summary>
    public bool chk_Management_IPFiltering_List { get; set; }
    public bool chk_Management_IPFiltering_View { get; set; }
    public bool chk_Management_IPFiltering_Add { get; set; }
    public bool chk_Management_IPFiltering_Edit { get; set; }
    public bool chk_Management_IPFiltering_Delete { get; set; }

    /// <summary>
    /// Sets the five IP filtering checkboxes. group_Management_Set also calls this.
    /// </summary>
    public void group_Management_IPFiltering_Set(bool value)
    {
        chk_Management_IPFiltering_List = chk_Management_IPFiltering_View = chk_Management_IPFiltering_Add = chk_Management_IPFiltering_Edit = chk_Management_IPFiltering_Delete = value;
    }

    /// <summary>
    /// Maps to IncidentsPermissions. Incidents is a top-level section and is not touched by
    /// group_Management_Set.
    /// </summary>
    public bool chk_Incidents_View { get; set; }
    public bool chk_Incidents_InReview { get; set; }
    public bool chk_Incidents_Resolve { get; set; }
    public bool chk_Incidents_Archive { get; set; }
    public bool chk_Incidents_Delete { get; set; }

    /// <summary>
    /// Sets all five Incidents checkboxes to value.
    /// </summary>
    public void group_Incidents_Set(bool value)
    {
        chk_Incidents_View = chk_Incidents_InReview = chk_Incidents_Resolve = chk_Incidents_Archive = chk_Incidents_Delete = value;
    }

    /// <summary>
    /// Maps to LogsPermissions.
    /// </summary>
    public bool chk_Logs_View { get; set; }
    public bool chk_Logs_Delete { get; set; }
    public bool chk_Logs_Purge { get; set; }

    /// <summary>
    /// Sets the three Logs checkboxes to value.
    /// </summary>
    public void group_Logs_Set(bool value)
    {
        chk_Logs_View = chk_Logs_Delete = chk_Logs_Purge = value;
    }

    /// <summary>
    /// Maps to ManagementJobPermissions, which holds eight flags in this view model.
    /// </summary>
    public bool chk_Management_Jobs_List { get; set; }
    public bool chk_Management_Jobs_View { get; set; }
    public bool chk_Management_Jobs_Add { get; set; }
    public bool chk_Management_Jobs_Edit { get; set; }
    public bool chk_Management_Jobs_Delete { get; set; }
    public bool chk_Management_Jobs_Enable { get; set; }
    public bool chk_Management_Jobs_Disable { get; set; }
    public bool chk_Management_Jobs_Run { get; set; }

    /// <summary>
    /// Sets all eight Jobs checkboxes. group_Management_Set also calls this.
    /// </summary>
    public void group_Management_Jobs_Set(bool value)
    {
        chk_Management_Jobs_List = chk_Management_Jobs_View = chk_Management_Jobs_Add = chk_Management_Jobs_Edit = chk_Management_Jobs_Delete = chk_Management_Jobs_Enable = chk_Management_Jobs_Disable = chk_Management_Jobs_Run = value;
    }

    /// <summary>
    /// Maps to ManagementAlertsPermissions.
    /// </summary>
    public bool chk_Management_Alerts_List { get; set; }
    public bool chk_Management_Alerts_View { get; set; }
    public bool chk_Management_Alerts_Add { get; set; }
    public bool chk_Management_Alerts_Edit { get; set; }
    public bool chk_Management_Alerts_Delete { get; set; }

    /// <summary>
    /// Sets the five Alerts checkboxes. group_Management_Set also calls this.
    /// </summary>
    public void group_Management_Alerts_Set(bool value)
    {
        chk_Management_Alerts_List = chk_Management_Alerts_View = chk_Management_Alerts_Add = chk_Management_Alerts_Edit = chk_Management_Alerts_Delete = value;
    }

    // App permissions

    public bool chk_App_AppFeatureFlags_List { get; set; }
    /// <summary>
    /// Together with the List checkbox above, this forms the App_AppFeatureFlagsPermissions
    /// section.
    /// </summary>
    public bool chk_App_AppFeatureFlags_Edit { get; set; }

    /// <summary>
    /// Sets both feature-flag checkboxes to value.
    /// </summary>
    public void group_App_AppFeatureFlags_Set(bool value)
    {
        chk_App_AppFeatureFlags_List = chk_App_AppFeatureFlags_Edit = value;
    }

    /// <summary>
    /// Maps to App_AppCachesPermissions. The _Entry checkboxes use Add_Entry, Edit_Entry and
    /// Delete_Entry flags of the same enum.
    /// </summary>
    public bool chk_App_AppCaches_List { get; set; }
    public bool chk_App_AppCaches_View { get; set; }
    public bool chk_App_AppCaches_Edit { get; set; }
    public bool chk_App_AppCaches_Delete { get; set; }
    public bool chk_App_AppCaches_Clear { get; set; }
    public bool chk_App_AppCaches_Add_Entry { get; set; }
    public bool chk_App_AppCaches_Edit_Entry { get; set; }
    public bool chk_App_AppCaches_Delete_Entry { get; set; }

    /// <summary>
    /// Sets all eight AppCaches checkboxes to value.
    /// </summary>
    public void group_App_AppCaches_Set(bool value)
    {
        chk_App_AppCaches_List = chk_App_AppCaches_View = chk_App_AppCaches_Edit = chk_App_AppCaches_Delete = chk_App_AppCaches_Clear = chk_App_AppCaches_Add_Entry = chk_App_AppCaches_Edit_Entry = chk_App_AppCaches_Delete_Entry = value;
    }

    /// <summary>
    /// Maps to App_AppJobPermissions. Here chk_App_AppJobs_Clear is tied to the Purge flag, not to
    /// a flag named Clear.
    /// </summary>
    public bool chk_App_AppJobs_List { get; set; }
    public bool chk_App_AppJobs_View { get; set; }
    public bool chk_App_AppJobs_Edit { get; set; }
    public bool chk_App_AppJobs_Delete { get; set; }
    public bool chk_App_AppJobs_Clear { get; set; }
    public bool chk_App_AppJobs_Add_Job { get; set; }
    public bool chk_App_AppJobs_Edit_Job { get; set; }
    public bool chk_App_AppJobs_Delete_Job { get; set; }

    /// <summary>
    /// Sets all eight AppJobs checkboxes to value, Clear included.
    /// </summary>
    public void group_App_AppJobs_Set(bool value)
    {
        chk_App_AppJobs_List = chk_App_AppJobs_View = chk_App_AppJobs_Edit = chk_App_AppJobs_Delete = chk_App_AppJobs_Clear = chk_App_AppJobs_Add_Job = chk_App_AppJobs_Edit_Job = chk_App_AppJobs_Delete_Job = value;
    }

    /// <summary>
    /// Maps to App_AppStateMachinePermissions. As with AppJobs, the Clear checkbox is tied to the
    /// Purge flag.
    /// </summary>
    public bool chk_App_AppStateMachine_List { get; set; }
    public bool chk_App_AppStateMachine_View { get; set; }
    public bool chk_App_AppStateMachine_Edit { get; set; }
    public bool chk_App_AppStateMachine_Delete { get; set; }
    public bool chk_App_AppStateMachine_Clear { get; set; }
    public bool chk_App_AppStateMachine_Add_FSM { get; set; }
    public bool chk_App_AppStateMachine_Edit_FSM { get; set; }
    public bool chk_App_AppStateMachine_Delete_FSM { get; set; }

    /// <summary>
    /// Sets all eight AppStateMachine checkboxes to value.
    /// </summary>
    public void group_App_AppStateMachine_Set(bool value)
    {
        chk_App_AppStateMachine_List = chk_App_AppStateMachine_View = chk_App_AppStateMachine_Edit = chk_App_AppStateMachine_Delete = chk_App_AppStateMachine_Clear = chk_App_AppStateMachine_Add_FSM = chk_App_AppStateMachine_Edit_FSM = chk_App_AppStateMachine_Delete_FSM = value;
    }

    /// <summary>
    /// BusyPage and Channel go to ViewModelBase. Channel is used here for both requests, and the
    /// busy-page hooks presumably drive StartOperation and EndOperation. Construction does no I/O;
    /// LoadAsync must be awaited separately.
    /// </summary>
    public EditViewModel(IBusyPage BusyPage, IChannel Channel, long EditingId) : base(BusyPage, Channel)
    {
        this.EditingId = EditingId;
    }

    /// <summary>
    /// Master toggle for Management: it sets chk_Management_Edit itself and then calls each
    /// Management sub-group setter, so all six Management areas end up equal to value. Incidents
    /// and Logs are outside this cascade.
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
    /// Throws on any failure instead of reporting it. Nothing here calls StartOperation or
    /// ShowOperationError, so the caller must catch. On success it overwrites every mapped
    /// checkbox, so calling it again discards unsaved ticks.
    /// </summary>
    public async Task LoadAsync()
    {
        // There is no single-role request in use here. The whole role list is fetched, and the
        // wanted role is filtered out on the client side.
        var res = await Channel.SendRequestAsync<ListRoles.Response>(new ListRoles.Request());
        // A null response and a response with IsSuccess false both end in the same exception. A
        // null Message adds nothing after the newline, because string concatenation treats null as
        // empty.
        if (res == null || !res.IsSuccess)
        {
            throw new Exception("Could not get Roles" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
        }

        // A null Roles collection or no matching Id both give null. With duplicate Ids,
        // FirstOrDefault keeps the first one in list order.
        ListRoles.Response.Role? role = res.Roles?.FirstOrDefault(u => u.Id == EditingId);

        // Raised after a successful list call when the Id is absent, for example if the role was
        // deleted after the page opened.
        if (role == null)
        {
            throw new Exception("Role not found!");
        }

        // Copied before any permission flags are read, so these two fields are set even though the
        // steps below cannot fail.
        Name = role.Name;
        Description = role.Description;

        QuantumSpacePermissions.GeneralPermissions general = role.General;

        QuantumSpacePermissions.LogsPermissions logs = role.Logs;

        // HasFlag is true only when every bit of the tested flag is set in logs. For example, a
        // role saved with View and Purge loads as View true, Delete false and Purge true.
        chk_Logs_View = logs.HasFlag(QuantumSpacePermissions.LogsPermissions.View);
        chk_Logs_Delete = logs.HasFlag(QuantumSpacePermissions.LogsPermissions.Delete);
        chk_Logs_Purge = logs.HasFlag(QuantumSpacePermissions.LogsPermissions.Purge);

        QuantumSpacePermissions.ServicePermissions services = role.Services;

        // Each Service flag is tested on its own, so any mix the server returns is shown exactly,
        // whatever the group setters would produce.
        chk_Service_List = services.HasFlag(QuantumSpacePermissions.ServicePermissions.List);
        chk_Service_Restart = services.HasFlag(QuantumSpacePermissions.ServicePermissions.Restart);
        chk_Service_Diagnostics = services.HasFlag(QuantumSpacePermissions.ServicePermissions.Diagnostics);
        chk_Service_ServiceGroup_Create = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceGroup_Create);
        chk_Service_ServiceGroup_Edit = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceGroup_Edit);
        chk_Service_ServiceGroup_Delete = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceGroup_Delete);
        chk_Service_ServiceAuthKeys_View = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_View);
        chk_Service_ServiceAuthKeys_ViewKey = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_ViewKey);
        chk_Service_ServiceAuthKeys_Create = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Create);
        chk_Service_ServiceAuthKeys_Edit = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Edit);
        chk_Service_ServiceAuthKeys_Delete = services.HasFlag(QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Delete);

        QuantumSpacePermissions.HologramPermissions holograms = role.Holograms;

        // Same per-flag unpacking for the nine Hologram flags.
        chk_Hologram_ViewCurrent = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.ViewCurrent);
        chk_Hologram_ViewConfigurations = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.ViewConfigurations);
        chk_Hologram_ViewSensitiveConfigurations = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.ViewSensitiveConfigurations);
        chk_Hologram_ListArchives = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.ListArchives);
        chk_Hologram_ViewArchive = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.ViewArchive);
        chk_Hologram_DeleteArchive = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.DeleteArchive);
        chk_Hologram_DownloadServiceFiles = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.DownloadServiceFiles);
        chk_Hologram_Push = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.Push);
        chk_Hologram_Deploy = holograms.HasFlag(QuantumSpacePermissions.HologramPermissions.Deploy);

        QuantumSpacePermissions.EntityPermissions entities = role.Entities;

        // The Entity section has a single flag to test.
        chk_Entity_OpenTunnel = entities.HasFlag(QuantumSpacePermissions.EntityPermissions.OpenTunnel);

        QuantumSpacePermissions.ManagementPermissions management = role.Management;

        // Edit and the five action flags all come from the one ManagementPermissions value on the
        // role.
        chk_Management_Edit = management.HasFlag(QuantumSpacePermissions.ManagementPermissions.Edit);
        chk_Management_Restart = management.HasFlag(QuantumSpacePermissions.ManagementPermissions.Restart);
        chk_Management_EnableDisable = management.HasFlag(QuantumSpacePermissions.ManagementPermissions.EnableDisable);
        chk_Management_SetMaintenanceMode = management.HasFlag(QuantumSpacePermissions.ManagementPermissions.SetMaintenanceMode);
        chk_Management_SetInspectMode = management.HasFlag(QuantumSpacePermissions.ManagementPermissions.SetInspectMode);
        chk_Management_AttachDebugger = management.HasFlag(QuantumSpacePermissions.ManagementPermissions.AttachDebugger);

        QuantumSpacePermissions.ManagementUsersPermissions management_Users = role.Management_Users;

        // Users, Roles, IPFiltering, Jobs and Alerts each come from their own property on the
        // role, with their own enum type.
        chk_Management_Users_List = management_Users.HasFlag(QuantumSpacePermissions.ManagementUsersPermissions.List);
        chk_Management_Users_View = management_Users.HasFlag(QuantumSpacePermissions.ManagementUsersPermissions.View);
        chk_Management_Users_Add = management_Users.HasFlag(QuantumSpacePermissions.ManagementUsersPermissions.Add);
        chk_Management_Users_Edit = management_Users.HasFlag(QuantumSpacePermissions.ManagementUsersPermissions.Edit);
        chk_Management_Users_Delete = management_Users.HasFlag(QuantumSpacePermissions.ManagementUsersPermissions.Delete);

        QuantumSpacePermissions.ManagementRolesPermissions management_Roles = role.Management_Roles;

        // Unpacks ManagementRolesPermissions into the five Roles checkboxes.
        chk_Management_Roles_List = management_Roles.HasFlag(QuantumSpacePermissions.ManagementRolesPermissions.List);
        chk_Management_Roles_View = management_Roles.HasFlag(QuantumSpacePermissions.ManagementRolesPermissions.View);
        chk_Management_Roles_Add = management_Roles.HasFlag(QuantumSpacePermissions.ManagementRolesPermissions.Add);
        chk_Management_Roles_Edit = management_Roles.HasFlag(QuantumSpacePermissions.ManagementRolesPermissions.Edit);
        chk_Management_Roles_Delete = management_Roles.HasFlag(QuantumSpacePermissions.ManagementRolesPermissions.Delete);

        QuantumSpacePermissions.ManagementIPFilteringPermissions management_IPFiltering = role.Management_IPFiltering;

        // Unpacks ManagementIPFilteringPermissions into the five IP filtering checkboxes.
        chk_Management_IPFiltering_List = management_IPFiltering.HasFlag(QuantumSpacePermissions.ManagementIPFilteringPermissions.List);
        chk_Management_IPFiltering_View = management_IPFiltering.HasFlag(QuantumSpacePermissions.ManagementIPFilteringPermissions.View);
        chk_Management_IPFiltering_Add = management_IPFiltering.HasFlag(QuantumSpacePermissions.ManagementIPFilteringPermissions.Add);
        chk_Management_IPFiltering_Edit = management_IPFiltering.HasFlag(QuantumSpacePermissions.ManagementIPFilteringPermissions.Edit);
        chk_Management_IPFiltering_Delete = management_IPFiltering.HasFlag(QuantumSpacePermissions.ManagementIPFilteringPermissions.Delete);

        QuantumSpacePermissions.IncidentsPermissions incidents = role.Incidents;

        // Unpacks IncidentsPermissions into the five Incidents checkboxes.
        chk_Incidents_View = incidents.HasFlag(QuantumSpacePermissions.IncidentsPermissions.View);
        chk_Incidents_InReview = incidents.HasFlag(QuantumSpacePermissions.IncidentsPermissions.InReview);
        chk_Incidents_Resolve = incidents.HasFlag(QuantumSpacePermissions.IncidentsPermissions.Resolve);
        chk_Incidents_Archive = incidents.HasFlag(QuantumSpacePermissions.IncidentsPermissions.Archive);
        chk_Incidents_Delete = incidents.HasFlag(QuantumSpacePermissions.IncidentsPermissions.Delete);

        QuantumSpacePermissions.ManagementJobPermissions management_Jobs = role.Management_Jobs;

        // Unpacks all eight ManagementJobPermissions flags, Enable, Disable and Run included.
        chk_Management_Jobs_List = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.List);
        chk_Management_Jobs_View = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.View);
        chk_Management_Jobs_Add = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.Add);
        chk_Management_Jobs_Edit = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.Edit);
        chk_Management_Jobs_Delete = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.Delete);
        chk_Management_Jobs_Enable = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.Enable);
        chk_Management_Jobs_Disable = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.Disable);
        chk_Management_Jobs_Run = management_Jobs.HasFlag(QuantumSpacePermissions.ManagementJobPermissions.Run);

        QuantumSpacePermissions.ManagementAlertsPermissions management_Alerts = role.Management_Alerts;

        // Unpacks ManagementAlertsPermissions into the five Alerts checkboxes.
        chk_Management_Alerts_List = management_Alerts.HasFlag(QuantumSpacePermissions.ManagementAlertsPermissions.List);
        chk_Management_Alerts_View = management_Alerts.HasFlag(QuantumSpacePermissions.ManagementAlertsPermissions.View);
        chk_Management_Alerts_Add = management_Alerts.HasFlag(QuantumSpacePermissions.ManagementAlertsPermissions.Add);
        chk_Management_Alerts_Edit = management_Alerts.HasFlag(QuantumSpacePermissions.ManagementAlertsPermissions.Edit);
        chk_Management_Alerts_Delete = management_Alerts.HasFlag(QuantumSpacePermissions.ManagementAlertsPermissions.Delete);

        // App permissions

        QuantumSpacePermissions.App_AppFeatureFlagsPermissions app_appFeatureFlags = role.App_AppFeatureFlags;

        // App sections are read from the App_ properties of the role, in the same per-flag way as
        // above.
        chk_App_AppFeatureFlags_List = app_appFeatureFlags.HasFlag(QuantumSpacePermissions.App_AppFeatureFlagsPermissions.List);
        chk_App_AppFeatureFlags_Edit = app_appFeatureFlags.HasFlag(QuantumSpacePermissions.App_AppFeatureFlagsPermissions.Edit);

        QuantumSpacePermissions.App_AppCachesPermissions app_appCaches = role.App_AppCaches;

        // Unpacks the eight AppCaches flags; the entry flags sit in the same enum as the
        // collection flags.
        chk_App_AppCaches_List = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.List);
        chk_App_AppCaches_View = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.View);
        chk_App_AppCaches_Edit = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.Edit);
        chk_App_AppCaches_Delete = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.Delete);
        chk_App_AppCaches_Clear = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.Clear);
        chk_App_AppCaches_Add_Entry = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.Add_Entry);
        chk_App_AppCaches_Edit_Entry = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.Edit_Entry);
        chk_App_AppCaches_Delete_Entry = app_appCaches.HasFlag(QuantumSpacePermissions.App_AppCachesPermissions.Delete_Entry);

        QuantumSpacePermissions.App_AppJobPermissions app_appJobs = role.App_AppJobs;

        chk_App_AppJobs_List = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.List);
        chk_App_AppJobs_View = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.View);
        chk_App_AppJobs_Edit = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.Edit);
        chk_App_AppJobs_Delete = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.Delete);
        // The Clear checkbox reads the Purge flag. btn_Save_Click writes Purge from the same
        // checkbox, so a renamed flag has to be changed in both places.
        chk_App_AppJobs_Clear = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.Purge);
        chk_App_AppJobs_Add_Job = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.Add_Job);
        chk_App_AppJobs_Edit_Job = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.Edit_Job);
        chk_App_AppJobs_Delete_Job = app_appJobs.HasFlag(QuantumSpacePermissions.App_AppJobPermissions.Delete_Job);

        QuantumSpacePermissions.App_AppStateMachinePermissions app_appStateMachine = role.App_AppStateMachine;

        // Unpacks the eight AppStateMachine flags, in the same order as the AppJobs block above.
        chk_App_AppStateMachine_List = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.List);
        chk_App_AppStateMachine_View = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.View);
        chk_App_AppStateMachine_Edit = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.Edit);
        chk_App_AppStateMachine_Delete = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.Delete);
        // Same Clear-to-Purge pairing as AppJobs; btn_Save_Click writes it back the same way.
        chk_App_AppStateMachine_Clear = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.Purge);
        chk_App_AppStateMachine_Add_FSM = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.Add_FSM);
        chk_App_AppStateMachine_Edit_FSM = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.Edit_FSM);
        chk_App_AppStateMachine_Delete_FSM = app_appStateMachine.HasFlag(QuantumSpacePermissions.App_AppStateMachinePermissions.Delete_FSM);
    }

    /// <summary>
    /// Returns true only when the server confirms the edit. Every failure, a thrown exception
    /// included, is shown through ShowOperationError and turned into false, so callers branch on
    /// the result instead of catching.
    /// </summary>
    public async Task<bool> btn_Save_Click()
    {
        // Awaited before the try, so if starting the operation throws, the finally block does not
        // run and EndOperation is not called for an operation that never began.
        await StartOperation("EDIT ROLE");

        try
        {
            // Declared alongside the other sections and passed in the request's General field.
            QuantumSpacePermissions.GeneralPermissions general = QuantumSpacePermissions.GeneralPermissions.None;

            // Every section is built the same way: start at None and OR in one flag per ticked
            // checkbox. The result depends only on the current checkbox state, never on the values
            // LoadAsync read. For example, View and Purge ticked gives View | Purge.
            QuantumSpacePermissions.LogsPermissions logs = QuantumSpacePermissions.LogsPermissions.None;

            if (chk_Logs_View)
                logs |= QuantumSpacePermissions.LogsPermissions.View;

            if (chk_Logs_Delete)
                logs |= QuantumSpacePermissions.LogsPermissions.Delete;

            if (chk_Logs_Purge)
                logs |= QuantumSpacePermissions.LogsPermissions.Purge;

            // Collects the eleven Service and ServiceAuthKeys checkboxes into a single
            // ServicePermissions value.
            QuantumSpacePermissions.ServicePermissions services = QuantumSpacePermissions.ServicePermissions.None;

            if (chk_Service_List)
                services |= QuantumSpacePermissions.ServicePermissions.List;

            if (chk_Service_Restart)
                services |= QuantumSpacePermissions.ServicePermissions.Restart;

            if (chk_Service_Diagnostics)
                services |= QuantumSpacePermissions.ServicePermissions.Diagnostics;

            if (chk_Service_ServiceGroup_Create)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceGroup_Create;

            if (chk_Service_ServiceGroup_Edit)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceGroup_Edit;

            if (chk_Service_ServiceGroup_Delete)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceGroup_Delete;

            if (chk_Service_ServiceAuthKeys_View)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_View;

            if (chk_Service_ServiceAuthKeys_ViewKey)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_ViewKey;

            if (chk_Service_ServiceAuthKeys_Create)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Create;

            if (chk_Service_ServiceAuthKeys_Edit)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Edit;

            if (chk_Service_ServiceAuthKeys_Delete)
                services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Delete;

            // With only one checkbox, this value is either None or OpenTunnel.
            QuantumSpacePermissions.EntityPermissions entities = QuantumSpacePermissions.EntityPermissions.None;

            if (chk_Entity_OpenTunnel)
                entities |= QuantumSpacePermissions.EntityPermissions.OpenTunnel;

            // Collects the nine Hologram checkboxes into a single HologramPermissions value.
            QuantumSpacePermissions.HologramPermissions holograms = QuantumSpacePermissions.HologramPermissions.None;

            if (chk_Hologram_ViewCurrent)
                holograms |= QuantumSpacePermissions.HologramPermissions.ViewCurrent;

            if (chk_Hologram_ViewConfigurations)
                holograms |= QuantumSpacePermissions.HologramPermissions.ViewConfigurations;

            if (chk_Hologram_ViewSensitiveConfigurations)
                holograms |= QuantumSpacePermissions.HologramPermissions.ViewSensitiveConfigurations;

            if (chk_Hologram_ListArchives)
                holograms |= QuantumSpacePermissions.HologramPermissions.ListArchives;

            if (chk_Hologram_ViewArchive)
                holograms |= QuantumSpacePermissions.HologramPermissions.ViewArchive;

            if (chk_Hologram_DeleteArchive)
                holograms |= QuantumSpacePermissions.HologramPermissions.DeleteArchive;

            if (chk_Hologram_DownloadServiceFiles)
                holograms |= QuantumSpacePermissions.HologramPermissions.DownloadServiceFiles;

            if (chk_Hologram_Push)
                holograms |= QuantumSpacePermissions.HologramPermissions.Push;

            if (chk_Hologram_Deploy)
                holograms |= QuantumSpacePermissions.HologramPermissions.Deploy;

            // chk_Management_Edit and the five action checkboxes combine into the one
            // ManagementPermissions value, matching how LoadAsync split it.
            QuantumSpacePermissions.ManagementPermissions management = QuantumSpacePermissions.ManagementPermissions.None;

            if (chk_Management_Edit)
                management |= QuantumSpacePermissions.ManagementPermissions.Edit;

            if (chk_Management_Restart)
                management |= QuantumSpacePermissions.ManagementPermissions.Restart;

            if (chk_Management_EnableDisable)
                management |= QuantumSpacePermissions.ManagementPermissions.EnableDisable;

            if (chk_Management_SetMaintenanceMode)
                management |= QuantumSpacePermissions.ManagementPermissions.SetMaintenanceMode;

            if (chk_Management_SetInspectMode)
                management |= QuantumSpacePermissions.ManagementPermissions.SetInspectMode;

            if (chk_Management_AttachDebugger)
                management |= QuantumSpacePermissions.ManagementPermissions.AttachDebugger;

            // Each Management sub-section gets its own enum value, which the request carries as a
            // separate field.
            QuantumSpacePermissions.ManagementUsersPermissions management_Users = QuantumSpacePermissions.ManagementUsersPermissions.None;

            if (chk_Management_Users_List)
                management_Users |= QuantumSpacePermissions.ManagementUsersPermissions.List;

            if (chk_Management_Users_View)
                management_Users |= QuantumSpacePermissions.ManagementUsersPermissions.View;

            if (chk_Management_Users_Add)
                management_Users |= QuantumSpacePermissions.ManagementUsersPermissions.Add;

            if (chk_Management_Users_Edit)
                management_Users |= QuantumSpacePermissions.ManagementUsersPermissions.Edit;

            if (chk_Management_Users_Delete)
                management_Users |= QuantumSpacePermissions.ManagementUsersPermissions.Delete;

            // Collects the five Roles checkboxes into ManagementRolesPermissions.
            QuantumSpacePermissions.ManagementRolesPermissions management_Roles = QuantumSpacePermissions.ManagementRolesPermissions.None;

            if (chk_Management_Roles_List)
                management_Roles |= QuantumSpacePermissions.ManagementRolesPermissions.List;

            if (chk_Management_Roles_View)
                management_Roles |= QuantumSpacePermissions.ManagementRolesPermissions.View;

            if (chk_Management_Roles_Add)
                management_Roles |= QuantumSpacePermissions.ManagementRolesPermissions.Add;

            if (chk_Management_Roles_Edit)
                management_Roles |= QuantumSpacePermissions.ManagementRolesPermissions.Edit;

            if (chk_Management_Roles_Delete)
                management_Roles |= QuantumSpacePermissions.ManagementRolesPermissions.Delete;

            // Collects the five IP filtering checkboxes into ManagementIPFilteringPermissions.
            QuantumSpacePermissions.ManagementIPFilteringPermissions management_IPFiltering = QuantumSpacePermissions.ManagementIPFilteringPermissions.None;

            if (chk_Management_IPFiltering_List)
                management_IPFiltering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.List;

            if (chk_Management_IPFiltering_View)
                management_IPFiltering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.View;

            if (chk_Management_IPFiltering_Add)
                management_IPFiltering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.Add;

            if (chk_Management_IPFiltering_Edit)
                management_IPFiltering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.Edit;

            if (chk_Management_IPFiltering_Delete)
                management_IPFiltering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.Delete;

            // Collects the five Incidents checkboxes into IncidentsPermissions.
            QuantumSpacePermissions.IncidentsPermissions incidents = QuantumSpacePermissions.IncidentsPermissions.None;

            if (chk_Incidents_View)
                incidents |= QuantumSpacePermissions.IncidentsPermissions.View;

            if (chk_Incidents_InReview)
                incidents |= QuantumSpacePermissions.IncidentsPermissions.InReview;

            if (chk_Incidents_Resolve)
                incidents |= QuantumSpacePermissions.IncidentsPermissions.Resolve;

            if (chk_Incidents_Archive)
                incidents |= QuantumSpacePermissions.IncidentsPermissions.Archive;

            if (chk_Incidents_Delete)
                incidents |= QuantumSpacePermissions.IncidentsPermissions.Delete;

            // Collects all eight Jobs checkboxes into ManagementJobPermissions.
            QuantumSpacePermissions.ManagementJobPermissions management_Jobs = QuantumSpacePermissions.ManagementJobPermissions.None;

            if (chk_Management_Jobs_List)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.List;

            if (chk_Management_Jobs_View)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.View;

            if (chk_Management_Jobs_Add)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.Add;

            if (chk_Management_Jobs_Edit)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.Edit;

            if (chk_Management_Jobs_Delete)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.Delete;

            if (chk_Management_Jobs_Enable)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.Enable;

            if (chk_Management_Jobs_Disable)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.Disable;

            if (chk_Management_Jobs_Run)
                management_Jobs |= QuantumSpacePermissions.ManagementJobPermissions.Run;

            // Collects the five Alerts checkboxes into ManagementAlertsPermissions.
            QuantumSpacePermissions.ManagementAlertsPermissions management_Alerts = QuantumSpacePermissions.ManagementAlertsPermissions.None;

            if (chk_Management_Alerts_List)
                management_Alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.List;

            if (chk_Management_Alerts_View)
                management_Alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.View;

            if (chk_Management_Alerts_Add)
                management_Alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.Add;

            if (chk_Management_Alerts_Edit)
                management_Alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.Edit;

            if (chk_Management_Alerts_Delete)
                management_Alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.Delete;

            // App permissions

            QuantumSpacePermissions.App_AppFeatureFlagsPermissions app_appFeatureFlags = QuantumSpacePermissions.App_AppFeatureFlagsPermissions.None;

            // The App sections are built last, but the order of the blocks does not matter, since
            // each one writes only its own local value.
            if (chk_App_AppFeatureFlags_List)
                app_appFeatureFlags |= QuantumSpacePermissions.App_AppFeatureFlagsPermissions.List;

            if (chk_App_AppFeatureFlags_Edit)
                app_appFeatureFlags |= QuantumSpacePermissions.App_AppFeatureFlagsPermissions.Edit;

            // Collects the eight AppCaches checkboxes into App_AppCachesPermissions.
            QuantumSpacePermissions.App_AppCachesPermissions app_appCaches = QuantumSpacePermissions.App_AppCachesPermissions.None;

            if (chk_App_AppCaches_List)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.List;

            if (chk_App_AppCaches_View)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.View;

            if (chk_App_AppCaches_Edit)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.Edit;

            if (chk_App_AppCaches_Delete)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.Delete;

            if (chk_App_AppCaches_Clear)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.Clear;

            if (chk_App_AppCaches_Add_Entry)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.Add_Entry;

            if (chk_App_AppCaches_Edit_Entry)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.Edit_Entry;

            if (chk_App_AppCaches_Delete_Entry)
                app_appCaches |= QuantumSpacePermissions.App_AppCachesPermissions.Delete_Entry;

            // Collects the eight AppJobs checkboxes into App_AppJobPermissions.
            QuantumSpacePermissions.App_AppJobPermissions app_appJobs = QuantumSpacePermissions.App_AppJobPermissions.None;

            if (chk_App_AppJobs_List)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.List;

            if (chk_App_AppJobs_View)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.View;

            if (chk_App_AppJobs_Edit)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.Edit;

            if (chk_App_AppJobs_Delete)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.Delete;

            // The Clear checkbox sets the Purge flag, mirroring LoadAsync.
            if (chk_App_AppJobs_Clear)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.Purge;

            if (chk_App_AppJobs_Add_Job)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.Add_Job;

            if (chk_App_AppJobs_Edit_Job)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.Edit_Job;

            if (chk_App_AppJobs_Delete_Job)
                app_appJobs |= QuantumSpacePermissions.App_AppJobPermissions.Delete_Job;

            // Collects the eight AppStateMachine checkboxes into App_AppStateMachinePermissions.
            QuantumSpacePermissions.App_AppStateMachinePermissions app_appStateMachine = QuantumSpacePermissions.App_AppStateMachinePermissions.None;

            if (chk_App_AppStateMachine_List)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.List;

            if (chk_App_AppStateMachine_View)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.View;

            if (chk_App_AppStateMachine_Edit)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Edit;

            if (chk_App_AppStateMachine_Delete)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Delete;

            // The Clear checkbox sets the Purge flag here too, mirroring LoadAsync.
            if (chk_App_AppStateMachine_Clear)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Purge;

            if (chk_App_AppStateMachine_Add_FSM)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Add_FSM;

            if (chk_App_AppStateMachine_Edit_FSM)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Edit_FSM;

            if (chk_App_AppStateMachine_Delete_FSM)
                app_appStateMachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Delete_FSM;

            // Sends every section in full rather than only the changed ones, so the role's stored
            // permissions are replaced by exactly what the checkboxes show. Id comes from
            // EditingId, not from anything read during loading.
            EditRoles.Request data = new EditRoles.Request()
            {
                Id = EditingId,
                Name = Name!,
                Description = Description,
                General = general,
                Logs = logs,
                Holograms = holograms,
                Services = services,
                Entities = entities,
                Management = management,
                Incidents = incidents,
                Management_Jobs = management_Jobs,
                Management_Alerts = management_Alerts,
                Management_Users = management_Users,
                Management_Roles = management_Roles,
                Management_IPFiltering = management_IPFiltering,
                App_AppFeatureFlags = app_appFeatureFlags,
                App_AppCaches = app_appCaches,
                App_AppJobs = app_appJobs,
                App_AppStateMachine = app_appStateMachine,
            };

            // The response type is given explicitly. A null result is handled by the same check as
            // an unsuccessful one.
            EditRoles.Response? res = await Channel.SendRequestAsync<EditRoles.Response>(data);
            // A failed or missing response is turned into an exception so the catch below handles
            // it in the same way as transport errors.
            if (res == null || !res.IsSuccess)
            {
                // The server message, if any, is added after a newline through
                // WrapWithParenthesis. Without one, only the fixed text reaches
                // ShowOperationError.
                throw new Exception("Could not update role" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
            }

            // Runs only after a successful response. If this call itself throws, the catch still
            // reports an error and the method returns false.
            await ShowOperationSuccess("Role has been updated successfully!");
            return true;
        }
        catch (Exception ex)
        {
            // Only the exception message is shown; the exception is not rethrown, so the caller
            // sees just false.
            await ShowOperationError(ex.Message);
            return false;
        }
        finally
        {
            // Runs after both the success path and the error path, so the operation started at the
            // top is always closed before the returned task completes.
            await EndOperation();
        }
    }
}

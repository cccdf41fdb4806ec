/*
 * Builds an add-role request from the page's checkbox state, sends it, and reports the result to
 * the user. btn_Save_Click wraps the whole job in StartOperation and EndOperation from the base
 * class. It folds each group of chk_ properties into one permission enum value per category, sends
 * a Request over Channel and awaits a typed Response. A missing or failed response is turned into
 * an exception, so success and failure each have one reporting path. The bool result tells the
 * caller whether the role was added.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Roles;

public sealed partial class AddViewModel
{
    /// <summary>
    /// Returns true only after the server answers with IsSuccess. Any exception, whether from the
    /// channel, the request or the failure check below, is caught, shown through ShowOperationError
    /// and turned into false. An exception escapes from here only if ShowOperationError or
    /// EndOperation throws.
    /// </summary>
    public async Task<bool> btn_Save_Click()
    {
        try
        {
            // StartOperation sits inside the try, so if it throws, the catch still reports the
            // error and the finally still runs EndOperation. The label is passed on to the base
            // class.
            await StartOperation("ADDING ROLE");

            // C# lets the literal 0 convert to any enum without a cast, so each category starts as
            // its enum's zero value. A category with no ticked boxes is sent as that zero value.
            QuantumSpacePermissions.GeneralPermissions general             = 0;
            QuantumSpacePermissions.LogsPermissions           logs            = 0;
            QuantumSpacePermissions.ServicePermissions        services        = 0;
            QuantumSpacePermissions.EntityPermissions         entities        = 0;
            QuantumSpacePermissions.HologramPermissions       holograms       = 0;
            QuantumSpacePermissions.ManagementPermissions     management      = 0;
            QuantumSpacePermissions.IncidentsPermissions      incidents       = 0;
            QuantumSpacePermissions.ManagementJobPermissions  jobs            = 0;
            QuantumSpacePermissions.ManagementAlertsPermissions alerts          = 0;
            QuantumSpacePermissions.ManagementUsersPermissions management_users = 0;
            QuantumSpacePermissions.ManagementRolesPermissions management_roles = 0;
            QuantumSpacePermissions.ManagementIPFilteringPermissions ip_filtering = 0;
            QuantumSpacePermissions.App_AppFeatureFlagsPermissions app_appfeatureflags = 0;
            QuantumSpacePermissions.App_AppCachesPermissions app_appcaches = 0;
            QuantumSpacePermissions.App_AppJobPermissions app_appjobs = 0;
            QuantumSpacePermissions.App_AppStateMachinePermissions app_appstatemachine = 0;

            // Each ticked checkbox bitwise-ORs its member into the category value. The checks are
            // independent and ORing the same member again changes nothing, so their order does not
            // matter. For example, with only chk_Logs_View and chk_Logs_Purge true, logs ends as
            // View | Purge and Delete stays out.
            if (chk_Logs_View)        logs |= QuantumSpacePermissions.LogsPermissions.View;
            if (chk_Logs_Delete)      logs |= QuantumSpacePermissions.LogsPermissions.Delete;
            if (chk_Logs_Purge)       logs |= QuantumSpacePermissions.LogsPermissions.Purge;

            // Three runs of checkboxes are folded into the single ServicePermissions value: the
            // plain service actions, the ServiceGroup_ ones and the ServiceAuthKeys_ ones.
            if (chk_Service_List) services |= QuantumSpacePermissions.ServicePermissions.List;
            if (chk_Service_Restart) services |= QuantumSpacePermissions.ServicePermissions.Restart;
            if (chk_Service_Diagnostics) services |= QuantumSpacePermissions.ServicePermissions.Diagnostics;
            
            if (chk_Service_ServiceGroup_Create) services |= QuantumSpacePermissions.ServicePermissions.ServiceGroup_Create;
            if (chk_Service_ServiceGroup_Edit) services |= QuantumSpacePermissions.ServicePermissions.ServiceGroup_Edit;
            if (chk_Service_ServiceGroup_Delete) services |= QuantumSpacePermissions.ServicePermissions.ServiceGroup_Delete;

            if (chk_Service_ServiceAuthKeys_View) services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_View;
            if (chk_Service_ServiceAuthKeys_ViewKey) services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_ViewKey;
            if (chk_Service_ServiceAuthKeys_Create) services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Create;
            if (chk_Service_ServiceAuthKeys_Edit) services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Edit;
            if (chk_Service_ServiceAuthKeys_Delete) services |= QuantumSpacePermissions.ServicePermissions.ServiceAuthKeys_Delete;

            if (chk_Entity_OpenTunnel) entities |= QuantumSpacePermissions.EntityPermissions.OpenTunnel;

            if (chk_Hologram_ViewCurrent) holograms |= QuantumSpacePermissions.HologramPermissions.ViewCurrent;
            if (chk_Hologram_ViewConfigurations) holograms |= QuantumSpacePermissions.HologramPermissions.ViewConfigurations;
            if (chk_Hologram_ViewSensitiveConfigurations) holograms |= QuantumSpacePermissions.HologramPermissions.ViewSensitiveConfigurations;
            if (chk_Hologram_ListArchives) holograms |= QuantumSpacePermissions.HologramPermissions.ListArchives;
            if (chk_Hologram_ViewArchive) holograms |= QuantumSpacePermissions.HologramPermissions.ViewArchive;
            if (chk_Hologram_DeleteArchive) holograms |= QuantumSpacePermissions.HologramPermissions.DeleteArchive;
            if (chk_Hologram_DownloadServiceFiles) holograms |= QuantumSpacePermissions.HologramPermissions.DownloadServiceFiles;
            if (chk_Hologram_Push) holograms |= QuantumSpacePermissions.HologramPermissions.Push;
            if (chk_Hologram_Deploy) holograms |= QuantumSpacePermissions.HologramPermissions.Deploy;

            // This value holds only the page-level management actions. Users, roles, IP filtering,
            // jobs and alerts each get their own enum value and request field below, even though
            // their checkbox names share the Management_ prefix.
            if (chk_Management_Edit) management |= QuantumSpacePermissions.ManagementPermissions.Edit;
            if (chk_Management_Restart) management |= QuantumSpacePermissions.ManagementPermissions.Restart;
            if (chk_Management_EnableDisable) management |= QuantumSpacePermissions.ManagementPermissions.EnableDisable;
            if (chk_Management_SetMaintenanceMode) management |= QuantumSpacePermissions.ManagementPermissions.SetMaintenanceMode;
            if (chk_Management_SetInspectMode) management |= QuantumSpacePermissions.ManagementPermissions.SetInspectMode;
            if (chk_Management_AttachDebugger) management |= QuantumSpacePermissions.ManagementPermissions.AttachDebugger;

            if (chk_Management_Users_List) management_users |= QuantumSpacePermissions.ManagementUsersPermissions.List;
            if (chk_Management_Users_View) management_users |= QuantumSpacePermissions.ManagementUsersPermissions.View;
            if (chk_Management_Users_Add) management_users |= QuantumSpacePermissions.ManagementUsersPermissions.Add;
            if (chk_Management_Users_Edit) management_users |= QuantumSpacePermissions.ManagementUsersPermissions.Edit;
            if (chk_Management_Users_Delete) management_users |= QuantumSpacePermissions.ManagementUsersPermissions.Delete;

            if (chk_Management_Roles_List) management_roles |= QuantumSpacePermissions.ManagementRolesPermissions.List;
            if (chk_Management_Roles_View) management_roles |= QuantumSpacePermissions.ManagementRolesPermissions.View;
            if (chk_Management_Roles_Add) management_roles |= QuantumSpacePermissions.ManagementRolesPermissions.Add;
            if (chk_Management_Roles_Edit) management_roles |= QuantumSpacePermissions.ManagementRolesPermissions.Edit;
            if (chk_Management_Roles_Delete) management_roles |= QuantumSpacePermissions.ManagementRolesPermissions.Delete;

            if (chk_Management_IPFiltering_List) ip_filtering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.List;
            if (chk_Management_IPFiltering_View) ip_filtering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.View;
            if (chk_Management_IPFiltering_Add) ip_filtering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.Add;
            if (chk_Management_IPFiltering_Edit) ip_filtering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.Edit;
            if (chk_Management_IPFiltering_Delete) ip_filtering |= QuantumSpacePermissions.ManagementIPFilteringPermissions.Delete;

            if (chk_Incidents_View) incidents |= QuantumSpacePermissions.IncidentsPermissions.View;
            if (chk_Incidents_InReview) incidents |= QuantumSpacePermissions.IncidentsPermissions.InReview;
            if (chk_Incidents_Resolve) incidents |= QuantumSpacePermissions.IncidentsPermissions.Resolve;
            if (chk_Incidents_Archive) incidents |= QuantumSpacePermissions.IncidentsPermissions.Archive;
            if (chk_Incidents_Delete) incidents |= QuantumSpacePermissions.IncidentsPermissions.Delete;

            if (chk_Management_Jobs_List) jobs |= QuantumSpacePermissions.ManagementJobPermissions.List;
            if (chk_Management_Jobs_View) jobs |= QuantumSpacePermissions.ManagementJobPermissions.View;
            if (chk_Management_Jobs_Add) jobs |= QuantumSpacePermissions.ManagementJobPermissions.Add;
            if (chk_Management_Jobs_Edit) jobs |= QuantumSpacePermissions.ManagementJobPermissions.Edit;
            if (chk_Management_Jobs_Delete) jobs |= QuantumSpacePermissions.ManagementJobPermissions.Delete;
            if (chk_Management_Jobs_Enable) jobs |= QuantumSpacePermissions.ManagementJobPermissions.Enable;
            if (chk_Management_Jobs_Disable) jobs |= QuantumSpacePermissions.ManagementJobPermissions.Disable;
            if (chk_Management_Jobs_Run) jobs |= QuantumSpacePermissions.ManagementJobPermissions.Run;

            if (chk_Management_Alerts_List) alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.List;
            if (chk_Management_Alerts_View) alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.View;
            if (chk_Management_Alerts_Add) alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.Add;
            if (chk_Management_Alerts_Edit) alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.Edit;
            if (chk_Management_Alerts_Delete) alerts |= QuantumSpacePermissions.ManagementAlertsPermissions.Delete;

            if (chk_App_AppFeatureFlags_List) app_appfeatureflags |= QuantumSpacePermissions.App_AppFeatureFlagsPermissions.List;
            if (chk_App_AppFeatureFlags_Edit) app_appfeatureflags |= QuantumSpacePermissions.App_AppFeatureFlagsPermissions.Edit;

            if (chk_App_AppCaches_List) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.List;
            if (chk_App_AppCaches_View) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.View;
            if (chk_App_AppCaches_Edit) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.Edit;
            if (chk_App_AppCaches_Delete) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.Delete;
            if (chk_App_AppCaches_Clear) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.Clear;
            if (chk_App_AppCaches_Add_Entry) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.Add_Entry;
            if (chk_App_AppCaches_Edit_Entry) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.Edit_Entry;
            if (chk_App_AppCaches_Delete_Entry) app_appcaches |= QuantumSpacePermissions.App_AppCachesPermissions.Delete_Entry;

            if (chk_App_AppJobs_List) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.List;
            if (chk_App_AppJobs_View) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.View;
            if (chk_App_AppJobs_Edit) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.Edit;
            if (chk_App_AppJobs_Delete) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.Delete;
            // chk_App_AppJobs_Clear feeds the Purge member of App_AppJobPermissions, not a member
            // named after the checkbox.
            if (chk_App_AppJobs_Clear) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.Purge;
            if (chk_App_AppJobs_Add_Job) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.Add_Job;
            if (chk_App_AppJobs_Edit_Job) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.Edit_Job;
            if (chk_App_AppJobs_Delete_Job) app_appjobs |= QuantumSpacePermissions.App_AppJobPermissions.Delete_Job;

            if (chk_App_AppStateMachine_List) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.List;
            if (chk_App_AppStateMachine_View) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.View;
            if (chk_App_AppStateMachine_Edit) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Edit;
            if (chk_App_AppStateMachine_Delete) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Delete;
            // The state machine group has the same naming shift: chk_App_AppStateMachine_Clear
            // sets the Purge member.
            if (chk_App_AppStateMachine_Clear) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Purge;
            if (chk_App_AppStateMachine_Add_FSM) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Add_FSM;
            if (chk_App_AppStateMachine_Edit_FSM) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Edit_FSM;
            if (chk_App_AppStateMachine_Delete_FSM) app_appstatemachine |= QuantumSpacePermissions.App_AppStateMachinePermissions.Delete_FSM;

            // One request carries the name, the description and every category value.
            // SendRequestAsync is awaited for a typed Response, and any exception it throws skips
            // straight to the catch below.
            var response = await Channel.SendRequestAsync<Response>(new Request()
            {
                Name                = Name,
                Description         = Description,
                General             = general,
                Logs                = logs,
                Holograms           = holograms,
                Services            = services,
                Entities            = entities,
                Management          = management,
                Incidents           = incidents,
                Management_Jobs     = jobs,
                Management_Alerts   = alerts,
                Management_Users    = management_users,
                Management_Roles    = management_roles,
                Management_IPFiltering = ip_filtering,
                App_AppFeatureFlags = app_appfeatureflags,
                App_AppCaches = app_appcaches,
                App_AppJobs = app_appjobs,
                App_AppStateMachine = app_appstatemachine
            });

            // A null response and an unsuccessful one are treated alike: both become an exception
            // whose message reaches the catch. If the response or its Message is null, the
            // null-conditional chain yields null, which string interpolation renders as empty, so
            // the text is just "Could not add role" plus a newline. Otherwise the server message,
            // as formatted by WrapWithParenthesis(true), follows on the next line.
            if (response == null || !response.IsSuccess)
                throw new Exception($"Could not add role{Environment.NewLine}{response?.Message?.WrapWithParenthesis(true)}");

            // Success is reported while still inside the try. If showing it throws, that failure
            // is caught and reported as an error, and the method returns false.
            await ShowOperationSuccess(@"Role has been added successfully!");
            return true;
        }
        catch (Exception ex)
        {
            // ex.Message is the only detail shown. For the failure thrown above, it is the
            // composed "Could not add role" text.
            await ShowOperationError(ex.Message);
            return false;
        }
        finally
        {
            // Runs on each path, including success, failure and an exception from StartOperation,
            // so the operation begun above is closed. It runs after the return value is chosen but
            // before the returned task completes.
            await EndOperation();
        }
    }
}

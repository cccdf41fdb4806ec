/*
 * Collects, for each permission enum, one constant mask holding the flags a read-only role gets,
 * so callers can grant or compare viewing rights with a single value per area. Each mask ORs list
 * and view style flags and leaves out flags that change state; where an area grants nothing, the
 * constant is that enum's None. These are const, so every value is copied into calling assemblies
 * at compile time, and an edit here only takes effect once those assemblies are rebuilt.
 */
#pragma warning disable 1591

#region Using directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

#endregion

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class Helpers
    {
        public const EntityPermissions ReadOnly_EntityPermissions = EntityPermissions.None;

        public const GeneralPermissions ReadOnly_GeneralPermissions = GeneralPermissions.None;

        /// <summary>
        /// Bits 0, 1, 10, 11 and 13 give 11267; ViewSensitiveConfigurations, DeleteArchive, Push
        /// and Deploy stay unset.
        /// </summary>
        public const HologramPermissions ReadOnly_HologramPermissions = HologramPermissions.ViewCurrent | HologramPermissions.ViewConfigurations | HologramPermissions.ListArchives | HologramPermissions.ViewArchive | HologramPermissions.DownloadServiceFiles;

        public const IncidentsPermissions ReadOnly_IncidentsPermissions = IncidentsPermissions.View;

        public const LogsPermissions ReadOnly_LogsPermissions = LogsPermissions.View;

        /// <summary>
        /// Only bit 15 (32768) is set, so ServiceAuthKeys_ViewKey and even List (bit 0) are not
        /// granted.
        /// </summary>
        public const ServicePermissions ReadOnly_ServicePermissions = ServicePermissions.ServiceAuthKeys_View;



        
        /// <summary>
        /// Value 0, so no management action such as Restart or AttachDebugger is included.
        /// </summary>
        public const ManagementPermissions ReadOnly_ManagementPermissions = ManagementPermissions.None;

        public const ManagementUsersPermissions ReadOnly_ManagementUsersPermissions = ManagementUsersPermissions.List | ManagementUsersPermissions.View;

        public const ManagementRolesPermissions ReadOnly_ManagementRolesPermissions = ManagementRolesPermissions.List | ManagementRolesPermissions.View;

        /// <summary>
        /// List | View is 3, leaving Run, Enable and Disable (bits 20 to 22) and the edit bits out.
        /// </summary>
        public const ManagementJobPermissions ReadOnly_ManagementJobsPermissions = ManagementJobPermissions.List | ManagementJobPermissions.View;

        public const ManagementAlertsPermissions ReadOnly_ManagementAlertsPermissions = ManagementAlertsPermissions.List | ManagementAlertsPermissions.View;

        public const ManagementIPFilteringPermissions ReadOnly_ManagementIPFilteringPermissions = ManagementIPFilteringPermissions.List | ManagementIPFilteringPermissions.View;

        public const App_AppFeatureFlagsPermissions ReadOnly_App_AppFeatureFlagsPermissions = App_AppFeatureFlagsPermissions.List;

        public const App_AppCachesPermissions ReadOnly_App_AppCachesPermissions = App_AppCachesPermissions.List | App_AppCachesPermissions.View;

        public const App_AppJobPermissions ReadOnly_App_App_AppJobPermissions = App_AppJobPermissions.List | App_AppJobPermissions.View;

        public const App_AppStateMachinePermissions ReadOnly_App_App_AppStateMachinePermissions = App_AppStateMachinePermissions.List | App_AppStateMachinePermissions.View;

   }
}

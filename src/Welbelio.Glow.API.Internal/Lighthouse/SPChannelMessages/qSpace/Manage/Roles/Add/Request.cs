/*
 * MessagePack request describing a role: a name, a description and one permission value per area,
 * from General through App_AppStateMachine, with the permission types taken from the
 * QuantumSpacePermissions namespace. Each property is written under its own string key, so the
 * order of properties does not affect compatibility, but every key string must match what the peer
 * reads.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("Name")]
        public string? Name { get; set; }
        [Key("Description")]
        public string? Description { get; set; }
        /// <summary>
        /// Key strings match the property names exactly, underscores included, as in
        /// Management_Jobs. A key can be renamed only in step with every peer that reads it.
        /// </summary>
        [Key("General")]
        public GeneralPermissions General { get; set; }
        [Key("Logs")]
        public LogsPermissions Logs { get; set; }
        [Key("Holograms")]
        public HologramPermissions Holograms { get; set; }
        [Key("Entities")]
        public EntityPermissions Entities { get; set; }
        [Key("Services")]
        public ServicePermissions Services { get; set; }
        [Key("Management")]
        public ManagementPermissions Management { get; set; }
        [Key("Incidents")]
        public IncidentsPermissions Incidents { get; set; }
        /// <summary>
        /// The Management_* keys sit beside the broader Management key, and both are sent, each
        /// carrying its own value.
        /// </summary>
        [Key("Management_Jobs")]
        public ManagementJobPermissions Management_Jobs { get; set; }
        [Key("Management_Alerts")]
        public ManagementAlertsPermissions Management_Alerts { get; set; }
        [Key("Management_Users")]
        public ManagementUsersPermissions Management_Users { get; set; }
        [Key("Management_Roles")]
        public ManagementRolesPermissions Management_Roles { get; set; }
        [Key("Management_IPFiltering")]
        public ManagementIPFilteringPermissions Management_IPFiltering { get; set; }
        [Key("App_AppFeatureFlags")]
        public App_AppFeatureFlagsPermissions App_AppFeatureFlags { get; set; }
        [Key("App_AppCaches")]
        public App_AppCachesPermissions App_AppCaches { get; set; }
        [Key("App_AppJobs")]
        public App_AppJobPermissions App_AppJobs { get; set; }
        [Key("App_AppStateMachine")]
        public App_AppStateMachinePermissions App_AppStateMachine { get; set; }
    }
}

/*
 * MessagePack reply to the role-list request: outcome flags, an optional message and a list of
 * Role records. Each Role repeats every permission key of the role add and edit requests and adds
 * Id and CreatedAt, so adding a permission area means extending all three types with the same key
 * string. Role is written as its own string-keyed map inside the list.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string? Message { get; set; }
        /// <summary>
        /// Nullable, so nil and an empty list are different values on the wire.
        /// </summary>
        [Key("Roles")]
        public List<Role>? Roles { get; set; }

        /// <summary>
        /// Nested, unsealed and not derived from SafeType; its MessagePackObject attribute is what
        /// lets the list elements be serialized.
        /// </summary>
        [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
        public class Role
        {
            [Key("Id")]
            public long Id { get; set; }
            [Key("Name")]
            public string? Name { get; set; }
            [Key("Description")]
            public string? Description { get; set; }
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
            [Key("Management_Jobs")]
            public ManagementJobPermissions Management_Jobs { get; set; }
            [Key("Management_Alerts")]
            public ManagementAlertsPermissions Management_Alerts { get; set; }
            [Key("Management_Users")]
            public ManagementUsersPermissions Management_Users { get; set; }
            [Key("Management_Roles")]
            public ManagementRolesPermissions Management_Roles { get; set; }
            /// <summary>
            /// The wire carries the key string, not the property name, so this entry must keep the
            /// same text as in the role add and edit requests.
            /// </summary>
            [Key("Management_IPFiltering")]
            public ManagementIPFilteringPermissions Management_IPFiltering{ get; set; }
            [Key("App_AppFeatureFlags")]
            public App_AppFeatureFlagsPermissions App_AppFeatureFlags { get; set; }
            [Key("App_AppCaches")]
            public App_AppCachesPermissions App_AppCaches { get; set; }
            [Key("App_AppJobs")]
            public App_AppJobPermissions App_AppJobs { get; set; }
            [Key("App_AppStateMachine")]
            public App_AppStateMachinePermissions App_AppStateMachine { get; set; }
            /// <summary>
            /// CreatedAt appears only here and not in the role add or edit requests.
            /// </summary>
            [Key("CreatedAt")]
            public DateTime CreatedAt { get; set; }
        }
    }
}

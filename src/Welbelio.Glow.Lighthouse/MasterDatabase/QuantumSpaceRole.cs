using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class QuantumSpaceRole
{
    [Key]
    public long Id { get; set; }
    public long QuantumSpaceId { get; set; }
    public string Name { get; set; } = null!;
    public string? NameNormalized { get; set; }
    public string? Description { get; set; }
    public DateTime CreatedAt { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.EntityPermissions Entities { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.GeneralPermissions General { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.HologramPermissions Holograms { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.IncidentsPermissions Incidents { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.LogsPermissions Logs { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementPermissions Management { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ServicePermissions Services { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementJobPermissions Management_Jobs { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementAlertsPermissions Management_Alerts { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementUsersPermissions Management_Users { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementRolesPermissions Management_Roles { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementIPFilteringPermissions Management_IPFiltering { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppFeatureFlagsPermissions App_AppFeatureFlags { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppCachesPermissions App_AppCaches { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppJobPermissions App_AppJobs { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.App_AppStateMachinePermissions App_AppStateMachines { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public ICollection<QuantumSpaceUserRole>? QuantumSpaceUserRoles { get; set; }
}

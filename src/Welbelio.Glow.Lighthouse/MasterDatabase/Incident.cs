using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Incidents"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Incident
{
    [Key]
    public long Id { get; set; }
    [MaxLength(16384)]
    public string? Data { get; set; }
    [MaxLength(128)]
    public string? DataType { get; set; }
    [MaxLength(1024)]
    public string? Description { get; set; }
    public long HashCode { get; set; }
    public Welbelio.Glow.SDK.IncidentTypes IncidentType { get; set; }
    public bool IsRead { get; set; }
    public long? QuantumSpaceId { get; set; }
    public System.DateTime ReadTimestamp { get; set; }
    [MaxLength(256)]
    public string? ReportedByEntityId { get; set; }
    [MaxLength(256)]
    public string? ReportedByEntityType { get; set; }
    [MaxLength(256)]
    public string? TargetAction { get; set; }
    public long? TargetDeploymentId { get; set; }
    [MaxLength(256)]
    public string? TargetModule { get; set; }
    [MaxLength(16)]
    public string? TargetPhotonId { get; set; }
    [MaxLength(32)]
    public string? TargetRayId { get; set; }
    [MaxLength(256)]
    public string? TargetService { get; set; }
    public System.DateTime Timestamp { get; set; }
    [MaxLength(512)]
    public string? Title { get; set; }
    public long? UserId { get; set; }

    public QuantumSpace? QuantumSpace { get; set; }
    public User? User { get; set; }
    public Welbelio.Glow.SDK.IncidentFlags IncidentFlags { get; set; }
    public string? Category { get; set; }
    public Welbelio.Glow.SDK.EntityTypes ReportedByEntityType2 { get; set; }
    public string? TargetEndpoint { get; set; }
    public long Count { get; set; }
    public long? AlertId { get; set; }
    public long? AppJobQueueId { get; set; }
    public Guid? AppJobId { get; set; }
    public Welbelio.Glow.API.Internal.IncidentStates State { get; set; }
    public Alert? Alert { get; set; }
}

using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class IncidentFilter
{
    [Key]
    public long Id { get; set; }
    public long? QuantumSpaceId { get; set; }
    public long? UserId { get; set; }
    public string? Name { get; set; }
    public string? NameNormalized { get; set; }
    public string? Description { get; set; }
    public bool IsEnabled { get; set; }
    public long? Filter_HashCode { get; set; }
    public Welbelio.Glow.SDK.IncidentTypes? Filter_IncidentType { get; set; }
    public string? Filter_Title { get; set; }
    public string? Filter_Category { get; set; }
    public string? Filter_Description { get; set; }
    public string? Filter_Data { get; set; }
    public string? Filter_DataType { get; set; }
    public Welbelio.Glow.SDK.EntityTypes? Filter_ReportedByEntityType { get; set; }
    public string? Filter_ReportedByEntityId { get; set; }
    public string? Filter_TargetService { get; set; }
    public string? Filter_TargetModule { get; set; }
    public string? Filter_TargetEndpoint { get; set; }
    public long? CreatedByUserId { get; set; }
    public DateTime CreatedDate { get; set; }
    public long? EditedByUserId { get; set; }
    public DateTime EditDate { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public User? User { get; set; }
}

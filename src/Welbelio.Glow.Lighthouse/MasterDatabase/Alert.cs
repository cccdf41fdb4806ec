using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class Alert
{
    [Key]
    public long Id { get; set; }
    public long? QuantumSpaceId { get; set; }
    public long? UserId { get; set; }
    public string? Name { get; set; }
    public string? NameNormalized { get; set; }
    public string? Description { get; set; }
    public bool IsEnabled { get; set; }
    public Welbelio.Glow.API.Internal.AlertStates AlertState { get; set; }
    public Welbelio.Glow.API.Internal.AlertTriggerCategories AlertTriggerCategory { get; set; }
    public int WarmupTime { get; set; }
    public int Cooldowntime { get; set; }
    public string? ActivationRule { get; set; }
    public string? DeactivationRule { get; set; }
    public string? ActionJson { get; set; }
    public bool IsFaulted { get; set; }
    public string? FaultMessage { get; set; }
    public DateTime? WarmupEndAts { get; set; }
    public DateTime? CooldownEndAts { get; set; }
    public long? CreatedByUserId { get; set; }
    public DateTime CreatedDate { get; set; }
    public long? EditedByUserId { get; set; }
    public DateTime EditDate { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public User? User { get; set; }
}

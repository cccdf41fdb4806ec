using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class AppFeatureFlag
{
    [Key]
    public long Id { get; set; }
    public long QuantumSpaceId { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public string? Key { get; set; }
    public string? Title { get; set; }
    public string? CurrentValue { get; set; }
    public int Order { get; set; }
    public Welbelio.Glow.SDK.GlowAppScope Scope { get; set; }
    public string? Service { get; set; }
    public long? EditedByUserId { get; set; }
    public DateTime EditDate { get; set; }
}

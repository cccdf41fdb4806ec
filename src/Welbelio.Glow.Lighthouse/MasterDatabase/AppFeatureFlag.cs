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
    public Welbelio.Glow.SDK.AppFeatureFlagKinds Kind { get; set; }
    public string? Description { get; set; }
    public string? DefaultValue { get; set; }
    public string? Category { get; set; }
    public string? Group { get; set; }
    public string? MinValue { get; set; }
    public string? MaxValue { get; set; }
    public int Lines { get; set; }
    public string? ExtraData { get; set; }
}

using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class QuantumSpaceUserSavedRayLog
{
    [Key]
    public long Id { get; set; }
    public long QuantumSpaceId { get; set; }
    public long UserId { get; set; }
    public string RayId { get; set; } = null!;
    public QuantumSpace? QuantumSpace { get; set; }
    public User? User { get; set; }
}

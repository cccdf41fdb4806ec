using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class QuantumSpaceUserRole
{
    [Key]
    public long Id { get; set; }
    public long QuantumSpaceId { get; set; }
    public long RoleId { get; set; }
    public long UserId { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public QuantumSpaceRole? Role { get; set; }
    public User? User { get; set; }
}

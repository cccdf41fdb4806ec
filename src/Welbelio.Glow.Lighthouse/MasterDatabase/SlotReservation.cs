using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class SlotReservation
{
    [Key]
    public long Id { get; set; }
    public int SlotId { get; set; }
    public long? QuantumSpaceId { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
}

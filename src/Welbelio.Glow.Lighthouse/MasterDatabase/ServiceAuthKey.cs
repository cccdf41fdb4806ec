using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class ServiceAuthKey
{
    [Key]
    public long Id { get; set; }
    public long QuantumSpaceId { get; set; }
    public string? NameNormalized { get; set; }
    public string? KeyNonce { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public string? Name { get; set; }
    public string? ServiceName { get; set; }
    public string? Comment { get; set; }
    public string? SerializedKey { get; set; }
    public DateTime CreatedAt { get; set; }
}

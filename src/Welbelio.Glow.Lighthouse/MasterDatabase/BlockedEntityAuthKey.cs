using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database; members as its callers use them.
/// </summary>
public class BlockedEntityAuthKey
{
    [Key]
    public long Id { get; set; }
    public string KeyId { get; set; } = null!;
    public string? Comment { get; set; }
}

/*
 * Abstract row for a tag name scoped to one cache by CacheId, stored both as entered and
 * normalized; Usages lists join rows but is not mapped.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public abstract class AppCacheTag : IHasInt64Id
{
    // Table constants
    public const int MaxLength_Name = 16384;


    [Key, System.Text.Json.Serialization.JsonIgnore]
    public long Id { get; set; }

    public long CacheId { get; set; }

    [MaxLength(MaxLength_Name)]
    public string Name { get; set; } = null!;
    /// <summary>
    /// NameNormalized shares the 16384 cap with Name.
    /// </summary>
    [MaxLength(MaxLength_Name)]
    public string NameNormalized { get; set; } = null!;

    #region Navigation Properties
    [NotMapped]
    public ICollection<AppCacheEntryTag>? Usages { get; set; }
    #endregion //Navigation Properties
}

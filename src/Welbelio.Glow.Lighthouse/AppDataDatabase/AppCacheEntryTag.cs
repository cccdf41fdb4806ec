/*
 * Abstract join row linking one cache entry to one cache tag; the composite key on both ids allows
 * each pair only once.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

[PrimaryKey(nameof(CacheEntryId), nameof(CacheTagId))]
public abstract class AppCacheEntryTag
{
    // Key
    public long CacheEntryId { get; set; }

    // Key
    public long CacheTagId { get; set; }

    #region Navigation Properties
    /// <summary>
    /// Both navigations are NotMapped, so only the two key columns are stored.
    /// </summary>
    [NotMapped]
    public AppCacheTag CacheTag { get; set; } = null!;
    [NotMapped]
    public AppCacheEntry CacheEntry { get; set; } = null!;
    #endregion //Navigation Properties
}

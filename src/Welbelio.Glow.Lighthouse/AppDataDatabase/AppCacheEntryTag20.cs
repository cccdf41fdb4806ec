/*
 * Links an AppCacheEntry20 to an AppCacheTag20 via CacheEntry and CacheTag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheEntryTag20 : AppCacheEntryTag
{
    public AppCacheEntry20 CacheEntry { get; set; }

    public AppCacheTag20 CacheTag { get; set; }
}

/*
 * Links one AppCacheEntry19 to one AppCacheTag19 through CacheEntry and CacheTag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheEntryTag19 : AppCacheEntryTag
{
    public AppCacheEntry19 CacheEntry { get; set; }

    public AppCacheTag19 CacheTag { get; set; }
}

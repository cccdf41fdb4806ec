/*
 * Connects one AppCacheEntry21 with one AppCacheTag21 through its two references.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheEntryTag21 : AppCacheEntryTag
{
    public AppCacheEntry21 CacheEntry { get; set; }

    public AppCacheTag21 CacheTag { get; set; }
}

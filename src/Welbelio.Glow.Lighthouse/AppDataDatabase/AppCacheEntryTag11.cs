/*
 * Links one AppCacheEntry11 to one AppCacheTag11 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntryTag11 : AppCacheEntryTag
    {
        public AppCacheEntry11 CacheEntry { get; set; }

        public AppCacheTag11 CacheTag { get; set; }
    }
}

/*
 * Links one AppCacheEntry12 to one AppCacheTag12 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntryTag12 : AppCacheEntryTag
    {
        public AppCacheEntry12 CacheEntry { get; set; }

        public AppCacheTag12 CacheTag { get; set; }
    }
}

/*
 * Links one AppCacheEntry14 to one AppCacheTag14 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntryTag14 : AppCacheEntryTag
    {
        public AppCacheEntry14 CacheEntry { get; set; }

        public AppCacheTag14 CacheTag { get; set; }
    }
}

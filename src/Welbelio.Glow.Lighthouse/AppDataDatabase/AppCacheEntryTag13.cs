/*
 * Links one AppCacheEntry13 to one AppCacheTag13 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntryTag13 : AppCacheEntryTag
    {
        public AppCacheEntry13 CacheEntry { get; set; }

        public AppCacheTag13 CacheTag { get; set; }
    }
}

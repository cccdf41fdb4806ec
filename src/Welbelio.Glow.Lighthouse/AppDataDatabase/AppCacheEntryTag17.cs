namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache entry tag
    /// </summary>
    public sealed class AppCacheEntryTag17 : AppCacheEntryTag
    {
        /// <summary>
        /// Holds one 1.7 cache entry and one 1.7 cache tag, linking the two.
        /// </summary>
        public AppCacheEntry17 CacheEntry { get; set; }
        public AppCacheTag17 CacheTag { get; set; }
    }
}

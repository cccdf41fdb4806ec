namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache entry tag
    /// </summary>
    public sealed class AppCacheEntryTag15 : AppCacheEntryTag
    {
        /// <summary>
        /// Holds one 1.5 cache entry and one 1.5 cache tag, linking the two.
        /// </summary>
        public AppCacheEntry15 CacheEntry { get; set; }
        public AppCacheTag15 CacheTag { get; set; }
    }
}

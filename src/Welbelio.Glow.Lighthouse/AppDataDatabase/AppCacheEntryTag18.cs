namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache entry tag
    /// </summary>
    public sealed class AppCacheEntryTag18 : AppCacheEntryTag
    {
        /// <summary>
        /// Holds one 1.8 cache entry and one 1.8 cache tag, linking the two.
        /// </summary>
        public AppCacheEntry18 CacheEntry { get; set; }
        public AppCacheTag18 CacheTag { get; set; }
    }
}

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache entry tag
    /// </summary>
    public sealed class AppCacheEntryTag16 : AppCacheEntryTag
    {
        /// <summary>
        /// Holds one 1.6 cache entry and one 1.6 cache tag, linking the two.
        /// </summary>
        public AppCacheEntry16 CacheEntry { get; set; }
        public AppCacheTag16 CacheTag { get; set; }
    }
}

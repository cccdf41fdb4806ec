/*
 * Links one AppCacheEntry10 to one AppCacheTag10; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntryTag10 : AppCacheEntryTag
    {
        public AppCacheEntry10?     CacheEntry        { get; set; }
        public AppCacheTag10?       CacheTag          { get; set; }
    }
}

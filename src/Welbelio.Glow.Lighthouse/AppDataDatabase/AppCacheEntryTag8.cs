/*
 * Links one AppCacheEntry8 to one AppCacheTag8; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntryTag8 : AppCacheEntryTag
    {
        public AppCacheEntry8?     CacheEntry        { get; set; }
        public AppCacheTag8?       CacheTag          { get; set; }
    }
}

/*
 * Links one AppCacheEntry9 to one AppCacheTag9; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntryTag9 : AppCacheEntryTag
    {
        public AppCacheEntry9?     CacheEntry        { get; set; }
        public AppCacheTag9?       CacheTag          { get; set; }
    }
}

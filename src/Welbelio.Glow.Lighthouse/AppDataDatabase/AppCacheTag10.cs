/*
 * Sealed AppCacheTag subtype tied to an optional AppCache10 through Cache.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheTag10 : AppCacheTag
    {
        public AppCache10?   Cache        { get; set; }
    }
}

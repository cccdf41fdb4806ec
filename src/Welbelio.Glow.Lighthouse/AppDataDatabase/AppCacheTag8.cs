/*
 * Sealed AppCacheTag subtype tied to an optional AppCache8 through Cache.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheTag8 : AppCacheTag
    {
        public AppCache8?   Cache        { get; set; }
    }
}

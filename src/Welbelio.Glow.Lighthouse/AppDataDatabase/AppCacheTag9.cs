/*
 * Sealed AppCacheTag subtype tied to an optional AppCache9 through Cache.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheTag9 : AppCacheTag
    {
        public AppCache9?   Cache        { get; set; }
    }
}

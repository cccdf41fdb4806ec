/*
 * Sealed AppCache subtype adding no members; AppCacheEntry10 and AppCacheTag10 reference it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCache10 : AppCache
    {
    }
}

/*
 * Sealed AppCache subtype adding no members; AppCacheEntry8 and AppCacheTag8 reference it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCache8 : AppCache
    {
    }
}

/*
 * Sealed AppCache subtype adding no members; AppCacheEntry9 and AppCacheTag9 reference it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCache9 : AppCache
    {
    }
}

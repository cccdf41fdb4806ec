/*
 * AppCacheTag subtype whose only added member references an AppCache14.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheTag14 : AppCacheTag
    {
        public AppCache14 Cache { get; set; }
    }
}

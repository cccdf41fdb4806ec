/*
 * AppCacheTag subtype whose only added member references an AppCache12.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheTag12 : AppCacheTag
    {
        public AppCache12 Cache { get; set; }
    }
}

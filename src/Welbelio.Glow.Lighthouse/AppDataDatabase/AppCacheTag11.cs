/*
 * AppCacheTag subtype whose only added member references an AppCache11.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheTag11 : AppCacheTag
    {
        public AppCache11 Cache { get; set; }
    }
}

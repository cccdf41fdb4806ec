/*
 * AppCacheTag subtype whose only added member references an AppCache13.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheTag13 : AppCacheTag
    {
        public AppCache13 Cache { get; set; }
    }
}

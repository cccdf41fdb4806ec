/*
 * Cache tag subclass carrying a reference to an AppCache20 in Cache.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheTag20 : AppCacheTag
{
    public AppCache20 Cache { get; set; }
}

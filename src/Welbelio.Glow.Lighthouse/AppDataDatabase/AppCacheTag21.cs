/*
 * Cache tag subclass whose Cache property points to an AppCache21.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheTag21 : AppCacheTag
{
    public AppCache21 Cache { get; set; }
}

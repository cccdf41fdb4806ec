/*
 * Cache tag subclass that holds a reference to an AppCache19.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheTag19 : AppCacheTag
{
    public AppCache19 Cache { get; set; }
}

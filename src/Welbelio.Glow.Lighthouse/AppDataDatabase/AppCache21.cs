/*
 * Sealed AppCache subclass with an empty body; everything comes from AppCache.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppCache21 : AppCache
{
}

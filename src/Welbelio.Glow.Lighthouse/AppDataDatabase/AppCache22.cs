/*
 * Sealed subclass of AppCache that adds no members of its own.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppCache22 : AppCache
{
}

/*
 * Sealed subclass of AppCache that declares no members of its own.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppCache20 : AppCache
{
}

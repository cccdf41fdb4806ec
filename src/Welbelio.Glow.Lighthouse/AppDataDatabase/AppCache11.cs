/*
 * Sealed AppCache subtype that declares no members of its own.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCache11 : AppCache
    {
    }
}

/*
 * Concrete sealed AppCache subtype that declares no members beyond those inherited.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCache12 : AppCache
{
}

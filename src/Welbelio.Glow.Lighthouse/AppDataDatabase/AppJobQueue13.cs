/*
 * Concrete sealed AppJobQueue subtype that declares no members beyond those inherited.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueue13 : AppJobQueue
{
}

/*
 * Sealed subclass of AppJobQueue declaring nothing beyond what it inherits.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppJobQueue21 : AppJobQueue
{
}

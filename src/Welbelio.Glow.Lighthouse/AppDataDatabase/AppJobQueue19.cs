/*
 * Sealed subclass of AppJobQueue that adds no members of its own.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppJobQueue19 : AppJobQueue
{
}

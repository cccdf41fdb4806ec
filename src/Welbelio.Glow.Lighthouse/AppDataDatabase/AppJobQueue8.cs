/*
 * Sealed AppJobQueue subtype adding no members; AppJob8 and AppJobQueueTag8 reference it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobQueue8 : AppJobQueue
    {
    }
}

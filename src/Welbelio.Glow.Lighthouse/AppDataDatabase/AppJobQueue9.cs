/*
 * Sealed AppJobQueue subtype adding no members; AppJob9 and AppJobQueueTag9 reference it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobQueue9 : AppJobQueue
    {
    }
}

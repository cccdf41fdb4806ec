/*
 * Sealed AppJobQueue subtype adding no members; AppJob10 and AppJobQueueTag10 reference it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobQueue10 : AppJobQueue
    {
    }
}

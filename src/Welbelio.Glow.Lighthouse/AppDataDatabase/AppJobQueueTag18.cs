/*
 * Queue tag subclass whose Queue property points to an AppJobQueue18.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppJobQueueTag18 : AppJobQueueTag
{
    public AppJobQueue18 Queue { get; set; }
}

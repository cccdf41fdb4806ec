/*
 * AppJobQueueTag subtype whose only added member references an AppJobQueue12.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueueTag12 : AppJobQueueTag
{
    public AppJobQueue12 Queue { get; set; }
}

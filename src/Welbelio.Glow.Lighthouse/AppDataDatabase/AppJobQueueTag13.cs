/*
 * AppJobQueueTag subtype whose only added member references an AppJobQueue13.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueueTag13 : AppJobQueueTag
{
    public AppJobQueue13 Queue { get; set; }
}

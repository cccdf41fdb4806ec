/*
 * AppJobQueueTag subtype whose only added member references an AppJobQueue11.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueueTag11 : AppJobQueueTag
{
    public AppJobQueue11 Queue { get; set; }
}

/*
 * AppJobQueueTag subtype whose only added member references an AppJobQueue14.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueueTag14 : AppJobQueueTag
{
    public AppJobQueue14 Queue { get; set; }
}

/*
 * Queue tag subclass that refers back to an AppJobQueue21.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppJobQueueTag21 : AppJobQueueTag
{
    public AppJobQueue21 Queue { get; set; }
}

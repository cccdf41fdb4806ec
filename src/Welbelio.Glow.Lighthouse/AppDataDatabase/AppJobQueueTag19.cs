/*
 * Queue tag subclass that holds a reference to an AppJobQueue19.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppJobQueueTag19 : AppJobQueueTag
{
    public AppJobQueue19 Queue { get; set; }
}

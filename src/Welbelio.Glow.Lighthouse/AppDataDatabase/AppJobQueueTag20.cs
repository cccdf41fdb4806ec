/*
 * Queue tag subclass carrying a reference to an AppJobQueue20 in Queue.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppJobQueueTag20 : AppJobQueueTag
{
    public AppJobQueue20 Queue { get; set; }
}

/*
 * Ties an AppJob20 to an AppJobQueueTag20 through its two references.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag20 : AppJobTag
{
    public AppJob20 Job { get; set; }

    public AppJobQueueTag20 Tag { get; set; }
}

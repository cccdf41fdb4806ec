/*
 * Links an AppJob18 to an AppJobQueueTag18 through Job and Tag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag18 : AppJobTag
{
    public AppJob18 Job { get; set; }

    public AppJobQueueTag18 Tag { get; set; }
}

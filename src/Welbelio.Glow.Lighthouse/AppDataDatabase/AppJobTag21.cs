/*
 * Links an AppJob21 to an AppJobQueueTag21 via Job and Tag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag21 : AppJobTag
{
    public AppJob21 Job { get; set; }

    public AppJobQueueTag21 Tag { get; set; }
}

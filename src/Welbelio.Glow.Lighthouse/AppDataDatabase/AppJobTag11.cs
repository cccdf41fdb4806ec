/*
 * Links one AppJob11 to one AppJobQueueTag11 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag11 : AppJobTag
{
    public AppJob11 Job { get; set; }

    public AppJobQueueTag11 Tag { get; set; }
}

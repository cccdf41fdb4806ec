/*
 * Links one AppJob12 to one AppJobQueueTag12 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag12 : AppJobTag
{
    public AppJob12 Job { get; set; }

    public AppJobQueueTag12 Tag { get; set; }
}

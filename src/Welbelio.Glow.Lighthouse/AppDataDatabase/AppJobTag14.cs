/*
 * Links one AppJob14 to one AppJobQueueTag14 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag14 : AppJobTag
{
    public AppJob14 Job { get; set; }

    public AppJobQueueTag14 Tag { get; set; }
}

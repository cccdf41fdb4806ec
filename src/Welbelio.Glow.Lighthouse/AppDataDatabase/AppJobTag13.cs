/*
 * Links one AppJob13 to one AppJobQueueTag13 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag13 : AppJobTag
{
    public AppJob13 Job { get; set; }

    public AppJobQueueTag13 Tag { get; set; }
}

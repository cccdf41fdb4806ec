/*
 * Connects one AppJob19 with one AppJobQueueTag19 via Job and Tag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag19 : AppJobTag
{
    public AppJob19 Job { get; set; }

    public AppJobQueueTag19 Tag { get; set; }
}

/*
 * Connects one AppFSMMachine19 with one AppFSMBucketTag19 via FSM and Tag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag19 : AppFSMMachineTag
{
    public AppFSMMachine19 FSM { get; set; }

    public AppFSMBucketTag19 Tag { get; set; }
}

/*
 * Ties an AppFSMMachine21 to an AppFSMBucketTag21 via FSM and Tag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag21 : AppFSMMachineTag
{
    public AppFSMMachine21 FSM { get; set; }

    public AppFSMBucketTag21 Tag { get; set; }
}

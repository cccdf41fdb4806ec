/*
 * Links an AppFSMMachine20 to an AppFSMBucketTag20 through its two references.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag20 : AppFSMMachineTag
{
    public AppFSMMachine20 FSM { get; set; }

    public AppFSMBucketTag20 Tag { get; set; }
}

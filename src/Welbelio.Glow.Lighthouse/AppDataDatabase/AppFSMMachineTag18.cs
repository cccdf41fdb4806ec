/*
 * Links an AppFSMMachine18 to an AppFSMBucketTag18 through FSM and Tag.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag18 : AppFSMMachineTag
{
    public AppFSMMachine18 FSM { get; set; }

    public AppFSMBucketTag18 Tag { get; set; }
}

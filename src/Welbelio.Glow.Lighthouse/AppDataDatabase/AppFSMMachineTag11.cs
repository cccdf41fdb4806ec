/*
 * Links one AppFSMMachine11 to one AppFSMBucketTag11 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag11 : AppFSMMachineTag
{
    public AppFSMMachine11 FSM { get; set; }

    public AppFSMBucketTag11 Tag { get; set; }
}

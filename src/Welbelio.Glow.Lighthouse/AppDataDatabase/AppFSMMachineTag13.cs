/*
 * Links one AppFSMMachine13 to one AppFSMBucketTag13 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag13 : AppFSMMachineTag
{
    public AppFSMMachine13 FSM { get; set; }

    public AppFSMBucketTag13 Tag { get; set; }
}

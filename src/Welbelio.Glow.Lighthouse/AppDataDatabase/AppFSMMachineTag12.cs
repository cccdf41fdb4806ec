/*
 * Links one AppFSMMachine12 to one AppFSMBucketTag12 via two reference properties.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag12 : AppFSMMachineTag
{
    public AppFSMMachine12 FSM { get; set; }

    public AppFSMBucketTag12 Tag { get; set; }
}

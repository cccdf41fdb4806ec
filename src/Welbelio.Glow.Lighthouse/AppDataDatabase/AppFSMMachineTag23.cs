/*
 * Links one AppFSMMachine23 to one AppFSMBucketTag23 on top of the AppFSMMachineTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag23 : AppFSMMachineTag
{
	public AppFSMMachine23 FSM { get; set; }
	public AppFSMBucketTag23 Tag { get; set; }
}

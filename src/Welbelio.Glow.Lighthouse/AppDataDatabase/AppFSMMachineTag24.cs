/*
 * Links one AppFSMMachine24 to one AppFSMBucketTag24 on top of the AppFSMMachineTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag24 : AppFSMMachineTag
{
	public AppFSMMachine24 FSM { get; set; }
	public AppFSMBucketTag24 Tag { get; set; }
}

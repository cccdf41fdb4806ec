/*
 * Links one AppFSMMachine22 to one AppFSMBucketTag22 on top of the AppFSMMachineTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineTag22 : AppFSMMachineTag
{
	public AppFSMMachine22 FSM { get; set; }
	public AppFSMBucketTag22 Tag { get; set; }
}

/*
 * AppFSMMachineState subclass that stores its machine as an AppFSMMachine23; SetFSM throws
 * InvalidCastException for a non-null machine of any other type.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineState23 : AppFSMMachineState
{
	public AppFSMMachine23 FSM { get; set; }

	public override AppFSMMachine GetFSM()
	{
		return FSM;
	}
	public override void SetFSM(AppFSMMachine fsm)
	{
		FSM = (AppFSMMachine23)fsm;
	}
}

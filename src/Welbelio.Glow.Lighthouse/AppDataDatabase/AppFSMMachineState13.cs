/*
 * State whose SetFSM casts to AppFSMMachine13, throwing InvalidCastException for other machine
 * types; null is accepted.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineState13 : AppFSMMachineState
{
    public AppFSMMachine13 FSM { get; set; }

    public override AppFSMMachine GetFSM()
    {
        return FSM;
    }

    public override void SetFSM(AppFSMMachine fsm)
    {
        FSM = (AppFSMMachine13)fsm;
    }
}

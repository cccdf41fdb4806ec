/*
 * State whose SetFSM casts to AppFSMMachine11, throwing InvalidCastException for other machine
 * types; null is accepted.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineState11 : AppFSMMachineState
{
    public AppFSMMachine11 FSM { get; set; }

    public override AppFSMMachine GetFSM()
    {
        return FSM;
    }

    public override void SetFSM(AppFSMMachine fsm)
    {
        FSM = (AppFSMMachine11)fsm;
    }
}

/*
 * State whose SetFSM casts to AppFSMMachine12, throwing InvalidCastException for other machine
 * types; null is accepted.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineState12 : AppFSMMachineState
{
    public AppFSMMachine12 FSM { get; set; }

    public override AppFSMMachine GetFSM()
    {
        return FSM;
    }

    public override void SetFSM(AppFSMMachine fsm)
    {
        FSM = (AppFSMMachine12)fsm;
    }
}

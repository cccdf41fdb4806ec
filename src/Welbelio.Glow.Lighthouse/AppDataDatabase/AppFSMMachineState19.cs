/*
 * State subclass tied to an AppFSMMachine19; SetFSM's cast rejects other machine types with
 * InvalidCastException.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineState19 : AppFSMMachineState
{
    public AppFSMMachine19 FSM { get; set; }

    public override AppFSMMachine GetFSM()
    {
        return FSM;
    }

    public override void SetFSM(AppFSMMachine fsm)
    {
        FSM = (AppFSMMachine19)fsm;
    }
}

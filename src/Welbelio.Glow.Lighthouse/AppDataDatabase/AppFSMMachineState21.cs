/*
 * State subclass linked to an AppFSMMachine21; any other machine type passed to SetFSM throws
 * InvalidCastException.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineState21 : AppFSMMachineState
{
    public AppFSMMachine21 FSM { get; set; }

    public override AppFSMMachine GetFSM()
    {
        return FSM;
    }

    public override void SetFSM(AppFSMMachine fsm)
    {
        FSM = (AppFSMMachine21)fsm;
    }
}

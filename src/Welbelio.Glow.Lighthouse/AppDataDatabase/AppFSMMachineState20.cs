/*
 * State subclass referring to an AppFSMMachine20; SetFSM throws InvalidCastException on any other
 * machine type.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachineState20 : AppFSMMachineState
{
    public AppFSMMachine20 FSM { get; set; }

    public override AppFSMMachine GetFSM()
    {
        return FSM;
    }

    public override void SetFSM(AppFSMMachine fsm)
    {
        FSM = (AppFSMMachine20)fsm;
    }
}

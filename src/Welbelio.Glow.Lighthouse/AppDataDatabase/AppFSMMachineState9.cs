/*
 * Sealed AppFSMMachineState subtype owned by an AppFSMMachine9; SetFSM casts its argument, so
 * another machine subclass throws InvalidCastException, and null clears FSM.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineState9 : AppFSMMachineState
    {
        public AppFSMMachine9? FSM { get; set; }

        public override void SetFSM(AppFSMMachine? fsm)
        {
            FSM = (AppFSMMachine9?)fsm;
        }

        public override AppFSMMachine? GetFSM()
        {
            return FSM;
        }
    }
}

/*
 * Sealed AppFSMMachineState subtype owned by an AppFSMMachine8; SetFSM casts its base-typed
 * argument, so another machine subclass throws InvalidCastException.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineState8 : AppFSMMachineState
    {
        public AppFSMMachine8? FSM { get; set; }

        public override void SetFSM(AppFSMMachine? fsm)
        {
            FSM = (AppFSMMachine8?)fsm;
        }

        public override AppFSMMachine? GetFSM()
        {
            return FSM;
        }
    }
}

/*
 * Sealed AppFSMMachineState subtype whose owner is an AppFSMMachine10; SetFSM casts its base-typed
 * argument, so a machine of another subclass throws InvalidCastException.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineState10 : AppFSMMachineState
    {
        public AppFSMMachine10? FSM { get; set; }

        public override void SetFSM(AppFSMMachine? fsm)
        {
            FSM = (AppFSMMachine10?)fsm;
        }

        public override AppFSMMachine? GetFSM()
        {
            return FSM;
        }
    }
}

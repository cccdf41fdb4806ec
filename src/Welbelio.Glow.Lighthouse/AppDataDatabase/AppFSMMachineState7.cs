/*
 * Sealed AppFSMMachineState subtype owned by an AppFSMMachine7; because SetFSM casts its argument,
 * any other machine subclass throws InvalidCastException, while null is accepted.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineState7 : AppFSMMachineState
    {
        public AppFSMMachine7? FSM { get; set; }

        public override void SetFSM(AppFSMMachine? fsm)
        {
            FSM = (AppFSMMachine7?)fsm;
        }

        public override AppFSMMachine? GetFSM()
        {
            return FSM;
        }
    }
}

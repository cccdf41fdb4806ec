/*
 * Declares a state record of the 16 set whose FSM property points back to its AppFSMMachine16;
 * SetFSM casts, so another machine type throws InvalidCastException.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single FSM state
    /// </summary>
    public sealed class AppFSMMachineState16 : AppFSMMachineState
    {
        public AppFSMMachine16 FSM { get; set; }

        public override AppFSMMachine GetFSM()
        {
            return FSM;
        }

        public override void SetFSM(AppFSMMachine fsm)
        {
            FSM = (AppFSMMachine16)fsm;
        }
    }
}

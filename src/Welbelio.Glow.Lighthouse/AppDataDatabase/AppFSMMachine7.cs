/*
 * Holds a state machine's bucket, its current state, the state it is switching to, its states and
 * its tag links, each typed to the matching 7-suffixed class. Code written against AppFSMMachine
 * reaches these members through the overridden Get and Set methods. The setters cast their
 * base-typed arguments to the 7-suffixed types, so an object of another subclass throws
 * InvalidCastException, and null is stored as null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachine7 : AppFSMMachine
    {
        public AppFSMBucket7?                 Bucket            { get; set; }
        public AppFSMMachineState7?           CurrentState      { get; set; }
        /// <summary>
        /// Kept separate from CurrentState, so both the present state and the target state can be
        /// recorded at once.
        /// </summary>
        public AppFSMMachineState7?           SwitchingToState  { get; set; }
        public ICollection<AppFSMMachineTag7> Tags              { get; set; }
        public ICollection<AppFSMMachineState7> States          { get; set; }

        public override AppFSMMachineState? GetCurrentState()
        {
            return CurrentState;
        }

        public override void SetCurrentState(AppFSMMachineState? state)
        {
            CurrentState = (AppFSMMachineState7?)state;
        }

        public override AppFSMMachineState? GetSwitchingToState()
        {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState? state)
        {
            SwitchingToState = (AppFSMMachineState7?)state;
        }

        public override IEnumerable<AppFSMMachineState>? GetStates()
        {
            return States?.As<AppFSMMachineState>();
        }

        public override void SetStates(IEnumerable<AppFSMMachineState>? states)
        {
            // Swaps in a freshly built list rather than editing the old one; null input leaves
            // States null.
            States = states?.As<AppFSMMachineState7>()?.ToList();
        }

        public override void CreateTagList()
        {
            Tags ??= new List<AppFSMMachineTag7>();
        }
        public override IEnumerable<AppFSMMachineTag>? GetTags()
        {
            return Tags?.As<AppFSMMachineTag>();
        }
        public override void SetTags(IEnumerable<AppFSMMachineTag>? tags)
        {
            Tags = tags?.As<AppFSMMachineTag7>()?.ToList();
        }
        public override void AddTag(AppFSMMachineTag tag)
        {
            // Has no effect while Tags is null, so CreateTagList or SetTags must run first.
            Tags?.Add((AppFSMMachineTag7)tag);
        }
    }
}

/*
 * Holds a state machine's bucket, its current state, the state it is switching to, its states and
 * its tag links, all typed to the matching 9-suffixed classes. The overridden Get and Set methods
 * expose these members to code that only knows AppFSMMachine. The setters cast to the 9-suffixed
 * types, so an argument of any other subclass throws InvalidCastException, and a null argument is
 * stored as null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachine9 : AppFSMMachine
    {
        public AppFSMBucket9?                 Bucket            { get; set; }
        public AppFSMMachineState9?           CurrentState      { get; set; }
        /// <summary>
        /// Distinct from CurrentState, so both the current state and the state being switched to
        /// can be held together.
        /// </summary>
        public AppFSMMachineState9?           SwitchingToState  { get; set; }
        public ICollection<AppFSMMachineTag9> Tags              { get; set; }
        public ICollection<AppFSMMachineState9> States          { get; set; }

        public override AppFSMMachineState? GetCurrentState()
        {
            return CurrentState;
        }

        public override void SetCurrentState(AppFSMMachineState? state)
        {
            CurrentState = (AppFSMMachineState9?)state;
        }

        public override AppFSMMachineState? GetSwitchingToState()
        {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState? state)
        {
            SwitchingToState = (AppFSMMachineState9?)state;
        }

        public override IEnumerable<AppFSMMachineState>? GetStates()
        {
            return States?.As<AppFSMMachineState>();
        }

        public override void SetStates(IEnumerable<AppFSMMachineState>? states)
        {
            // Replaces the whole collection; a null argument leaves States null instead of empty.
            States = states?.As<AppFSMMachineState9>()?.ToList();
        }

        public override void CreateTagList()
        {
            Tags ??= new List<AppFSMMachineTag9>();
        }
        public override IEnumerable<AppFSMMachineTag>? GetTags()
        {
            return Tags?.As<AppFSMMachineTag>();
        }
        public override void SetTags(IEnumerable<AppFSMMachineTag>? tags)
        {
            Tags = tags?.As<AppFSMMachineTag9>()?.ToList();
        }
        public override void AddTag(AppFSMMachineTag tag)
        {
            // Silently dropped while Tags is null; call CreateTagList before adding.
            Tags?.Add((AppFSMMachineTag9)tag);
        }
    }
}

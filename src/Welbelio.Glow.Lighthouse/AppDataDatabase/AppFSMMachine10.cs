/*
 * Holds a state machine's bucket, its current state, the state it is switching to, its states and
 * its tag links, each typed to the matching 10-suffixed class. The overridden Get and Set methods
 * let code written against AppFSMMachine read and write these members. On the way in, the setters
 * cast back to the 10-suffixed types, so passing a state or tag from another subclass throws
 * InvalidCastException, while null passes through unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachine10 : AppFSMMachine
    {
        public AppFSMBucket10?                 Bucket            { get; set; }
        public AppFSMMachineState10?           CurrentState      { get; set; }
        /// <summary>
        /// Held apart from CurrentState, so a machine can record both the state it is in and the
        /// one it is moving to.
        /// </summary>
        public AppFSMMachineState10?           SwitchingToState  { get; set; }
        public ICollection<AppFSMMachineTag10> Tags              { get; set; }
        public ICollection<AppFSMMachineState10> States          { get; set; }

        public override AppFSMMachineState? GetCurrentState()
        {
            return CurrentState;
        }

        public override void SetCurrentState(AppFSMMachineState? state)
        {
            CurrentState = (AppFSMMachineState10?)state;
        }

        public override AppFSMMachineState? GetSwitchingToState()
        {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState? state)
        {
            SwitchingToState = (AppFSMMachineState10?)state;
        }

        public override IEnumerable<AppFSMMachineState>? GetStates()
        {
            return States?.As<AppFSMMachineState>();
        }

        /// <summary>
        /// Replaces States with a new list built from the argument; null, or an As result of null,
        /// leaves States null.
        /// </summary>
        public override void SetStates(IEnumerable<AppFSMMachineState>? states)
        {
            States = states?.As<AppFSMMachineState10>()?.ToList();
        }

        public override void CreateTagList()
        {
            Tags ??= new List<AppFSMMachineTag10>();
        }
        public override IEnumerable<AppFSMMachineTag>? GetTags()
        {
            return Tags?.As<AppFSMMachineTag>();
        }
        public override void SetTags(IEnumerable<AppFSMMachineTag>? tags)
        {
            Tags = tags?.As<AppFSMMachineTag10>()?.ToList();
        }
        /// <summary>
        /// Skips the tag silently while Tags is null; call CreateTagList first.
        /// </summary>
        public override void AddTag(AppFSMMachineTag tag)
        {
            Tags?.Add((AppFSMMachineTag10)tag);
        }
    }
}

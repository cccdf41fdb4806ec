/*
 * Machine record for the 15 set of types. It links to an AppFSMBucket15, holds its current and
 * switching-to states, and keeps typed collections of states and tag links, which base-typed code
 * reaches through the overrides below. The single-value setters cast their argument to the 15
 * types, so an object from another numbered set throws InvalidCastException.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app Finite State Machine Machine
    /// </summary>
    public sealed class AppFSMMachine15 : AppFSMMachine
    {
        public AppFSMBucket15 Bucket { get; set; }
        public AppFSMMachineState15 CurrentState { get; set; }
        public AppFSMMachineState15 SwitchingToState { get; set; }

        public ICollection<AppFSMMachineTag15> Tags { get; set; }

        public ICollection<AppFSMMachineState15> States { get; set; }

        public override AppFSMMachineState GetCurrentState()
        {
            return CurrentState;
        }

        /// <summary>
        /// A null state passes the cast and clears CurrentState.
        /// </summary>
        public override void SetCurrentState(AppFSMMachineState state)
        {
            CurrentState = (AppFSMMachineState15)state;
        }

        public override AppFSMMachineState GetSwitchingToState()
        {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState state)
        {
            SwitchingToState = (AppFSMMachineState15)state;
        }

        public override IEnumerable<AppFSMMachineState> GetStates()
        {
            return States?.As<AppFSMMachineState>();
        }

        /// <summary>
        /// Null input leaves States null; otherwise ToList builds a new List from the converted
        /// sequence.
        /// </summary>
        public override void SetStates(IEnumerable<AppFSMMachineState> states)
        {
            States = states?.As<AppFSMMachineState15>()?.ToList();
        }

        /// <summary>
        /// Keeps an existing list, so repeated calls are harmless.
        /// </summary>
        public override void CreateTagList()
        {
            if (Tags == null)
            {
                var tinner = new List<AppFSMMachineTag15>();
                ICollection<AppFSMMachineTag15> tags = tinner;
                Tags = tinner;
            }
        }

        public override IEnumerable<AppFSMMachineTag> GetTags()
        {
            return Tags?.As<AppFSMMachineTag>();
        }

        public override void SetTags(IEnumerable<AppFSMMachineTag> tags)
        {
            Tags = tags?.As<AppFSMMachineTag15>()?.ToList();
        }

        /// <summary>
        /// Skips the tag while Tags is null, so call CreateTagList first.
        /// </summary>
        public override void AddTag(AppFSMMachineTag tag)
        {
            Tags?.Add((AppFSMMachineTag15)tag);
        }
    }
}

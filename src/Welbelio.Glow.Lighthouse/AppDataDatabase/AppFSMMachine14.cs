/*
 * Declares the 14 set of state machine records. The machine points to its AppFSMBucket14, its
 * current state and the state it is switching to, and it keeps typed collections of states and tag
 * links. The tag link type and the state type both point back to their machine. The overrides let
 * base-typed code read and write these members while the properties keep their 14-specific types.
 * The single-value setters cast to the 14 types, so passing an object from another numbered set
 * throws InvalidCastException.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app Finite State Machine Machine
    /// </summary>
    public sealed class AppFSMMachine14 : AppFSMMachine
    {
        public AppFSMBucket14 Bucket { get; set; }
        public AppFSMMachineState14 CurrentState { get; set; }
        public AppFSMMachineState14 SwitchingToState { get; set; }

        public ICollection<AppFSMMachineTag14> Tags { get; set; }

        public ICollection<AppFSMMachineState14> States { get; set; }

        public override AppFSMMachineState GetCurrentState()
        {
            return CurrentState;
        }

        /// <summary>
        /// A null state passes the cast and clears CurrentState.
        /// </summary>
        public override void SetCurrentState(AppFSMMachineState state)
        {
            CurrentState = (AppFSMMachineState14)state;
        }

        public override AppFSMMachineState GetSwitchingToState()
        {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState state)
        {
            SwitchingToState = (AppFSMMachineState14)state;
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
            States = states?.As<AppFSMMachineState14>()?.ToList();
        }

        public override void CreateTagList()
        {
            if (Tags == null)
            {
                var tinner = new List<AppFSMMachineTag14>();
                ICollection<AppFSMMachineTag14> tags = tinner;
                Tags = tinner;
            }
        }

        public override IEnumerable<AppFSMMachineTag> GetTags()
        {
            return Tags?.As<AppFSMMachineTag>();
        }

        public override void SetTags(IEnumerable<AppFSMMachineTag> tags)
        {
            Tags = tags?.As<AppFSMMachineTag14>()?.ToList();
        }

        /// <summary>
        /// Silently skips the tag while Tags is null, so call CreateTagList first.
        /// </summary>
        public override void AddTag(AppFSMMachineTag tag)
        {
            Tags?.Add((AppFSMMachineTag14)tag);
        }
    }

    /// <summary>
    /// Defines a tag for the FSM
    /// </summary>
    public sealed class AppFSMMachineTag14 : AppFSMMachineTag
    {
        public AppFSMMachine14 FSM { get; set; }
        public AppFSMBucketTag14 Tag { get; set; }
    }

    /// <summary>
    /// Defines a single FSM state
    /// </summary>
    public sealed class AppFSMMachineState14 : AppFSMMachineState
    {
        /// <summary>
        /// Back-reference from a state to the machine that owns it; SetFSM casts the argument to
        /// AppFSMMachine14.
        /// </summary>
        public AppFSMMachine14 FSM { get; set; }

        public override AppFSMMachine GetFSM()
        {
            return FSM;
        }

        public override void SetFSM(AppFSMMachine fsm)
        {
            FSM = (AppFSMMachine14)fsm;
        }
    }
}

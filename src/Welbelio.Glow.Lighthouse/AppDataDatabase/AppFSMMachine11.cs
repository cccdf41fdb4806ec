/*
 * Machine record tied to an AppFSMBucket11 that keeps its current state, switching-to state, state
 * list and tag list as 11-typed classes and exposes them to base-typed callers through the
 * overrides, which cast on the way in; the list getters return null while the underlying
 * collection is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachine11 : AppFSMMachine
{
    public AppFSMBucket11 Bucket { get; set; }

    public AppFSMMachineState11 CurrentState { get; set; }

    public override AppFSMMachineState GetCurrentState()
    {
        return CurrentState;
    }

    public override void SetCurrentState(AppFSMMachineState state)
    {
        // A null state is stored as null; a state of another type throws InvalidCastException.
        CurrentState = (AppFSMMachineState11)state;
    }

    public AppFSMMachineState11 SwitchingToState { get; set; }

    public override AppFSMMachineState GetSwitchingToState()
    {
        return SwitchingToState;
    }

    public override void SetSwitchingToState(AppFSMMachineState state)
    {
        SwitchingToState = (AppFSMMachineState11)state;
    }

    public ICollection<AppFSMMachineTag11> Tags { get; set; }

    public ICollection<AppFSMMachineState11> States { get; set; }

    public override IEnumerable<AppFSMMachineState> GetStates()
    {
        return States?.As<AppFSMMachineState>();
    }

    public override void SetStates(IEnumerable<AppFSMMachineState> states)
    {
        // Null input sets States to null; otherwise ToList stores a new list rather than the
        // caller's sequence.
        States = states?.As<AppFSMMachineState11>()?.ToList();
    }

    public override void CreateTagList()
    {
        if (Tags == null)
            Tags = [];
    }
    public override IEnumerable<AppFSMMachineTag> GetTags()
    {
        return Tags?.As<AppFSMMachineTag>();
    }

    public override void SetTags(IEnumerable<AppFSMMachineTag> tags)
    {
        Tags = tags?.As<AppFSMMachineTag11>()?.ToList();
    }
    public override void AddTag(AppFSMMachineTag tag)
    {
        // Does nothing while Tags is null, so CreateTagList must run first; other tag types throw
        // InvalidCastException.
        Tags?.Add((AppFSMMachineTag11)tag);
    }
}

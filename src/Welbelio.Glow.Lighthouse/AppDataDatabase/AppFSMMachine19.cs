/*
 * Machine subclass holding its bucket, current state, target of a pending switch, states and tags
 * as AppFSMMachineState19 and AppFSMMachineTag19-typed properties. The base class's abstract
 * accessors are met by returning these as base types and casting incoming base objects down, so a
 * setter throws InvalidCastException for an object of another numbered type and accepts null
 * unchanged.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

using System.Collections.Generic;
using System.Linq;

public sealed class AppFSMMachine19 : AppFSMMachine
{
    public AppFSMBucket19 Bucket { get; set; }

    public AppFSMMachineState19 CurrentState { get; set; }

    public AppFSMMachineState19 SwitchingToState { get; set; }

    public ICollection<AppFSMMachineTag19> Tags { get; set; }

    public ICollection<AppFSMMachineState19> States { get; set; }

    public override AppFSMMachineState GetCurrentState()
    {
        return CurrentState;
    }

    public override void SetCurrentState(AppFSMMachineState state)
    {
        CurrentState = (AppFSMMachineState19)state;
    }

    public override AppFSMMachineState GetSwitchingToState()
    {
        return SwitchingToState;
    }

    public override void SetSwitchingToState(AppFSMMachineState state)
    {
        SwitchingToState = (AppFSMMachineState19)state;
    }

    public override System.Collections.Generic.IEnumerable<AppFSMMachineState> GetStates()
    {
        return States?.As<AppFSMMachineState>();
    }

    /// <summary>
    /// Passing null sets States to null; otherwise the converted states are copied into a new List
    /// by ToList.
    /// </summary>
    public override void SetStates(System.Collections.Generic.IEnumerable<AppFSMMachineState> states)
    {
        States = states?.As<AppFSMMachineState19>()?.ToList();
    }

    public override void CreateTagList()
    {
        if (Tags == null) {
            Tags = new List<AppFSMMachineTag19>();
        }
    }

    public override IEnumerable<AppFSMMachineTag> GetTags()
    {
        return Tags?.As<AppFSMMachineTag>();
    }

    public override void SetTags(IEnumerable<AppFSMMachineTag> tags)
    {
        Tags = tags?.As<AppFSMMachineTag19>()?.ToList();
    }

    /// <summary>
    /// When Tags is still null the whole call, cast included, is skipped and the tag vanishes, so
    /// CreateTagList must come first.
    /// </summary>
    public override void AddTag(AppFSMMachineTag tag)
    {
        Tags?.Add((AppFSMMachineTag19)tag);
    }
}

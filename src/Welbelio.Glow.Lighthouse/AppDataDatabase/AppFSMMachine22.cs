/*
 * Ties an AppFSMMachine to an AppFSMBucket22 and keeps its current state, its switching-to state,
 * and typed state and tag collections. The untyped base-class accessors are implemented over these
 * properties: the getters return them as base types. SetCurrentState, SetSwitchingToState and
 * AddTag cast their arguments directly, so a non-null argument of another subclass throws
 * InvalidCastException.
 */
using System.Collections.Generic;
using System.Linq;

using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMMachine22 : AppFSMMachine
{
	public AppFSMBucket22 Bucket { get; set; }
	public AppFSMMachineState22 CurrentState { get; set; }
	public AppFSMMachineState22 SwitchingToState { get; set; }
	public ICollection<AppFSMMachineTag22> Tags { get; set; }
	public ICollection<AppFSMMachineState22> States { get; set; }

	public override AppFSMMachineState GetCurrentState()
	{
		return CurrentState;
	}
	public override void SetCurrentState(AppFSMMachineState state)
	{
		CurrentState = (AppFSMMachineState22)state;
	}
	public override AppFSMMachineState GetSwitchingToState()
	{
		return SwitchingToState;
	}
	public override void SetSwitchingToState(AppFSMMachineState state)
	{
		SwitchingToState = (AppFSMMachineState22)state;
	}
	public override IEnumerable<AppFSMMachineState> GetStates()
	{
		return States?.As<AppFSMMachineState>();
	}
	public override void SetStates(IEnumerable<AppFSMMachineState> states)
	{
		// A null argument sets States to null, not to an empty list.
		States = states?.As<AppFSMMachineState22>()?.ToList();
	}
	public override void CreateTagList()
	{
		Tags ??= [];
	}
	public override IEnumerable<AppFSMMachineTag> GetTags()
	{
		return Tags?.As<AppFSMMachineTag>();
	}
	public override void SetTags(IEnumerable<AppFSMMachineTag> tags)
	{
		Tags = tags?.As<AppFSMMachineTag22>()?.ToList();
	}
	/// <summary>
	/// Does nothing until CreateTagList has made Tags non-null, including after SetTags(null).
	/// </summary>
	public override void AddTag(AppFSMMachineTag tag)
	{
		Tags?.Add((AppFSMMachineTag22)tag);
	}
}

/*
 * Defines four numbered families of concrete entity classes, suffixes 0 to 3, each deriving from
 * abstract cache, job-queue and state-machine base classes. Within a family every navigation
 * property points at a class of the same suffix, so an entry of family 1 links only to a cache and
 * tags of family 1. The overrides expose these typed properties through the base types and, going
 * the other way, cast base-typed arguments down to the family's class, so an object from another
 * family throws InvalidCastException. Tag collections stay null until CreateTagList or SetTags
 * assigns them.
 */
using System.Collections.Generic;
using System.Linq;
using static Welbelio.Extensions;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Adds no members to AppCache; it gives family 0 its own cache type for the typed Cache
    /// properties below to point at.
    /// </summary>
    public sealed class AppCache0 : AppCache
    {
    }

    /// <summary>
    /// Cache entry of family 0; Tags holds the AppCacheEntryTag0 join objects that link it to
    /// AppCacheTag0 objects.
    /// </summary>
    public sealed class AppCacheEntry0 : AppCacheEntry
    {
        public AppCache0? Cache { get; set; }
        /// <summary>
        /// Null until CreateTagList or SetTags runs; nothing in this class assigns it otherwise.
        /// </summary>
        public ICollection<AppCacheEntryTag0>? Tags { get; set; }

        /// <summary>
        /// A second call keeps the existing list and its items rather than replacing them.
        /// </summary>
        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppCacheEntryTag0>();
        }

        /// <summary>
        /// Returns null, not an empty sequence, when Tags was never created, so callers must handle
        /// both.
        /// </summary>
        public override IEnumerable<AppCacheEntryTag>? GetTags() => Tags?.As<AppCacheEntryTag>();

        /// <summary>
        /// Replaces the whole collection: a null argument sets Tags back to null, and otherwise
        /// ToList builds a new List, so later changes to the caller's sequence do not reach Tags.
        /// </summary>
        public override void SetTags(IEnumerable<AppCacheEntryTag>? tags)
        {
            Tags = tags?.As<AppCacheEntryTag0>()?.ToList();
        }

        /// <summary>
        /// Does nothing while Tags is null: a new entry followed by AddTag(t) still has Tags ==
        /// null, while CreateTagList followed by AddTag(t) gives a one-item list.
        /// </summary>
        public override void AddTag(AppCacheEntryTag tag)
        {
            Tags?.Add((AppCacheEntryTag0)tag);
        }
    }

    public sealed class AppCacheTag0 : AppCacheTag
    {
        public AppCache0? Cache { get; set; }
    }

    /// <summary>
    /// Join object between an entry and a cache tag; both ends are family 0 types, so these
    /// properties cannot link across families.
    /// </summary>
    public sealed class AppCacheEntryTag0 : AppCacheEntryTag
    {
        public AppCacheEntry0? CacheEntry { get; set; }
        public AppCacheTag0? CacheTag { get; set; }

    }

    public sealed class AppJobQueue0 : AppJobQueue
    {
    }

    /// <summary>
    /// Job of family 0, tied to an AppJobQueue0 through Queue and to queue tags through the
    /// AppJobTag0 objects in Tags.
    /// </summary>
    public sealed class AppJob0 : AppJob
    {
        public AppJobQueue0? Queue { get; set; }
        public ICollection<AppJobTag0>? Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppJobTag0>();
        }

        public override IEnumerable<AppJobTag>? GetTags() => Tags?.As<AppJobTag>();

        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag0>()?.ToList();
        }

        /// <summary>
        /// The null-conditional call skips evaluating its argument when Tags is null, so passing an
        /// AppJobTag1 does nothing at that point; once Tags exists, the same call throws
        /// InvalidCastException.
        /// </summary>
        public override void AddTag(AppJobTag tag)
        {
            Tags?.Add((AppJobTag0)tag);
        }
    }

    public sealed class AppJobQueueTag0 : AppJobQueueTag
    {
        public AppJobQueue0? Queue { get; set; }
    }

    /// <summary>
    /// Links a job to a queue tag; Tag is typed AppJobQueueTag0, the tag class whose Queue is an
    /// AppJobQueue0.
    /// </summary>
    public sealed class AppJobTag0 : AppJobTag
    {
        public AppJob0? Job { get; set; }
        public AppJobQueueTag0? Tag { get; set; }
    }

    public sealed class AppFSMBucket0 : AppFSMBucket
    {
    }

    public sealed class AppFSMBucketTag0 : AppFSMBucketTag
    {
        public AppFSMBucket0? Bucket { get; set; }
    }

    /// <summary>
    /// State machine of family 0: it belongs to a bucket, carries tags, owns a collection of states
    /// and holds two single-state references, CurrentState and SwitchingToState.
    /// </summary>
    public sealed class AppFSMMachine0 : AppFSMMachine
    {
        public AppFSMBucket0? Bucket { get; set; }
        /// <summary>
        /// Nothing here checks that this state is also a member of States.
        /// </summary>
        public AppFSMMachineState0? CurrentState { get; set; }
        public AppFSMMachineState0? SwitchingToState { get; set; }
        public ICollection<AppFSMMachineTag0>? Tags { get; set; }
        public ICollection<AppFSMMachineState0>? States { get; set; }

        public override AppFSMMachineState? GetCurrentState() => CurrentState;
        /// <summary>
        /// A null argument passes the cast and clears CurrentState; an AppFSMMachineState1 throws
        /// InvalidCastException and leaves the property unchanged.
        /// </summary>
        public override void SetCurrentState(AppFSMMachineState state) => CurrentState = (AppFSMMachineState0)state;

        public override AppFSMMachineState? GetSwitchingToState() => SwitchingToState;
        /// <summary>
        /// Sets only this reference; CurrentState keeps its value until SetCurrentState is called
        /// separately.
        /// </summary>
        public override void SetSwitchingToState(AppFSMMachineState state) => SwitchingToState = (AppFSMMachineState0)state;

        public override IEnumerable<AppFSMMachineState>? GetStates() => States?.As<AppFSMMachineState>();
        /// <summary>
        /// Replaces the state collection with a new List; it does not call SetFSM on the states, so
        /// their back-references stay as they were.
        /// </summary>
        public override void SetStates(IEnumerable<AppFSMMachineState>? states)
        {
            States = states?.As<AppFSMMachineState0>()?.ToList();
        }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppFSMMachineTag0>();
        }

        public override IEnumerable<AppFSMMachineTag>? GetTags() => Tags?.As<AppFSMMachineTag>();

        public override void SetTags(IEnumerable<AppFSMMachineTag>? tags)
        {
            Tags = tags?.As<AppFSMMachineTag0>()?.ToList();
        }

        public override void AddTag(AppFSMMachineTag tag)
        {
            Tags?.Add((AppFSMMachineTag0)tag);
        }
    }

    /// <summary>
    /// Join object from a machine to a bucket tag; Tag is typed AppFSMBucketTag0, the tag class
    /// whose Bucket is an AppFSMBucket0.
    /// </summary>
    public sealed class AppFSMMachineTag0 : AppFSMMachineTag
    {
        public AppFSMMachine0? FSM { get; set; }
        public AppFSMBucketTag0? Tag { get; set; }
    }

    /// <summary>
    /// State of family 0 with a back-reference to its machine through FSM.
    /// </summary>
    public sealed class AppFSMMachineState0 : AppFSMMachineState
    {
        public AppFSMMachine0? FSM { get; set; }
        public override AppFSMMachine? GetFSM() => FSM;
        /// <summary>
        /// Only this side changes; the machine's States collection is not updated here.
        /// </summary>
        public override void SetFSM(AppFSMMachine fsm) => FSM = (AppFSMMachine0)fsm;
    }

    /// <summary>
    /// Family 1 repeats the family 0 shapes member for member, with every navigation property and
    /// cast aimed at suffix 1 types.
    /// </summary>
    public sealed class AppCache1 : AppCache
    {
    }

    public sealed class AppCacheEntry1 : AppCacheEntry
    {
        public AppCache1? Cache { get; set; }
        public ICollection<AppCacheEntryTag1>? Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppCacheEntryTag1>();
        }

        public override IEnumerable<AppCacheEntryTag>? GetTags() => Tags?.As<AppCacheEntryTag>();

        public override void SetTags(IEnumerable<AppCacheEntryTag>? tags)
        {
            Tags = tags?.As<AppCacheEntryTag1>()?.ToList();
        }

        /// <summary>
        /// Here an AppCacheEntryTag0 throws InvalidCastException once Tags exists, because the cast
        /// target is AppCacheEntryTag1.
        /// </summary>
        public override void AddTag(AppCacheEntryTag tag)
        {
            Tags?.Add((AppCacheEntryTag1)tag);
        }
    }

    public sealed class AppCacheTag1 : AppCacheTag
    {
        public AppCache1? Cache { get; set; }
    }

    public sealed class AppCacheEntryTag1 : AppCacheEntryTag
    {
        public AppCacheEntry1? CacheEntry { get; set; }
        public AppCacheTag1? CacheTag { get; set; }

    }

    public sealed class AppJobQueue1 : AppJobQueue
    {
    }

    public sealed class AppJob1 : AppJob
    {
        public AppJobQueue1? Queue { get; set; }
        public ICollection<AppJobTag1>? Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppJobTag1>();
        }

        public override IEnumerable<AppJobTag>? GetTags() => Tags?.As<AppJobTag>();

        /// <summary>
        /// A null argument leaves Tags null, after which AddTag does nothing until CreateTagList is
        /// called again.
        /// </summary>
        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag1>()?.ToList();
        }

        public override void AddTag(AppJobTag tag)
        {
            Tags?.Add((AppJobTag1)tag);
        }
    }

    public sealed class AppJobQueueTag1 : AppJobQueueTag
    {
        public AppJobQueue1? Queue { get; set; }
    }

    /// <summary>
    /// Job is an AppJob1 and Tag an AppJobQueueTag1, so both ends of the link belong to family 1.
    /// </summary>
    public sealed class AppJobTag1 : AppJobTag
    {
        public AppJob1? Job { get; set; }
        public AppJobQueueTag1? Tag { get; set; }
    }

    public sealed class AppFSMBucket1 : AppFSMBucket
    {
    }

    public sealed class AppFSMBucketTag1 : AppFSMBucketTag
    {
        public AppFSMBucket1? Bucket { get; set; }
    }

    /// <summary>
    /// Machine of family 1; CurrentState, SwitchingToState and States are all typed
    /// AppFSMMachineState1.
    /// </summary>
    public sealed class AppFSMMachine1 : AppFSMMachine
    {
        public AppFSMBucket1? Bucket { get; set; }
        public AppFSMMachineState1? CurrentState { get; set; }
        public AppFSMMachineState1? SwitchingToState { get; set; }
        public ICollection<AppFSMMachineTag1>? Tags { get; set; }
        public ICollection<AppFSMMachineState1>? States { get; set; }

        public override AppFSMMachineState? GetCurrentState() => CurrentState;
        public override void SetCurrentState(AppFSMMachineState state) => CurrentState = (AppFSMMachineState1)state;

        public override AppFSMMachineState? GetSwitchingToState() => SwitchingToState;
        /// <summary>
        /// Passing the state already held in CurrentState is accepted; nothing compares the two
        /// references.
        /// </summary>
        public override void SetSwitchingToState(AppFSMMachineState state) => SwitchingToState = (AppFSMMachineState1)state;

        public override IEnumerable<AppFSMMachineState>? GetStates() => States?.As<AppFSMMachineState>();
        public override void SetStates(IEnumerable<AppFSMMachineState>? states)
        {
            States = states?.As<AppFSMMachineState1>()?.ToList();
        }

        /// <summary>
        /// Must run before AddTag for a new machine, or the added tag is dropped.
        /// </summary>
        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppFSMMachineTag1>();
        }

        public override IEnumerable<AppFSMMachineTag>? GetTags() => Tags?.As<AppFSMMachineTag>();

        public override void SetTags(IEnumerable<AppFSMMachineTag>? tags)
        {
            Tags = tags?.As<AppFSMMachineTag1>()?.ToList();
        }

        public override void AddTag(AppFSMMachineTag tag)
        {
            Tags?.Add((AppFSMMachineTag1)tag);
        }
    }

    public sealed class AppFSMMachineTag1 : AppFSMMachineTag
    {
        public AppFSMMachine1? FSM { get; set; }
        public AppFSMBucketTag1? Tag { get; set; }
    }

    /// <summary>
    /// The cast in SetFSM means a family 1 state can only be attached to an AppFSMMachine1.
    /// </summary>
    public sealed class AppFSMMachineState1 : AppFSMMachineState
    {
        public AppFSMMachine1? FSM { get; set; }
        public override AppFSMMachine? GetFSM() => FSM;
        public override void SetFSM(AppFSMMachine fsm) => FSM = (AppFSMMachine1)fsm;
    }

    /// <summary>
    /// Family 2 types follow the same layout, with every cross reference aimed at suffix 2.
    /// </summary>
    public sealed class AppCache2 : AppCache
    {
    }

    public sealed class AppCacheEntry2 : AppCacheEntry
    {
        public AppCache2? Cache { get; set; }
        public ICollection<AppCacheEntryTag2>? Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppCacheEntryTag2>();
        }

        public override IEnumerable<AppCacheEntryTag>? GetTags() => Tags?.As<AppCacheEntryTag>();

        /// <summary>
        /// GetTags afterwards reflects the new list, not the argument, since ToList copied the
        /// items.
        /// </summary>
        public override void SetTags(IEnumerable<AppCacheEntryTag>? tags)
        {
            Tags = tags?.As<AppCacheEntryTag2>()?.ToList();
        }

        public override void AddTag(AppCacheEntryTag tag)
        {
            Tags?.Add((AppCacheEntryTag2)tag);
        }
    }

    public sealed class AppCacheTag2 : AppCacheTag
    {
        public AppCache2? Cache { get; set; }
    }

    public sealed class AppCacheEntryTag2 : AppCacheEntryTag
    {
        public AppCacheEntry2? CacheEntry { get; set; }
        public AppCacheTag2? CacheTag { get; set; }

    }

    public sealed class AppJobQueue2 : AppJobQueue
    {
    }

    /// <summary>
    /// Job of family 2; its Queue is an AppJobQueue2 and its Tags hold AppJobTag2 objects.
    /// </summary>
    public sealed class AppJob2 : AppJob
    {
        public AppJobQueue2? Queue { get; set; }
        public ICollection<AppJobTag2>? Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppJobTag2>();
        }

        public override IEnumerable<AppJobTag>? GetTags() => Tags?.As<AppJobTag>();

        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag2>()?.ToList();
        }

        public override void AddTag(AppJobTag tag)
        {
            Tags?.Add((AppJobTag2)tag);
        }
    }

    public sealed class AppJobQueueTag2 : AppJobQueueTag
    {
        public AppJobQueue2? Queue { get; set; }
    }

    public sealed class AppJobTag2 : AppJobTag
    {
        public AppJob2? Job { get; set; }
        public AppJobQueueTag2? Tag { get; set; }
    }

    public sealed class AppFSMBucket2 : AppFSMBucket
    {
    }

    public sealed class AppFSMBucketTag2 : AppFSMBucketTag
    {
        public AppFSMBucket2? Bucket { get; set; }
    }

    /// <summary>
    /// Machine of family 2, built like the family 0 and 1 machines with suffix 2 types.
    /// </summary>
    public sealed class AppFSMMachine2 : AppFSMMachine
    {
        public AppFSMBucket2? Bucket { get; set; }
        public AppFSMMachineState2? CurrentState { get; set; }
        public AppFSMMachineState2? SwitchingToState { get; set; }
        public ICollection<AppFSMMachineTag2>? Tags { get; set; }
        public ICollection<AppFSMMachineState2>? States { get; set; }

        public override AppFSMMachineState? GetCurrentState() => CurrentState;
        /// <summary>
        /// SetCurrentState(new AppFSMMachineState2()) succeeds, while SetCurrentState(new
        /// AppFSMMachineState0()) throws InvalidCastException before the property changes.
        /// </summary>
        public override void SetCurrentState(AppFSMMachineState state) => CurrentState = (AppFSMMachineState2)state;

        public override AppFSMMachineState? GetSwitchingToState() => SwitchingToState;
        public override void SetSwitchingToState(AppFSMMachineState state) => SwitchingToState = (AppFSMMachineState2)state;

        /// <summary>
        /// Returns null when States was never assigned, rather than an empty sequence.
        /// </summary>
        public override IEnumerable<AppFSMMachineState>? GetStates() => States?.As<AppFSMMachineState>();
        public override void SetStates(IEnumerable<AppFSMMachineState>? states)
        {
            States = states?.As<AppFSMMachineState2>()?.ToList();
        }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppFSMMachineTag2>();
        }

        public override IEnumerable<AppFSMMachineTag>? GetTags() => Tags?.As<AppFSMMachineTag>();

        public override void SetTags(IEnumerable<AppFSMMachineTag>? tags)
        {
            Tags = tags?.As<AppFSMMachineTag2>()?.ToList();
        }

        public override void AddTag(AppFSMMachineTag tag)
        {
            Tags?.Add((AppFSMMachineTag2)tag);
        }
    }

    public sealed class AppFSMMachineTag2 : AppFSMMachineTag
    {
        public AppFSMMachine2? FSM { get; set; }
        public AppFSMBucketTag2? Tag { get; set; }
    }

    /// <summary>
    /// State of family 2; SetFSM accepts only an AppFSMMachine2 or null.
    /// </summary>
    public sealed class AppFSMMachineState2 : AppFSMMachineState
    {
        public AppFSMMachine2? FSM { get; set; }
        public override AppFSMMachine? GetFSM() => FSM;
        public override void SetFSM(AppFSMMachine fsm) => FSM = (AppFSMMachine2)fsm;
    }

    /// <summary>
    /// Family 3 cache, job queue and bucket types keep the same suffix-matching rule, with an empty
    /// cache class as in the other families.
    /// </summary>
    public sealed class AppCache3 : AppCache
    {
    }

    public sealed class AppCacheEntry3 : AppCacheEntry
    {
        public AppCache3? Cache { get; set; }
        public ICollection<AppCacheEntryTag3>? Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppCacheEntryTag3>();
        }

        public override IEnumerable<AppCacheEntryTag>? GetTags() => Tags?.As<AppCacheEntryTag>();

        public override void SetTags(IEnumerable<AppCacheEntryTag>? tags)
        {
            Tags = tags?.As<AppCacheEntryTag3>()?.ToList();
        }

        /// <summary>
        /// As in the other families, this is a no-op until CreateTagList has created Tags.
        /// </summary>
        public override void AddTag(AppCacheEntryTag tag)
        {
            Tags?.Add((AppCacheEntryTag3)tag);
        }
    }

    public sealed class AppCacheTag3 : AppCacheTag
    {
        public AppCache3? Cache { get; set; }
    }

    public sealed class AppCacheEntryTag3 : AppCacheEntryTag
    {
        public AppCacheEntry3? CacheEntry { get; set; }
        public AppCacheTag3? CacheTag { get; set; }

    }

    public sealed class AppJobQueue3 : AppJobQueue
    {
    }

    /// <summary>
    /// Job of family 3, linked to an AppJobQueue3 and to AppJobTag3 join objects.
    /// </summary>
    public sealed class AppJob3 : AppJob
    {
        public AppJobQueue3? Queue { get; set; }
        public ICollection<AppJobTag3>? Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppJobTag3>();
        }

        public override IEnumerable<AppJobTag>? GetTags() => Tags?.As<AppJobTag>();

        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag3>()?.ToList();
        }

        /// <summary>
        /// The cast target is AppJobTag3, so once Tags exists a tag from families 0 to 2 throws
        /// InvalidCastException.
        /// </summary>
        public override void AddTag(AppJobTag tag)
        {
            Tags?.Add((AppJobTag3)tag);
        }
    }

    public sealed class AppJobQueueTag3 : AppJobQueueTag
    {
        public AppJobQueue3? Queue { get; set; }
    }

    /// <summary>
    /// Both ends of this link are family 3 types: an AppJob3 and an AppJobQueueTag3.
    /// </summary>
    public sealed class AppJobTag3 : AppJobTag
    {
        public AppJob3? Job { get; set; }
        public AppJobQueueTag3? Tag { get; set; }
    }

    public sealed class AppFSMBucket3 : AppFSMBucket
    {
    }

    /// <summary>
    /// Bucket tag of family 3; its Bucket reference accepts only an AppFSMBucket3.
    /// </summary>
    public sealed class AppFSMBucketTag3 : AppFSMBucketTag
    {
        public AppFSMBucket3? Bucket { get; set; }
    }
}

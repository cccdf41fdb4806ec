/*
 * Defines the concrete entity classes for numbered families (suffixes 3 to 7), each a sealed
 * subclass of an abstract base that adds typed navigation properties. Each family has up to four
 * groups: a state machine with its bucket, states and tags; a cache with entries and tags; and a
 * job queue with jobs and tags. The overridden Get/Set methods let code written against the base
 * types read and write these typed properties. Going from base to concrete type uses explicit
 * casts, so every object linked through them must come from the same suffix family. Tag
 * collections start as null and must be created with CreateTagList or assigned with SetTags before
 * AddTag stores anything.
 */
using System.Collections.Generic;
using System.Linq;
namespace Welbelio.Glow.Lighthouse.AppDataDatabase {
    /// <summary>AppFSMMachine</summary>
    public sealed class AppFSMMachine3 : AppFSMMachine {
        /// <summary>
        /// Declared non-nullable but initialised with null!, so it is null until something assigns
        /// it. It is typed to the suffix-3 bucket, so this machine can only point at a bucket from
        /// the same family.
        /// </summary>
        public AppFSMBucket3 Bucket { get; set; } = null!;

        /// <summary>
        /// Starts as null despite its non-nullable type, and GetCurrentState returns it unchanged,
        /// so a read before any assignment yields null.
        /// </summary>
        public AppFSMMachineState3 CurrentState { get; set; } = null!;

        /// <summary>
        /// Null is an allowed value here. It stays null until SetSwitchingToState assigns a state,
        /// and passing null to that method sets it back to null.
        /// </summary>
        public AppFSMMachineState3? SwitchingToState { get; set; }

        /// <summary>
        /// Null until CreateTagList or SetTags runs. While it is null, AddTag does nothing and
        /// GetTags returns null.
        /// </summary>
        public ICollection<AppFSMMachineTag3>? Tags { get; set; }

        /// <summary>
        /// Can hold null at runtime even though the type is non-nullable, because SetStates stores
        /// null when it is given null. GetStates guards for this with a null-conditional.
        /// </summary>
        public ICollection<AppFSMMachineState3> States { get; set; } = null!;

        /// <summary>
        /// Returns the concrete suffix-3 state as the base type. The upcast cannot fail.
        /// </summary>
        public override AppFSMMachineState GetCurrentState() {
            return CurrentState;
        }

        /// <summary>
        /// The explicit downcast throws InvalidCastException if the state belongs to another
        /// family, for example an AppFSMMachineState4. A null argument passes the cast and leaves
        /// CurrentState null.
        /// </summary>
        public override void SetCurrentState(AppFSMMachineState state) {
            CurrentState = (AppFSMMachineState3)state;
        }

        public override AppFSMMachineState? GetSwitchingToState() {
            return SwitchingToState;
        }

        /// <summary>
        /// Casts to the nullable concrete type, so null clears the pending state and a state from
        /// another family throws.
        /// </summary>
        public override void SetSwitchingToState(AppFSMMachineState? state) {
            SwitchingToState = (AppFSMMachineState3?)state;
        }

        /// <summary>
        /// Yields null when States is null, and otherwise passes the collection through As with the
        /// base element type.
        /// </summary>
        public override IEnumerable<AppFSMMachineState>? GetStates() {
            return States?.As<AppFSMMachineState>();
        }

        /// <summary>
        /// Replaces the whole collection. ToList builds a new List from the converted sequence, so
        /// the stored list is separate from the caller's sequence object, although the state
        /// objects inside it are shared. A null argument stores null; the null! only silences the
        /// nullability warning.
        /// </summary>
        public override void SetStates(IEnumerable<AppFSMMachineState>? states) {
            States = states?.As<AppFSMMachineState3>()?.ToList()!;
        }

        /// <summary>
        /// Only creates a list when Tags is null, so calling it again keeps the existing tags. Call
        /// it before AddTag on a machine whose tags were never set.
        /// </summary>
        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppFSMMachineTag3>
                    collection = Tags = new List<AppFSMMachineTag3>();
            }
        }

        public override IEnumerable<AppFSMMachineTag>? GetTags() {
            return Tags?.As<AppFSMMachineTag>();
        }

        /// <summary>
        /// Replaces rather than merges: earlier tags are dropped. Null input yields a null Tags,
        /// even though the parameter is declared non-nullable.
        /// </summary>
        public override void SetTags(IEnumerable<AppFSMMachineTag> tags) {
            Tags = tags?.As<AppFSMMachineTag3>()?.ToList()!;
        }

        /// <summary>
        /// Worked case: on a new machine, AddTag(t) is skipped because Tags is null, and GetTags()
        /// still returns null. After CreateTagList, the same call stores t and GetTags() yields one
        /// tag. A tag from another family throws at the cast.
        /// </summary>
        public override void AddTag(AppFSMMachineTag tag) {
            Tags?.Add((AppFSMMachineTag3)tag);
        }
    }

    /// <summary>AppFSMMachineTag</summary>
    public sealed class AppFSMMachineTag3 : AppFSMMachineTag {
        /// <summary>
        /// Each link object pairs one machine with one bucket tag. Both ends are suffix-3 types.
        /// </summary>
        public AppFSMMachine3 FSM { get; set; } = null!;

        /// <summary>
        /// The bucket tag this link points to. It must be an AppFSMBucketTag3.
        /// </summary>
        public AppFSMBucketTag3 Tag { get; set; } = null!;
    }

    /// <summary>AppFSMMachineState</summary>
    public sealed class AppFSMMachineState3 : AppFSMMachineState {
        /// <summary>
        /// Back-reference to the owning machine. It is null until assigned, because of the null!
        /// initialiser.
        /// </summary>
        public AppFSMMachine3 FSM { get; set; } = null!;

        public override AppFSMMachine GetFSM() {
            return FSM;
        }

        /// <summary>
        /// The downcast throws if the machine is not an AppFSMMachine3, which keeps a state and its
        /// machine in the same family.
        /// </summary>
        public override void SetFSM(AppFSMMachine fsm) {
            FSM = (AppFSMMachine3)fsm;
        }
    }

    /// <summary>AppCache</summary>
    public sealed class AppCache4 : AppCache { }

    /// <summary>AppCacheEntry</summary>
    public sealed class AppCacheEntry4 : AppCacheEntry {
        /// <summary>
        /// The owning suffix-4 cache. It is null until assigned.
        /// </summary>
        public AppCache4 Cache { get; set; } = null!;

        /// <summary>
        /// Null until CreateTagList or SetTags runs, with the same rules as the machine tag list.
        /// </summary>
        public ICollection<AppCacheEntryTag4>? Tags { get; set; }


        /// <summary>
        /// Only creates the list when it is missing, so repeated calls keep existing entry tags.
        /// </summary>
        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppCacheEntryTag4>
                    collection = Tags = new List<AppCacheEntryTag4>();
            }
        }

        public override IEnumerable<AppCacheEntryTag>? GetTags() {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags) {
            // Replaces the whole tag list with a new List. A null argument leaves Tags null.
            Tags = tags?.As<AppCacheEntryTag4>()?.ToList()!;
        }

        public override void AddTag(AppCacheEntryTag tag) {
            // Does nothing while Tags is null. The cast throws for an entry tag that is not an
            // AppCacheEntryTag4.
            Tags?.Add((AppCacheEntryTag4)tag);
        }
    }

    /// <summary>AppCacheTag</summary>
    public sealed class AppCacheTag4 : AppCacheTag {
        /// <summary>
        /// A tag owned by a single suffix-4 cache.
        /// </summary>
        public AppCache4 Cache { get; set; } = null!;
    }

    /// <summary>AppCacheEntryTag</summary>
    public sealed class AppCacheEntryTag4 : AppCacheEntryTag {
        /// <summary>
        /// Each link pairs one cache entry with one cache tag. Both ends must be suffix-4 types.
        /// </summary>
        public AppCacheEntry4 CacheEntry { get; set; } = null!;

        public AppCacheTag4 CacheTag { get; set; } = null!;
    }

    /// <summary>AppJobQueue</summary>
    public sealed class AppJobQueue4 : AppJobQueue { }

    /// <summary>AppJob</summary>
    public sealed class AppJob4 : AppJob {
        /// <summary>
        /// The owning suffix-4 job queue. It is null until assigned.
        /// </summary>
        public AppJobQueue4 Queue { get; set; } = null!;

        /// <summary>
        /// Null until CreateTagList or SetTags runs. AddTag has no effect before then.
        /// </summary>
        public ICollection<AppJobTag4>? Tags { get; set; }


        /// <summary>
        /// Only creates the list when Tags is null, so existing job tags survive a second call.
        /// </summary>
        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppJobTag4> collection = Tags = new List<AppJobTag4>();
            }
        }

        public override IEnumerable<AppJobTag>? GetTags() {
            return Tags?.As<AppJobTag>();
        }

        public override void SetTags(IEnumerable<AppJobTag> tags) {
            Tags = tags?.As<AppJobTag4>()?.ToList()!;
        }

        public override void AddTag(AppJobTag tag) {
            // The tag is dropped when Tags is null, and the cast throws for any tag that is not an
            // AppJobTag4.
            Tags?.Add((AppJobTag4)tag);
        }
    }

    /// <summary>AppJobQueueTag</summary>
    public sealed class AppJobQueueTag4 : AppJobQueueTag {
        /// <summary>
        /// A tag owned by a single suffix-4 job queue.
        /// </summary>
        public AppJobQueue4 Queue { get; set; } = null!;
    }

    /// <summary>AppJobTag</summary>
    public sealed class AppJobTag4 : AppJobTag {
        /// <summary>
        /// Each link pairs one job with one queue tag, both from the suffix-4 family.
        /// </summary>
        public AppJob4 Job { get; set; } = null!;

        public AppJobQueueTag4 Tag { get; set; } = null!;
    }

    /// <summary>AppFSMBucket</summary>
    public sealed class AppFSMBucket4 : AppFSMBucket { }

    /// <summary>AppFSMBucketTag</summary>
    public sealed class AppFSMBucketTag4 : AppFSMBucketTag {
        /// <summary>
        /// The bucket that owns this tag. It is null until assigned.
        /// </summary>
        public AppFSMBucket4 Bucket { get; set; } = null!;
    }

    /// <summary>AppFSMMachine</summary>
    public sealed class AppFSMMachine4 : AppFSMMachine {
        /// <summary>
        /// Same layout as AppFSMMachine3. Every typed property and cast here targets suffix-4
        /// types, so mixing in a suffix-3 state or tag throws at the cast.
        /// </summary>
        public AppFSMBucket4 Bucket { get; set; } = null!;

        public AppFSMMachineState4 CurrentState { get; set; } = null!;

        public AppFSMMachineState4? SwitchingToState { get; set; }

        public ICollection<AppFSMMachineTag4>? Tags { get; set; }

        public ICollection<AppFSMMachineState4> States { get; set; } = null!;

        public override AppFSMMachineState GetCurrentState() {
            return CurrentState;
        }

        public override void SetCurrentState(AppFSMMachineState state) {
            // Throws InvalidCastException for a state outside the suffix-4 family. Null leaves
            // CurrentState null.
            CurrentState = (AppFSMMachineState4)state;
        }

        public override AppFSMMachineState? GetSwitchingToState() {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState? state) {
            SwitchingToState = (AppFSMMachineState4?)state;
        }

        public override IEnumerable<AppFSMMachineState>? GetStates() {
            return States?.As<AppFSMMachineState>();
        }

        public override void SetStates(IEnumerable<AppFSMMachineState>? states) {
            // A null argument stores null in the non-nullable States. Otherwise ToList
            // materialises a fresh list.
            States = states?.As<AppFSMMachineState4>()?.ToList()!;
        }

        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppFSMMachineTag4>
                    collection = Tags = new List<AppFSMMachineTag4>();
            }
        }

        public override IEnumerable<AppFSMMachineTag>? GetTags() {
            return Tags?.As<AppFSMMachineTag>();
        }

        public override void SetTags(IEnumerable<AppFSMMachineTag> tags) {
            Tags = tags?.As<AppFSMMachineTag4>()?.ToList()!;
        }

        public override void AddTag(AppFSMMachineTag tag) {
            // Skipped while Tags is null. Call CreateTagList first on a new machine.
            Tags?.Add((AppFSMMachineTag4)tag);
        }
    }

    /// <summary>AppFSMMachineTag</summary>
    public sealed class AppFSMMachineTag4 : AppFSMMachineTag {
        public AppFSMMachine4 FSM { get; set; } = null!;

        public AppFSMBucketTag4 Tag { get; set; } = null!;
    }

    /// <summary>AppFSMMachineState</summary>
    public sealed class AppFSMMachineState4 : AppFSMMachineState {
        /// <summary>
        /// Back-reference to the suffix-4 machine that owns this state.
        /// </summary>
        public AppFSMMachine4 FSM { get; set; } = null!;

        public override AppFSMMachine GetFSM() {
            return FSM;
        }

        public override void SetFSM(AppFSMMachine fsm) {
            FSM = (AppFSMMachine4)fsm;
        }
    }

    /// <summary>AppCache</summary>
    public sealed class AppCache5 : AppCache { }

    /// <summary>AppCacheEntry</summary>
    public sealed class AppCacheEntry5 : AppCacheEntry {
        /// <summary>
        /// The owning suffix-5 cache. Casts in this class accept only suffix-5 tags.
        /// </summary>
        public AppCache5 Cache { get; set; } = null!;

        public ICollection<AppCacheEntryTag5>? Tags { get; set; }


        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppCacheEntryTag5>
                    collection = Tags = new List<AppCacheEntryTag5>();
            }
        }

        public override IEnumerable<AppCacheEntryTag>? GetTags() {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags) {
            Tags = tags?.As<AppCacheEntryTag5>()?.ToList()!;
        }

        public override void AddTag(AppCacheEntryTag tag) {
            // No effect until CreateTagList or SetTags has created the list.
            Tags?.Add((AppCacheEntryTag5)tag);
        }
    }

    /// <summary>AppCacheTag</summary>
    public sealed class AppCacheTag5 : AppCacheTag {
        public AppCache5 Cache { get; set; } = null!;
    }

    /// <summary>AppCacheEntryTag</summary>
    public sealed class AppCacheEntryTag5 : AppCacheEntryTag {
        public AppCacheEntry5 CacheEntry { get; set; } = null!;

        public AppCacheTag5 CacheTag { get; set; } = null!;
    }

    /// <summary>AppJobQueue</summary>
    public sealed class AppJobQueue5 : AppJobQueue { }

    /// <summary>AppJob</summary>
    public sealed class AppJob5 : AppJob {
        /// <summary>
        /// The owning suffix-5 queue. It is null until assigned.
        /// </summary>
        public AppJobQueue5 Queue { get; set; } = null!;

        public ICollection<AppJobTag5>? Tags { get; set; }


        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppJobTag5> collection = Tags = new List<AppJobTag5>();
            }
        }

        public override IEnumerable<AppJobTag>? GetTags() {
            return Tags?.As<AppJobTag>();
        }

        public override void SetTags(IEnumerable<AppJobTag> tags) {
            // Replaces the tag list. Null input leaves Tags null.
            Tags = tags?.As<AppJobTag5>()?.ToList()!;
        }

        public override void AddTag(AppJobTag tag) {
            Tags?.Add((AppJobTag5)tag);
        }
    }

    /// <summary>AppJobQueueTag</summary>
    public sealed class AppJobQueueTag5 : AppJobQueueTag {
        public AppJobQueue5 Queue { get; set; } = null!;
    }

    /// <summary>AppJobTag</summary>
    public sealed class AppJobTag5 : AppJobTag {
        public AppJob5 Job { get; set; } = null!;

        public AppJobQueueTag5 Tag { get; set; } = null!;
    }

    /// <summary>AppFSMBucket</summary>
    public sealed class AppFSMBucket5 : AppFSMBucket { }

    /// <summary>AppFSMBucketTag</summary>
    public sealed class AppFSMBucketTag5 : AppFSMBucketTag {
        public AppFSMBucket5 Bucket { get; set; } = null!;
    }

    /// <summary>AppFSMMachine</summary>
    public sealed class AppFSMMachine5 : AppFSMMachine {
        /// <summary>
        /// Same rules as the other machine families, with every cast targeting suffix-5 types.
        /// </summary>
        public AppFSMBucket5 Bucket { get; set; } = null!;

        public AppFSMMachineState5 CurrentState { get; set; } = null!;

        public AppFSMMachineState5? SwitchingToState { get; set; }

        public ICollection<AppFSMMachineTag5>? Tags { get; set; }

        public ICollection<AppFSMMachineState5> States { get; set; } = null!;

        public override AppFSMMachineState GetCurrentState() {
            return CurrentState;
        }

        public override void SetCurrentState(AppFSMMachineState state) {
            // A state from another family throws here instead of being stored.
            CurrentState = (AppFSMMachineState5)state;
        }

        public override AppFSMMachineState? GetSwitchingToState() {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState? state) {
            SwitchingToState = (AppFSMMachineState5?)state;
        }

        public override IEnumerable<AppFSMMachineState>? GetStates() {
            return States?.As<AppFSMMachineState>();
        }

        public override void SetStates(IEnumerable<AppFSMMachineState>? states) {
            States = states?.As<AppFSMMachineState5>()?.ToList()!;
        }

        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppFSMMachineTag5>
                    collection = Tags = new List<AppFSMMachineTag5>();
            }
        }

        public override IEnumerable<AppFSMMachineTag>? GetTags() {
            return Tags?.As<AppFSMMachineTag>();
        }

        public override void SetTags(IEnumerable<AppFSMMachineTag> tags) {
            Tags = tags?.As<AppFSMMachineTag5>()?.ToList()!;
        }

        public override void AddTag(AppFSMMachineTag tag) {
            // Dropped while Tags is null.
            Tags?.Add((AppFSMMachineTag5)tag);
        }
    }

    /// <summary>AppFSMMachineTag</summary>
    public sealed class AppFSMMachineTag5 : AppFSMMachineTag {
        public AppFSMMachine5 FSM { get; set; } = null!;

        public AppFSMBucketTag5 Tag { get; set; } = null!;
    }

    /// <summary>AppFSMMachineState</summary>
    public sealed class AppFSMMachineState5 : AppFSMMachineState {
        public AppFSMMachine5 FSM { get; set; } = null!;

        public override AppFSMMachine GetFSM() {
            return FSM;
        }

        public override void SetFSM(AppFSMMachine fsm) {
            // Accepts only an AppFSMMachine5, so the cast throws for any other family.
            FSM = (AppFSMMachine5)fsm;
        }
    }

    /// <summary>AppCache</summary>
    public sealed class AppCache6 : AppCache { }

    /// <summary>AppCacheEntry</summary>
    public sealed class AppCacheEntry6 : AppCacheEntry {
        /// <summary>
        /// The owning suffix-6 cache. It is null until assigned.
        /// </summary>
        public AppCache6 Cache { get; set; } = null!;

        public ICollection<AppCacheEntryTag6>? Tags { get; set; }


        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppCacheEntryTag6>
                    collection = Tags = new List<AppCacheEntryTag6>();
            }
        }

        public override IEnumerable<AppCacheEntryTag>? GetTags() {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags) {
            Tags = tags?.As<AppCacheEntryTag6>()?.ToList()!;
        }

        public override void AddTag(AppCacheEntryTag tag) {
            // No effect while Tags is null. Tags from other families throw.
            Tags?.Add((AppCacheEntryTag6)tag);
        }
    }

    /// <summary>AppCacheTag</summary>
    public sealed class AppCacheTag6 : AppCacheTag {
        public AppCache6 Cache { get; set; } = null!;
    }

    /// <summary>AppCacheEntryTag</summary>
    public sealed class AppCacheEntryTag6 : AppCacheEntryTag {
        public AppCacheEntry6 CacheEntry { get; set; } = null!;

        public AppCacheTag6 CacheTag { get; set; } = null!;
    }

    /// <summary>AppJobQueue</summary>
    public sealed class AppJobQueue6 : AppJobQueue { }

    /// <summary>AppJob</summary>
    public sealed class AppJob6 : AppJob {
        public AppJobQueue6 Queue { get; set; } = null!;

        public ICollection<AppJobTag6>? Tags { get; set; }


        public override void CreateTagList() {
            if (Tags is null) {
                // Only assigns when Tags is null, so it never discards stored job tags.
                ICollection<AppJobTag6> collection = Tags = new List<AppJobTag6>();
            }
        }

        public override IEnumerable<AppJobTag>? GetTags() {
            return Tags?.As<AppJobTag>();
        }

        public override void SetTags(IEnumerable<AppJobTag> tags) {
            Tags = tags?.As<AppJobTag6>()?.ToList()!;
        }

        public override void AddTag(AppJobTag tag) {
            Tags?.Add((AppJobTag6)tag);
        }
    }

    /// <summary>AppJobQueueTag</summary>
    public sealed class AppJobQueueTag6 : AppJobQueueTag {
        public AppJobQueue6 Queue { get; set; } = null!;
    }

    /// <summary>AppJobTag</summary>
    public sealed class AppJobTag6 : AppJobTag {
        public AppJob6 Job { get; set; } = null!;

        public AppJobQueueTag6 Tag { get; set; } = null!;
    }

    /// <summary>AppFSMBucket</summary>
    public sealed class AppFSMBucket6 : AppFSMBucket { }

    /// <summary>AppFSMBucketTag</summary>
    public sealed class AppFSMBucketTag6 : AppFSMBucketTag {
        public AppFSMBucket6 Bucket { get; set; } = null!;
    }

    /// <summary>AppFSMMachine</summary>
    public sealed class AppFSMMachine6 : AppFSMMachine {
        /// <summary>
        /// Suffix-6 machine with the same null and cast rules as the other families.
        /// </summary>
        public AppFSMBucket6 Bucket { get; set; } = null!;

        public AppFSMMachineState6 CurrentState { get; set; } = null!;

        public AppFSMMachineState6? SwitchingToState { get; set; }

        public ICollection<AppFSMMachineTag6>? Tags { get; set; }

        public ICollection<AppFSMMachineState6> States { get; set; } = null!;

        public override AppFSMMachineState GetCurrentState() {
            return CurrentState;
        }

        public override void SetCurrentState(AppFSMMachineState state) {
            CurrentState = (AppFSMMachineState6)state;
        }

        public override AppFSMMachineState? GetSwitchingToState() {
            return SwitchingToState;
        }

        public override void SetSwitchingToState(AppFSMMachineState? state) {
            SwitchingToState = (AppFSMMachineState6?)state;
        }

        public override IEnumerable<AppFSMMachineState>? GetStates() {
            return States?.As<AppFSMMachineState>();
        }

        public override void SetStates(IEnumerable<AppFSMMachineState>? states) {
            // Null input yields null States. Otherwise the states are copied into a new List.
            States = states?.As<AppFSMMachineState6>()?.ToList()!;
        }

        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppFSMMachineTag6>
                    collection = Tags = new List<AppFSMMachineTag6>();
            }
        }

        public override IEnumerable<AppFSMMachineTag>? GetTags() {
            return Tags?.As<AppFSMMachineTag>();
        }

        public override void SetTags(IEnumerable<AppFSMMachineTag> tags) {
            Tags = tags?.As<AppFSMMachineTag6>()?.ToList()!;
        }

        public override void AddTag(AppFSMMachineTag tag) {
            // Call CreateTagList first, or the tag is not stored.
            Tags?.Add((AppFSMMachineTag6)tag);
        }
    }

    /// <summary>AppFSMMachineTag</summary>
    public sealed class AppFSMMachineTag6 : AppFSMMachineTag {
        public AppFSMMachine6 FSM { get; set; } = null!;

        public AppFSMBucketTag6 Tag { get; set; } = null!;
    }

    /// <summary>AppFSMMachineState</summary>
    public sealed class AppFSMMachineState6 : AppFSMMachineState {
        public AppFSMMachine6 FSM { get; set; } = null!;

        public override AppFSMMachine GetFSM() {
            return FSM;
        }

        public override void SetFSM(AppFSMMachine fsm) {
            FSM = (AppFSMMachine6)fsm;
        }
    }

    /// <summary>AppCache</summary>
    public sealed class AppCache7 : AppCache { }

    /// <summary>AppCacheEntry</summary>
    public sealed class AppCacheEntry7 : AppCacheEntry {
        /// <summary>
        /// The owning suffix-7 cache. It is null until assigned.
        /// </summary>
        public AppCache7 Cache { get; set; } = null!;

        public ICollection<AppCacheEntryTag7>? Tags { get; set; }


        public override void CreateTagList() {
            if (Tags is null) {
                ICollection<AppCacheEntryTag7>
                    collection = Tags = new List<AppCacheEntryTag7>();
            }
        }

        public override IEnumerable<AppCacheEntryTag>? GetTags() {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags) {
            // Replaces the tag list with a new List. Null input stores null.
            Tags = tags?.As<AppCacheEntryTag7>()?.ToList()!;
        }

        public override void AddTag(AppCacheEntryTag tag) {
            // Skipped while Tags is null. The cast accepts only AppCacheEntryTag7.
            Tags?.Add((AppCacheEntryTag7)tag);
        }
    }

    /// <summary>AppCacheTag</summary>
    public sealed class AppCacheTag7 : AppCacheTag {
        public AppCache7 Cache { get; set; } = null!;
    }

    /// <summary>AppCacheEntryTag</summary>
    public sealed class AppCacheEntryTag7 : AppCacheEntryTag {
        public AppCacheEntry7 CacheEntry { get; set; } = null!;

        /// <summary>
        /// The cache tag side of the link. It must be an AppCacheTag7 from the same family as the
        /// entry.
        /// </summary>
        public AppCacheTag7 CacheTag { get; set; } = null!;
    }

    /// <summary>AppJobQueue</summary>
    public sealed class AppJobQueue7 : AppJobQueue { }
}

/*
 * Reads one tag, bucket or bucket-tag row by id. A slot number picks which of 25 per-slot entity
 * types to query. Each of the three methods turns the runtime slot number into a compile-time type
 * argument. It then awaits the static Getter of _efCompiled_Functions for that type, passing this
 * context and the entity id. The methods share no state beyond the context instance. A slot
 * outside 0 to 24 gives null without any database call. Each per-slot type, such as
 * AppJobQueueTag3, must convert implicitly to the method's return type, because the switch arms
 * are target-typed to it.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.Base;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public abstract partial class dbAppDataSchemaContext : DbContext
{
    /// <summary>
    /// Get tags (AppJobQueue)
    /// </summary>
    /// <param name="slotId">Slot id</param>
    /// <param name="entityId">Entity id</param>
    public async ValueTask<AppJobQueueTag> GetAppJobQueueTagsFast(int slotId, long entityId)
    {
        // Only the arm whose slot matches is evaluated, so each call awaits exactly one Getter.
        // For example, slotId 7 with entityId 42 awaits
        // _efCompiled_Functions<AppJobQueueTag7>.Getter(this, 42), and that result is returned
        // unchanged. A negative slotId, or 25 and above, falls to the discard arm and returns
        // null. Callers cannot tell that case apart from a Getter that itself yields null. Adding
        // a slot means adding an AppJobQueueTag type and an arm here; without the arm the new slot
        // silently returns null.
        return slotId switch
        {
            0 => await _efCompiled_Functions<AppJobQueueTag0>.Getter(this, entityId),
            1 => await _efCompiled_Functions<AppJobQueueTag1>.Getter(this, entityId),
            2 => await _efCompiled_Functions<AppJobQueueTag2>.Getter(this, entityId),
            3 => await _efCompiled_Functions<AppJobQueueTag3>.Getter(this, entityId),
            4 => await _efCompiled_Functions<AppJobQueueTag4>.Getter(this, entityId),
            5 => await _efCompiled_Functions<AppJobQueueTag5>.Getter(this, entityId),
            6 => await _efCompiled_Functions<AppJobQueueTag6>.Getter(this, entityId),
            7 => await _efCompiled_Functions<AppJobQueueTag7>.Getter(this, entityId),
            8 => await _efCompiled_Functions<AppJobQueueTag8>.Getter(this, entityId),
            9 => await _efCompiled_Functions<AppJobQueueTag9>.Getter(this, entityId),
            10 => await _efCompiled_Functions<AppJobQueueTag10>.Getter(this, entityId),
            11 => await _efCompiled_Functions<AppJobQueueTag11>.Getter(this, entityId),
            12 => await _efCompiled_Functions<AppJobQueueTag12>.Getter(this, entityId),
            13 => await _efCompiled_Functions<AppJobQueueTag13>.Getter(this, entityId),
            14 => await _efCompiled_Functions<AppJobQueueTag14>.Getter(this, entityId),
            15 => await _efCompiled_Functions<AppJobQueueTag15>.Getter(this, entityId),
            16 => await _efCompiled_Functions<AppJobQueueTag16>.Getter(this, entityId),
            17 => await _efCompiled_Functions<AppJobQueueTag17>.Getter(this, entityId),
            18 => await _efCompiled_Functions<AppJobQueueTag18>.Getter(this, entityId),
            19 => await _efCompiled_Functions<AppJobQueueTag19>.Getter(this, entityId),
            20 => await _efCompiled_Functions<AppJobQueueTag20>.Getter(this, entityId),
            21 => await _efCompiled_Functions<AppJobQueueTag21>.Getter(this, entityId),
            22 => await _efCompiled_Functions<AppJobQueueTag22>.Getter(this, entityId),
            23 => await _efCompiled_Functions<AppJobQueueTag23>.Getter(this, entityId),
            24 => await _efCompiled_Functions<AppJobQueueTag24>.Getter(this, entityId),
            _ => null
        };
    }


    /// <summary>
    /// Get buckets (AppFSMBuckets)
    /// </summary>
    /// <param name="slotId">Slot id</param>
    /// <param name="entityId">Entity id</param>
    public async ValueTask<AppFSMBucket> GetAppFSMBucketFast(int slotId, long entityId)
    {
        // The same slot dispatch is used for AppFSMBucket types, with the same slot range of 0 to
        // 24. Slot 24 awaits the getter for AppFSMBucket24, and slot 25 returns null without
        // querying. Slot numbering has to stay in step with the other two methods, since each
        // method lists its own arms. A slot added to only one of them would resolve there but
        // return null from the others.
        return slotId switch
        {
            0 => await _efCompiled_Functions<AppFSMBucket0>.Getter(this, entityId),
            1 => await _efCompiled_Functions<AppFSMBucket1>.Getter(this, entityId),
            2 => await _efCompiled_Functions<AppFSMBucket2>.Getter(this, entityId),
            3 => await _efCompiled_Functions<AppFSMBucket3>.Getter(this, entityId),
            4 => await _efCompiled_Functions<AppFSMBucket4>.Getter(this, entityId),
            5 => await _efCompiled_Functions<AppFSMBucket5>.Getter(this, entityId),
            6 => await _efCompiled_Functions<AppFSMBucket6>.Getter(this, entityId),
            7 => await _efCompiled_Functions<AppFSMBucket7>.Getter(this, entityId),
            8 => await _efCompiled_Functions<AppFSMBucket8>.Getter(this, entityId),
            9 => await _efCompiled_Functions<AppFSMBucket9>.Getter(this, entityId),
            10 => await _efCompiled_Functions<AppFSMBucket10>.Getter(this, entityId),
            11 => await _efCompiled_Functions<AppFSMBucket11>.Getter(this, entityId),
            12 => await _efCompiled_Functions<AppFSMBucket12>.Getter(this, entityId),
            13 => await _efCompiled_Functions<AppFSMBucket13>.Getter(this, entityId),
            14 => await _efCompiled_Functions<AppFSMBucket14>.Getter(this, entityId),
            15 => await _efCompiled_Functions<AppFSMBucket15>.Getter(this, entityId),
            16 => await _efCompiled_Functions<AppFSMBucket16>.Getter(this, entityId),
            17 => await _efCompiled_Functions<AppFSMBucket17>.Getter(this, entityId),
            18 => await _efCompiled_Functions<AppFSMBucket18>.Getter(this, entityId),
            19 => await _efCompiled_Functions<AppFSMBucket19>.Getter(this, entityId),
            20 => await _efCompiled_Functions<AppFSMBucket20>.Getter(this, entityId),
            21 => await _efCompiled_Functions<AppFSMBucket21>.Getter(this, entityId),
            22 => await _efCompiled_Functions<AppFSMBucket22>.Getter(this, entityId),
            23 => await _efCompiled_Functions<AppFSMBucket23>.Getter(this, entityId),
            24 => await _efCompiled_Functions<AppFSMBucket24>.Getter(this, entityId),
            _ => null
        };
    }

    /// <summary>
    /// Get buckets tags (AppFSMBucketTags)
    /// </summary>
    /// <param name="slotId">Slot id</param>
    /// <param name="entityId">Entity id</param>
    public async ValueTask<AppFSMBucketTag> GetAppFSMBucketTagsFast(int slotId, long entityId)
    {
        // The bucket-tag lookup follows the same mapping, from slot number to AppFSMBucketTag type
        // and then to its Getter. For example, slotId 0 with entityId 5 awaits
        // _efCompiled_Functions<AppFSMBucketTag0>.Getter(this, 5). Because the getter receives
        // this context, the query runs on the caller's context instance. A context must not be
        // used by two of these calls at once, since Entity Framework Core does not allow
        // concurrent operations on one DbContext.
        return slotId switch
        {
            0 => await _efCompiled_Functions<AppFSMBucketTag0>.Getter(this, entityId),
            1 => await _efCompiled_Functions<AppFSMBucketTag1>.Getter(this, entityId),
            2 => await _efCompiled_Functions<AppFSMBucketTag2>.Getter(this, entityId),
            3 => await _efCompiled_Functions<AppFSMBucketTag3>.Getter(this, entityId),
            4 => await _efCompiled_Functions<AppFSMBucketTag4>.Getter(this, entityId),
            5 => await _efCompiled_Functions<AppFSMBucketTag5>.Getter(this, entityId),
            6 => await _efCompiled_Functions<AppFSMBucketTag6>.Getter(this, entityId),
            7 => await _efCompiled_Functions<AppFSMBucketTag7>.Getter(this, entityId),
            8 => await _efCompiled_Functions<AppFSMBucketTag8>.Getter(this, entityId),
            9 => await _efCompiled_Functions<AppFSMBucketTag9>.Getter(this, entityId),
            10 => await _efCompiled_Functions<AppFSMBucketTag10>.Getter(this, entityId),
            11 => await _efCompiled_Functions<AppFSMBucketTag11>.Getter(this, entityId),
            12 => await _efCompiled_Functions<AppFSMBucketTag12>.Getter(this, entityId),
            13 => await _efCompiled_Functions<AppFSMBucketTag13>.Getter(this, entityId),
            14 => await _efCompiled_Functions<AppFSMBucketTag14>.Getter(this, entityId),
            15 => await _efCompiled_Functions<AppFSMBucketTag15>.Getter(this, entityId),
            16 => await _efCompiled_Functions<AppFSMBucketTag16>.Getter(this, entityId),
            17 => await _efCompiled_Functions<AppFSMBucketTag17>.Getter(this, entityId),
            18 => await _efCompiled_Functions<AppFSMBucketTag18>.Getter(this, entityId),
            19 => await _efCompiled_Functions<AppFSMBucketTag19>.Getter(this, entityId),
            20 => await _efCompiled_Functions<AppFSMBucketTag20>.Getter(this, entityId),
            21 => await _efCompiled_Functions<AppFSMBucketTag21>.Getter(this, entityId),
            22 => await _efCompiled_Functions<AppFSMBucketTag22>.Getter(this, entityId),
            23 => await _efCompiled_Functions<AppFSMBucketTag23>.Getter(this, entityId),
            24 => await _efCompiled_Functions<AppFSMBucketTag24>.Getter(this, entityId),
            _ => null
        };
    }
}

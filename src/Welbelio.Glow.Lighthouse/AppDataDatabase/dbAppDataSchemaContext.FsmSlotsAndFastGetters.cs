/*
 * Maps an integer slot from 0 to 24 onto one of 25 numbered entity classes per family, so callers
 * choose a slot at run time while the model keeps a separate class for each slot. Three kinds of
 * dispatch share one switch shape. Factories construct a new instance. Getters return this
 * context's Set for the numbered type, upcast to the family's base IQueryable. Async getters await
 * a per-type Getter with this context and an id. A slot outside 0 to 24 yields null instead of an
 * exception, and none of these methods stores anything on the context between calls.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public abstract partial class dbAppDataSchemaContext : DbContext
    {
        /// <summary>
        /// Constructs a machine of the numbered class for the slot and returns it as the base type.
        /// Nothing here attaches the object to this context, so it reaches the database only if the
        /// caller adds it and saves. Example: slot 3 gives a new AppFSMMachine3, slot 24 gives
        /// AppFSMMachine24, and slot 25 or -1 gives null.
        /// </summary>
        public AppFSMMachine CreateAppFSMMachine(int slot)
        {
            // Each case number must equal the suffix of the class it names. Adding a slot means
            // adding a case with the same number to every switch in this class. Otherwise that
            // slot returns null from the methods that lack it while working in the others.
            switch (slot)
            {
                case 0:
                    return new AppFSMMachine0();
                case 1:
                    return new AppFSMMachine1();
                case 2:
                    return new AppFSMMachine2();
                case 3:
                    return new AppFSMMachine3();
                case 4:
                    return new AppFSMMachine4();
                case 5:
                    return new AppFSMMachine5();
                case 6:
                    return new AppFSMMachine6();
                case 7:
                    return new AppFSMMachine7();
                case 8:
                    return new AppFSMMachine8();
                case 9:
                    return new AppFSMMachine9();
                case 10:
                    return new AppFSMMachine10();
                case 11:
                    return new AppFSMMachine11();
                case 12:
                    return new AppFSMMachine12();
                case 13:
                    return new AppFSMMachine13();
                case 14:
                    return new AppFSMMachine14();
                case 15:
                    return new AppFSMMachine15();
                case 16:
                    return new AppFSMMachine16();
                case 17:
                    return new AppFSMMachine17();
                case 18:
                    return new AppFSMMachine18();
                case 19:
                    return new AppFSMMachine19();
                case 20:
                    return new AppFSMMachine20();
                case 21:
                    return new AppFSMMachine21();
                case 22:
                    return new AppFSMMachine22();
                case 23:
                    return new AppFSMMachine23();
                case 24:
                    return new AppFSMMachine24();
            }

            // Reached for any slot without a case, negatives included. Returning null rather than
            // throwing hands a bad slot number back to the caller. The first member access on an
            // unchecked result then raises NullReferenceException there, away from where the slot
            // was chosen.
            return null;
        }
        /// <summary>
        /// Builds a bucket tag of the slot's numbered class, with the same 0 to 24 mapping and null
        /// fallback as the machine factory. Each call sees only its own slot number, so if related
        /// objects need matching slots, the caller has to keep them matched; nothing here compares
        /// slots across calls.
        /// </summary>
        public AppFSMBucketTag CreateAppFSMBucketTag(int slot)
        {
            // Example: slot 0 yields AppFSMBucketTag0 and slot 10 yields AppFSMBucketTag10. Each
            // is typed as AppFSMBucketTag, so callers can handle every slot through one variable
            // type.
            switch (slot)
            {
                case 0:
                    return new AppFSMBucketTag0();
                case 1:
                    return new AppFSMBucketTag1();
                case 2:
                    return new AppFSMBucketTag2();
                case 3:
                    return new AppFSMBucketTag3();
                case 4:
                    return new AppFSMBucketTag4();
                case 5:
                    return new AppFSMBucketTag5();
                case 6:
                    return new AppFSMBucketTag6();
                case 7:
                    return new AppFSMBucketTag7();
                case 8:
                    return new AppFSMBucketTag8();
                case 9:
                    return new AppFSMBucketTag9();
                case 10:
                    return new AppFSMBucketTag10();
                case 11:
                    return new AppFSMBucketTag11();
                case 12:
                    return new AppFSMBucketTag12();
                case 13:
                    return new AppFSMBucketTag13();
                case 14:
                    return new AppFSMBucketTag14();
                case 15:
                    return new AppFSMBucketTag15();
                case 16:
                    return new AppFSMBucketTag16();
                case 17:
                    return new AppFSMBucketTag17();
                case 18:
                    return new AppFSMBucketTag18();
                case 19:
                    return new AppFSMBucketTag19();
                case 20:
                    return new AppFSMBucketTag20();
                case 21:
                    return new AppFSMBucketTag21();
                case 22:
                    return new AppFSMBucketTag22();
                case 23:
                    return new AppFSMBucketTag23();
                case 24:
                    return new AppFSMBucketTag24();
            }

            // Callers that create a tag and at once set members on it must test for null first,
            // because the slot value is not validated anywhere in this class.
            return null;
        }
        /// <summary>
        /// Creates a machine tag for the slot. The numbered class is fixed at compile time in each
        /// case, and there is no table to extend at run time. A new slot therefore needs a new case
        /// here, and a new class behind it.
        /// </summary>
        public AppFSMMachineTag CreateAppFSMMachineTag(int slot)
        {
            switch (slot)
            {
                case 0:
                    return new AppFSMMachineTag0();
                case 1:
                    return new AppFSMMachineTag1();
                case 2:
                    return new AppFSMMachineTag2();
                case 3:
                    return new AppFSMMachineTag3();
                case 4:
                    return new AppFSMMachineTag4();
                case 5:
                    return new AppFSMMachineTag5();
                case 6:
                    return new AppFSMMachineTag6();
                case 7:
                    return new AppFSMMachineTag7();
                case 8:
                    return new AppFSMMachineTag8();
                case 9:
                    return new AppFSMMachineTag9();
                case 10:
                    return new AppFSMMachineTag10();
                case 11:
                    return new AppFSMMachineTag11();
                case 12:
                    return new AppFSMMachineTag12();
                case 13:
                    return new AppFSMMachineTag13();
                case 14:
                    return new AppFSMMachineTag14();
                case 15:
                    return new AppFSMMachineTag15();
                case 16:
                    return new AppFSMMachineTag16();
                case 17:
                    return new AppFSMMachineTag17();
                case 18:
                    return new AppFSMMachineTag18();
                case 19:
                    return new AppFSMMachineTag19();
                case 20:
                    return new AppFSMMachineTag20();
                case 21:
                    return new AppFSMMachineTag21();
                case 22:
                    return new AppFSMMachineTag22();
                case 23:
                    return new AppFSMMachineTag23();
                case 24:
                    return new AppFSMMachineTag24();
            }

            return null;
        }
        /// <summary>
        /// Creates a machine state object of the slot's numbered class, typed as
        /// AppFSMMachineState. Example: slot 19 returns new AppFSMMachineState19(). To persist it,
        /// the caller adds it to this context, and the numbered class decides which mapped entity
        /// type it is stored as.
        /// </summary>
        public AppFSMMachineState CreateAppFSMMachineState(int slot)
        {
            switch (slot)
            {
                case 0:
                    return new AppFSMMachineState0();
                case 1:
                    return new AppFSMMachineState1();
                case 2:
                    return new AppFSMMachineState2();
                case 3:
                    return new AppFSMMachineState3();
                case 4:
                    return new AppFSMMachineState4();
                case 5:
                    return new AppFSMMachineState5();
                case 6:
                    return new AppFSMMachineState6();
                case 7:
                    return new AppFSMMachineState7();
                case 8:
                    return new AppFSMMachineState8();
                case 9:
                    return new AppFSMMachineState9();
                case 10:
                    return new AppFSMMachineState10();
                case 11:
                    return new AppFSMMachineState11();
                case 12:
                    return new AppFSMMachineState12();
                case 13:
                    return new AppFSMMachineState13();
                case 14:
                    return new AppFSMMachineState14();
                case 15:
                    return new AppFSMMachineState15();
                case 16:
                    return new AppFSMMachineState16();
                case 17:
                    return new AppFSMMachineState17();
                case 18:
                    return new AppFSMMachineState18();
                case 19:
                    return new AppFSMMachineState19();
                case 20:
                    return new AppFSMMachineState20();
                case 21:
                    return new AppFSMMachineState21();
                case 22:
                    return new AppFSMMachineState22();
                case 23:
                    return new AppFSMMachineState23();
                case 24:
                    return new AppFSMMachineState24();
            }

            // Any slot value above 24 reaches this line. Code that loops over slots must stop at
            // 24 for every factory here to return an object.
            return null;
        }
        /// <summary>
        /// Returns the context's set for the slot's bucket class, seen as
        /// IQueryable&lt;AppFSMBucket&gt;. The upcast compiles because IQueryable&lt;T&gt; is
        /// covariant and each numbered class derives from the base. Nothing runs against the
        /// database here. Filters the caller appends are composed onto the numbered entity type and
        /// run only when the query is enumerated.
        /// </summary>
        public IQueryable<AppFSMBucket> GetAppFSMBuckets(int slot)
        {
            // Example: slot 12 gives Set<AppFSMBucket12>(), so a Where on the result queries only
            // rows mapped to AppFSMBucket12 and never touches the sets of other slots.
            switch (slot)
            {
                case 0:
                    return this.Set<AppFSMBucket0>();
                case 1:
                    return this.Set<AppFSMBucket1>();
                case 2:
                    return this.Set<AppFSMBucket2>();
                case 3:
                    return this.Set<AppFSMBucket3>();
                case 4:
                    return this.Set<AppFSMBucket4>();
                case 5:
                    return this.Set<AppFSMBucket5>();
                case 6:
                    return this.Set<AppFSMBucket6>();
                case 7:
                    return this.Set<AppFSMBucket7>();
                case 8:
                    return this.Set<AppFSMBucket8>();
                case 9:
                    return this.Set<AppFSMBucket9>();
                case 10:
                    return this.Set<AppFSMBucket10>();
                case 11:
                    return this.Set<AppFSMBucket11>();
                case 12:
                    return this.Set<AppFSMBucket12>();
                case 13:
                    return this.Set<AppFSMBucket13>();
                case 14:
                    return this.Set<AppFSMBucket14>();
                case 15:
                    return this.Set<AppFSMBucket15>();
                case 16:
                    return this.Set<AppFSMBucket16>();
                case 17:
                    return this.Set<AppFSMBucket17>();
                case 18:
                    return this.Set<AppFSMBucket18>();
                case 19:
                    return this.Set<AppFSMBucket19>();
                case 20:
                    return this.Set<AppFSMBucket20>();
                case 21:
                    return this.Set<AppFSMBucket21>();
                case 22:
                    return this.Set<AppFSMBucket22>();
                case 23:
                    return this.Set<AppFSMBucket23>();
                case 24:
                    return this.Set<AppFSMBucket24>();
            }

            // Null here, not an empty query. Chaining a LINQ operator such as Where onto the
            // result throws ArgumentNullException, so check before composing.
            return null;
        }
        /// <summary>
        /// Returns the machine set for the slot as IQueryable&lt;AppFSMMachine&gt;. Entities loaded
        /// through it are instances of the numbered class, such as AppFSMMachine7 for slot 7. A
        /// cast to that class succeeds, while code that needs only base members can ignore the
        /// slot.
        /// </summary>
        public IQueryable<AppFSMMachine> GetAppFSMMachines(int slot)
        {
            switch (slot)
            {
                case 0:
                    return this.Set<AppFSMMachine0>();
                case 1:
                    return this.Set<AppFSMMachine1>();
                case 2:
                    return this.Set<AppFSMMachine2>();
                case 3:
                    return this.Set<AppFSMMachine3>();
                case 4:
                    return this.Set<AppFSMMachine4>();
                case 5:
                    return this.Set<AppFSMMachine5>();
                case 6:
                    return this.Set<AppFSMMachine6>();
                case 7:
                    return this.Set<AppFSMMachine7>();
                case 8:
                    return this.Set<AppFSMMachine8>();
                case 9:
                    return this.Set<AppFSMMachine9>();
                case 10:
                    return this.Set<AppFSMMachine10>();
                case 11:
                    return this.Set<AppFSMMachine11>();
                case 12:
                    return this.Set<AppFSMMachine12>();
                case 13:
                    return this.Set<AppFSMMachine13>();
                case 14:
                    return this.Set<AppFSMMachine14>();
                case 15:
                    return this.Set<AppFSMMachine15>();
                case 16:
                    return this.Set<AppFSMMachine16>();
                case 17:
                    return this.Set<AppFSMMachine17>();
                case 18:
                    return this.Set<AppFSMMachine18>();
                case 19:
                    return this.Set<AppFSMMachine19>();
                case 20:
                    return this.Set<AppFSMMachine20>();
                case 21:
                    return this.Set<AppFSMMachine21>();
                case 22:
                    return this.Set<AppFSMMachine22>();
                case 23:
                    return this.Set<AppFSMMachine23>();
                case 24:
                    return this.Set<AppFSMMachine24>();
            }

            // For an unknown slot, calling Any or Count on this null result throws instead of
            // giving false or zero.
            return null;
        }
        /// <summary>
        /// Bucket tags for the slot, as a queryable over the base type. This is the live set and
        /// not a snapshot, so each enumeration of a query built on it runs again and reflects the
        /// database at that moment.
        /// </summary>
        public IQueryable<AppFSMBucketTag> GetAppFSMBucketTags(int slot)
        {
            switch (slot)
            {
                case 0:
                    return this.Set<AppFSMBucketTag0>();
                case 1:
                    return this.Set<AppFSMBucketTag1>();
                case 2:
                    return this.Set<AppFSMBucketTag2>();
                case 3:
                    return this.Set<AppFSMBucketTag3>();
                case 4:
                    return this.Set<AppFSMBucketTag4>();
                case 5:
                    return this.Set<AppFSMBucketTag5>();
                case 6:
                    return this.Set<AppFSMBucketTag6>();
                case 7:
                    return this.Set<AppFSMBucketTag7>();
                case 8:
                    return this.Set<AppFSMBucketTag8>();
                case 9:
                    return this.Set<AppFSMBucketTag9>();
                case 10:
                    return this.Set<AppFSMBucketTag10>();
                case 11:
                    return this.Set<AppFSMBucketTag11>();
                case 12:
                    return this.Set<AppFSMBucketTag12>();
                case 13:
                    return this.Set<AppFSMBucketTag13>();
                case 14:
                    return this.Set<AppFSMBucketTag14>();
                case 15:
                    return this.Set<AppFSMBucketTag15>();
                case 16:
                    return this.Set<AppFSMBucketTag16>();
                case 17:
                    return this.Set<AppFSMBucketTag17>();
                case 18:
                    return this.Set<AppFSMBucketTag18>();
                case 19:
                    return this.Set<AppFSMBucketTag19>();
                case 20:
                    return this.Set<AppFSMBucketTag20>();
                case 21:
                    return this.Set<AppFSMBucketTag21>();
                case 22:
                    return this.Set<AppFSMBucketTag22>();
                case 23:
                    return this.Set<AppFSMBucketTag23>();
                case 24:
                    return this.Set<AppFSMBucketTag24>();
            }

            return null;
        }
        /// <summary>
        /// Machine states for the slot. It takes the same slot as CreateAppFSMMachineState but
        /// returns a query, not an entity. An object built by that factory shows up in this query's
        /// results only after it has been added to the context and saved.
        /// </summary>
        public IQueryable<AppFSMMachineState> GetAppFSMMachineState(int slot)
        {
            switch (slot)
            {
                case 0:
                    return this.Set<AppFSMMachineState0>();
                case 1:
                    return this.Set<AppFSMMachineState1>();
                case 2:
                    return this.Set<AppFSMMachineState2>();
                case 3:
                    return this.Set<AppFSMMachineState3>();
                case 4:
                    return this.Set<AppFSMMachineState4>();
                case 5:
                    return this.Set<AppFSMMachineState5>();
                case 6:
                    return this.Set<AppFSMMachineState6>();
                case 7:
                    return this.Set<AppFSMMachineState7>();
                case 8:
                    return this.Set<AppFSMMachineState8>();
                case 9:
                    return this.Set<AppFSMMachineState9>();
                case 10:
                    return this.Set<AppFSMMachineState10>();
                case 11:
                    return this.Set<AppFSMMachineState11>();
                case 12:
                    return this.Set<AppFSMMachineState12>();
                case 13:
                    return this.Set<AppFSMMachineState13>();
                case 14:
                    return this.Set<AppFSMMachineState14>();
                case 15:
                    return this.Set<AppFSMMachineState15>();
                case 16:
                    return this.Set<AppFSMMachineState16>();
                case 17:
                    return this.Set<AppFSMMachineState17>();
                case 18:
                    return this.Set<AppFSMMachineState18>();
                case 19:
                    return this.Set<AppFSMMachineState19>();
                case 20:
                    return this.Set<AppFSMMachineState20>();
                case 21:
                    return this.Set<AppFSMMachineState21>();
                case 22:
                    return this.Set<AppFSMMachineState22>();
                case 23:
                    return this.Set<AppFSMMachineState23>();
                case 24:
                    return this.Set<AppFSMMachineState24>();
            }

            return null;
        }
        /// <summary>
        /// Fetches one cache record by entityId from the slot's numbered class by awaiting that
        /// class's Getter, and hands it this context as the one to run on. entityId is passed
        /// through unchanged, with no range or sign check here.
        /// </summary>
        public async ValueTask<AppCache> GetAppCachesFast(int slotId, long entityId)
        {
            // The await inside each case lets the slot-specific result be returned as AppCache,
            // because each numbered class derives from it. Task types, ValueTask included, are not
            // covariant, so a derived-type awaitable could not be returned directly as
            // ValueTask<AppCache>.
            switch (slotId)
            {
                // _efCompiled_Functions is generic, so each closed type such as
                // _efCompiled_Functions<AppCache0> has its own static members. Every slot class
                // therefore gets its own Getter, chosen here at compile time by the case.
                case 0:
                    return await _efCompiled_Functions<AppCache0>.Getter(this, entityId);
                case 1:
                    return await _efCompiled_Functions<AppCache1>.Getter(this, entityId);
                case 2:
                    return await _efCompiled_Functions<AppCache2>.Getter(this, entityId);
                case 3:
                    return await _efCompiled_Functions<AppCache3>.Getter(this, entityId);
                case 4:
                    return await _efCompiled_Functions<AppCache4>.Getter(this, entityId);
                case 5:
                    return await _efCompiled_Functions<AppCache5>.Getter(this, entityId);
                case 6:
                    return await _efCompiled_Functions<AppCache6>.Getter(this, entityId);
                case 7:
                    return await _efCompiled_Functions<AppCache7>.Getter(this, entityId);
                case 8:
                    return await _efCompiled_Functions<AppCache8>.Getter(this, entityId);
                case 9:
                    return await _efCompiled_Functions<AppCache9>.Getter(this, entityId);
                case 10:
                    return await _efCompiled_Functions<AppCache10>.Getter(this, entityId);
                case 11:
                    return await _efCompiled_Functions<AppCache11>.Getter(this, entityId);
                case 12:
                    return await _efCompiled_Functions<AppCache12>.Getter(this, entityId);
                case 13:
                    return await _efCompiled_Functions<AppCache13>.Getter(this, entityId);
                case 14:
                    return await _efCompiled_Functions<AppCache14>.Getter(this, entityId);
                case 15:
                    return await _efCompiled_Functions<AppCache15>.Getter(this, entityId);
                case 16:
                    return await _efCompiled_Functions<AppCache16>.Getter(this, entityId);
                case 17:
                    return await _efCompiled_Functions<AppCache17>.Getter(this, entityId);
                case 18:
                    return await _efCompiled_Functions<AppCache18>.Getter(this, entityId);
                case 19:
                    return await _efCompiled_Functions<AppCache19>.Getter(this, entityId);
                case 20:
                    return await _efCompiled_Functions<AppCache20>.Getter(this, entityId);
                case 21:
                    return await _efCompiled_Functions<AppCache21>.Getter(this, entityId);
                case 22:
                    return await _efCompiled_Functions<AppCache22>.Getter(this, entityId);
                case 23:
                    return await _efCompiled_Functions<AppCache23>.Getter(this, entityId);
                case 24:
                    return await _efCompiled_Functions<AppCache24>.Getter(this, entityId);
            }

            // An unknown slotId never reaches any Getter, so no database work is done for it.
            return null;
        }
        /// <summary>
        /// Same pattern for cache entries: the slot picks AppCacheEntry0 through AppCacheEntry24,
        /// and the awaited result is returned as AppCacheEntry. Example: slotId 5 with entityId 42
        /// awaits _efCompiled_Functions&lt;AppCacheEntry5&gt;.Getter(this, 42).
        /// </summary>
        public async ValueTask<AppCacheEntry> GetAppCacheEntriesFast(int slotId, long entityId)
        {
            switch (slotId)
            {
                case 0:
                    return await _efCompiled_Functions<AppCacheEntry0>.Getter(this, entityId);
                case 1:
                    return await _efCompiled_Functions<AppCacheEntry1>.Getter(this, entityId);
                case 2:
                    return await _efCompiled_Functions<AppCacheEntry2>.Getter(this, entityId);
                case 3:
                    return await _efCompiled_Functions<AppCacheEntry3>.Getter(this, entityId);
                case 4:
                    return await _efCompiled_Functions<AppCacheEntry4>.Getter(this, entityId);
                case 5:
                    return await _efCompiled_Functions<AppCacheEntry5>.Getter(this, entityId);
                case 6:
                    return await _efCompiled_Functions<AppCacheEntry6>.Getter(this, entityId);
                case 7:
                    return await _efCompiled_Functions<AppCacheEntry7>.Getter(this, entityId);
                case 8:
                    return await _efCompiled_Functions<AppCacheEntry8>.Getter(this, entityId);
                case 9:
                    return await _efCompiled_Functions<AppCacheEntry9>.Getter(this, entityId);
                case 10:
                    return await _efCompiled_Functions<AppCacheEntry10>.Getter(this, entityId);
                case 11:
                    return await _efCompiled_Functions<AppCacheEntry11>.Getter(this, entityId);
                case 12:
                    return await _efCompiled_Functions<AppCacheEntry12>.Getter(this, entityId);
                case 13:
                    return await _efCompiled_Functions<AppCacheEntry13>.Getter(this, entityId);
                case 14:
                    return await _efCompiled_Functions<AppCacheEntry14>.Getter(this, entityId);
                case 15:
                    return await _efCompiled_Functions<AppCacheEntry15>.Getter(this, entityId);
                case 16:
                    return await _efCompiled_Functions<AppCacheEntry16>.Getter(this, entityId);
                case 17:
                    return await _efCompiled_Functions<AppCacheEntry17>.Getter(this, entityId);
                case 18:
                    return await _efCompiled_Functions<AppCacheEntry18>.Getter(this, entityId);
                case 19:
                    return await _efCompiled_Functions<AppCacheEntry19>.Getter(this, entityId);
                case 20:
                    return await _efCompiled_Functions<AppCacheEntry20>.Getter(this, entityId);
                case 21:
                    return await _efCompiled_Functions<AppCacheEntry21>.Getter(this, entityId);
                case 22:
                    return await _efCompiled_Functions<AppCacheEntry22>.Getter(this, entityId);
                case 23:
                    return await _efCompiled_Functions<AppCacheEntry23>.Getter(this, entityId);
                case 24:
                    return await _efCompiled_Functions<AppCacheEntry24>.Getter(this, entityId);
            }

            // No await is reached for an unknown slotId, so the method finishes synchronously and
            // the caller gets an already completed ValueTask holding null.
            return null;
        }
        /// <summary>
        /// Cache tags by slot and id. The returned ValueTask should be awaited only once. A caller
        /// that needs the tag twice should keep the awaited result, not the task.
        /// </summary>
        public async ValueTask<AppCacheTag> GetAppCacheTagsFast(int slotId, long entityId)
        {
            // Each Getter receives this context, and DbContext does not support concurrent
            // operations. Await one fast getter before starting another on the same instance.
            switch (slotId)
            {
                case 0:
                    return await _efCompiled_Functions<AppCacheTag0>.Getter(this, entityId);
                case 1:
                    return await _efCompiled_Functions<AppCacheTag1>.Getter(this, entityId);
                case 2:
                    return await _efCompiled_Functions<AppCacheTag2>.Getter(this, entityId);
                case 3:
                    return await _efCompiled_Functions<AppCacheTag3>.Getter(this, entityId);
                case 4:
                    return await _efCompiled_Functions<AppCacheTag4>.Getter(this, entityId);
                case 5:
                    return await _efCompiled_Functions<AppCacheTag5>.Getter(this, entityId);
                case 6:
                    return await _efCompiled_Functions<AppCacheTag6>.Getter(this, entityId);
                case 7:
                    return await _efCompiled_Functions<AppCacheTag7>.Getter(this, entityId);
                case 8:
                    return await _efCompiled_Functions<AppCacheTag8>.Getter(this, entityId);
                case 9:
                    return await _efCompiled_Functions<AppCacheTag9>.Getter(this, entityId);
                case 10:
                    return await _efCompiled_Functions<AppCacheTag10>.Getter(this, entityId);
                case 11:
                    return await _efCompiled_Functions<AppCacheTag11>.Getter(this, entityId);
                case 12:
                    return await _efCompiled_Functions<AppCacheTag12>.Getter(this, entityId);
                case 13:
                    return await _efCompiled_Functions<AppCacheTag13>.Getter(this, entityId);
                case 14:
                    return await _efCompiled_Functions<AppCacheTag14>.Getter(this, entityId);
                case 15:
                    return await _efCompiled_Functions<AppCacheTag15>.Getter(this, entityId);
                case 16:
                    return await _efCompiled_Functions<AppCacheTag16>.Getter(this, entityId);
                case 17:
                    return await _efCompiled_Functions<AppCacheTag17>.Getter(this, entityId);
                case 18:
                    return await _efCompiled_Functions<AppCacheTag18>.Getter(this, entityId);
                case 19:
                    return await _efCompiled_Functions<AppCacheTag19>.Getter(this, entityId);
                case 20:
                    return await _efCompiled_Functions<AppCacheTag20>.Getter(this, entityId);
                case 21:
                    return await _efCompiled_Functions<AppCacheTag21>.Getter(this, entityId);
                case 22:
                    return await _efCompiled_Functions<AppCacheTag22>.Getter(this, entityId);
                case 23:
                    return await _efCompiled_Functions<AppCacheTag23>.Getter(this, entityId);
                case 24:
                    return await _efCompiled_Functions<AppCacheTag24>.Getter(this, entityId);
            }

            // If Getter yields null for an id with no row, an out-of-range slotId and a missing
            // row look the same here. Checking 0 <= slotId <= 24 before the call separates the
            // two.
            return null;
        }
        /// <summary>
        /// Reads one job queue record for the slot and id, covering AppJobQueue0 through
        /// AppJobQueue24. Like the other fast getters, it returns whatever the slot's Getter
        /// produces, converted to AppJobQueue.
        /// </summary>
        public async ValueTask<AppJobQueue> GetAppJobQueueFast(int slotId, long entityId)
        {
            switch (slotId)
            {
                case 0:
                    return await _efCompiled_Functions<AppJobQueue0>.Getter(this, entityId);
                case 1:
                    return await _efCompiled_Functions<AppJobQueue1>.Getter(this, entityId);
                case 2:
                    return await _efCompiled_Functions<AppJobQueue2>.Getter(this, entityId);
                case 3:
                    return await _efCompiled_Functions<AppJobQueue3>.Getter(this, entityId);
                case 4:
                    return await _efCompiled_Functions<AppJobQueue4>.Getter(this, entityId);
                case 5:
                    return await _efCompiled_Functions<AppJobQueue5>.Getter(this, entityId);
                case 6:
                    return await _efCompiled_Functions<AppJobQueue6>.Getter(this, entityId);
                case 7:
                    return await _efCompiled_Functions<AppJobQueue7>.Getter(this, entityId);
                case 8:
                    return await _efCompiled_Functions<AppJobQueue8>.Getter(this, entityId);
                case 9:
                    return await _efCompiled_Functions<AppJobQueue9>.Getter(this, entityId);
                case 10:
                    return await _efCompiled_Functions<AppJobQueue10>.Getter(this, entityId);
                case 11:
                    return await _efCompiled_Functions<AppJobQueue11>.Getter(this, entityId);
                case 12:
                    return await _efCompiled_Functions<AppJobQueue12>.Getter(this, entityId);
                case 13:
                    return await _efCompiled_Functions<AppJobQueue13>.Getter(this, entityId);
                case 14:
                    return await _efCompiled_Functions<AppJobQueue14>.Getter(this, entityId);
                case 15:
                    return await _efCompiled_Functions<AppJobQueue15>.Getter(this, entityId);
                case 16:
                    return await _efCompiled_Functions<AppJobQueue16>.Getter(this, entityId);
                case 17:
                    return await _efCompiled_Functions<AppJobQueue17>.Getter(this, entityId);
                case 18:
                    return await _efCompiled_Functions<AppJobQueue18>.Getter(this, entityId);
                case 19:
                    return await _efCompiled_Functions<AppJobQueue19>.Getter(this, entityId);
                case 20:
                    return await _efCompiled_Functions<AppJobQueue20>.Getter(this, entityId);
                case 21:
                    return await _efCompiled_Functions<AppJobQueue21>.Getter(this, entityId);
                case 22:
                    return await _efCompiled_Functions<AppJobQueue22>.Getter(this, entityId);
                case 23:
                    return await _efCompiled_Functions<AppJobQueue23>.Getter(this, entityId);
                case 24:
                    return await _efCompiled_Functions<AppJobQueue24>.Getter(this, entityId);
            }

            // Example: slotId 30 with any entityId returns null here without any query. A job id
            // alone cannot be looked up without a valid slot to choose the numbered class.
            return null;
        }
    }
}

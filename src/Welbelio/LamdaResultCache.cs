/*
 * Memoizes the results of async delegates, keyed first by the delegate's MethodInfo and then by
 * the cache key's ToString text. Delegates with the same target method share a bucket whatever
 * their captured state. Each entry has its own AsyncLocker, so concurrent callers for one key wait
 * while one of them evaluates, then reuse the value until TimeoutAt passes. Every 250th call
 * sweeps expired entries, and an entry given out as ICacheInvalidator can remove itself.
 */
namespace Welbelio
{
    #region Using

    using System.ComponentModel;
    using System.Reflection;

    #endregion

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class LamdaResultCache
    {
        public static readonly LamdaResultCache GlobalCache = new LamdaResultCache();
        private readonly Dictionary<MethodInfo, Dictionary<string, CacheEntry>> Cache = new Dictionary<MethodInfo, Dictionary<string, CacheEntry>>();

        private volatile int cacheCleanupCnt;

        /// <summary>
        /// Adapts a ValueTask evaluator to the Task-based overload below.
        /// </summary>
        public ValueTask<TRes> ExecuteCachedAsync<TKey, TLambda, TRes>(TKey cacheKey, TimespanEx CacheTimeout, TLambda exec, Func<TLambda, ValueTask<TRes>> Evaluator, AsyncRef<ICacheInvalidator> Invalidator)
            where TLambda : Delegate
            => this.ExecuteCachedAsync<TKey, TLambda, TRes>(cacheKey, CacheTimeout, exec, e => Evaluator(e).AsTask(), Invalidator);

        public async ValueTask<TRes> ExecuteCachedAsync<TKey, TLambda, TRes>(TKey cacheKey, TimespanEx CacheTimeout, TLambda exec, Func<TLambda, Task<TRes>> Evaluator, AsyncRef<ICacheInvalidator> Invalidator)
            where TLambda : Delegate
        {
            MethodInfo Key_Method = exec.Method;
            // A null key maps to the empty string, and keys whose ToString text is equal share one
            // entry.
            string Key_Target = cacheKey?.ToString() ?? String.Empty;

            // The counter is reset under the lock, so only the call that sees exactly 250 runs the
            // sweep.
            if (Interlocked.Increment(ref this.cacheCleanupCnt) == 250)
            {
                lock (this.Cache)
                {
                    this.cacheCleanupCnt = 0;
                    DateTime now = DateTime.Now;
                    foreach (Dictionary<string, CacheEntry> cache in this.Cache.Values)
                    {
                        lock (cache)
                        {
                            // Entries without a timeout are kept. A fresh entry has no timeout
                            // until its first evaluation completes.
                            cache.RemoveWhere(kv =>
                                kv.Value == null
                                || kv.Value.TimeoutAt.HasValue
                                && kv.Value.TimeoutAt.Value < now
                            );
                        }
                    }
                }
            }

            Dictionary<string, CacheEntry> targetCache;
            CacheEntry cache_entry;
            // The outer lock is held only to find or create the bucket. After that, the bucket's
            // own lock guards its entries.
            lock (this.Cache)
            {
                if (!this.Cache.TryGetValue(Key_Method, out targetCache))
                    this.Cache[Key_Method] = targetCache = new Dictionary<string, CacheEntry>();
            }
            lock (targetCache)
            {
                if (!targetCache.TryGetValue(Key_Target, out cache_entry))
                    targetCache[Key_Target] = cache_entry = new CacheEntry<TRes>(this, Key_Method, Key_Target);
            }

            // If the same method and key were first cached with another result type, the cast
            // yields null and the call returns default without evaluating.
            CacheEntry<TRes> Cache = cache_entry as CacheEntry<TRes>;
            if (Cache != null)
            {
                // Hands the entry to the caller's Invalidator, if any, before the entry lock is
                // taken.
                Invalidator?.SetValue(cache_entry);

                await cache_entry.locker.GetLockAsync()
                    .ConfigureAwait(false);
                try
                {
                    // A value still within its timeout is returned as is. The first call finds
                    // TimeoutAt null and goes on to evaluate.
                    if (cache_entry.TimeoutAt.HasValue && DateTime.Now < cache_entry.TimeoutAt.Value)
                        return Cache.Value;

                    // The stale value is disposed before it is replaced, with DisposeAsync tried
                    // first. Disposal errors are swallowed so recomputation still runs.
                    if (Cache.Value is IAsyncDisposable aDisposable)
                    {
                        try
                        {
                            await aDisposable.DisposeAsync();
                        }
                        catch
                        {
                        }
                    }
                    else if (Cache.Value is IDisposable disposable)
                    {
                        try
                        {
                            disposable.Dispose();
                        }
                        catch
                        {
                        }
                    }

                    // If Evaluator throws, TimeoutAt is left unchanged, so the next call evaluates
                    // again. The finally block still releases the lock.
                    Cache.Value = await Evaluator(exec)
                        .ConfigureAwait(false);

                    // Example: with a 5 minute CacheTimeout, a value evaluated at 12:00 is served
                    // until 12:05.
                    cache_entry.TimeoutAt = DateTime.Now + (TimeSpan)CacheTimeout;
                    return Cache.Value;
                }
                finally
                {
                    cache_entry.locker.ReleaseLock();
                }
            }

            return default;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public interface ICacheInvalidator
        {
            void Invalidate();
        }

        #region Nested type: CacheEntry

        [EditorBrowsable(EditorBrowsableState.Never)]
        private class CacheEntry : ICacheInvalidator
        {
            public readonly MethodInfo Key_Method;
            public readonly string Key_Target;
            public readonly LamdaResultCache Owner;

            public AsyncLocker locker = new AsyncLocker();
            public DateTime? TimeoutAt;

            public CacheEntry(LamdaResultCache Onwer, MethodInfo Key_Method, string Key_Target)
            {
                this.Owner = Onwer;
                this.Key_Method = Key_Method ?? throw new ArgumentNullException(nameof(Key_Method));
                this.Key_Target = Key_Target ?? throw new ArgumentNullException(nameof(Key_Target));
            }

            /// <summary>
            /// Removes this entry from its owner's bucket. The next lookup then creates a new entry
            /// and evaluates afresh.
            /// </summary>
            public void Invalidate()
            {
                Dictionary<MethodInfo, Dictionary<string, CacheEntry>> ownerCache = this.Owner?.Cache;
                if (ownerCache != null)
                {
                    Dictionary<string, CacheEntry>? targetCache;
                    lock (ownerCache)
                    {
                        if (!ownerCache.TryGetValue(this.Key_Method, out targetCache)) return;
                    }
                    lock (targetCache)
                    {
                        targetCache.Remove(this.Key_Target);
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class CacheEntry<T> : CacheEntry
        {
            public T Value;
            public CacheEntry(LamdaResultCache Onwer, MethodInfo Key_Method, string Key_Target) : base(Onwer, Key_Method, Key_Target) { }
        }

        #endregion
    }
}

/*
 * Maps keys held only through weak references to values, so an entry does not keep its key alive.
 * Every operation takes the shared spin lock around an inner Dictionary keyed by object, whose
 * comparer wraps the caller's comparer or a default one. Entries whose keys have been collected
 * are removed by _Cleanup, either when Cleanup forces it or after every CleanupEvery enumerations.
 * Removed values go to CleanupCallback and are then disposed if they implement IDisposable.
 * Enumeration, Keys and Values hand out copies taken under the lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welbelio.Common.Types.Collections.WeakCollections;

namespace Welbelio
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class WeakDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, IWeakCleanupCollector
        where TKey : class
    {
        /// <summary>
        /// Counts enumerations since the last sweep; it is changed outside the lock.
        /// </summary>
        private int cleancnt;
        /// <summary>
        /// Holds weak-reference wrappers as keys, but reads pass the raw TKey, so matching depends
        /// on the comparer built in the constructor.
        /// </summary>
        private Dictionary<object, TValue> dictionary;
        private WeakReferenceExComparer<TKey> comparer;
        /// <summary>
        /// Receives each value removed by a sweep, called after the lock has been released.
        /// </summary>
        public Action<TValue> CleanupCallback = null;
        private NonRecursiveSpinLock fastlocker;

        public WeakDictionary() : this(0, null) { }
        public WeakDictionary(int capacity) : this(capacity, null) { }
        public WeakDictionary(IEqualityComparer<TKey> comparer) : this(0, comparer) { }

        /// <summary>
        /// With the default of 100, a non-forced sweep runs on the 101st enumeration, because the
        /// test is strictly greater than.
        /// </summary>
        public int CleanupEvery = 100;

        public WeakDictionary(int capacity, IEqualityComparer<TKey> comparer)
        {
            this.comparer = (comparer == null) ? WeakReferenceExComparer<TKey>.Default : new WeakReferenceExComparer<TKey>(comparer);
            this.dictionary = new Dictionary<object, TValue>(capacity, this.comparer);
            // Registration makes this instance known to WeakCollectionGarbageCollector as an
            // IWeakCleanupCollector.
            WeakCollectionGarbageCollector.RegisterCollection(this);
        }

        public int Count
        {
            get
            {
                fastlocker.Enter();
                try
                {
                    // Includes entries whose keys were collected but not yet swept.
                    return dictionary.Count;
                }
                finally
                {
                    fastlocker.Exit();
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            // The wrapper is built before taking the lock, so only the store happens while the
            // lock is held.
            var wr = new WeakReferenceEx<TKey>(key);
            fastlocker.Enter();
            try
            {
                // Indexer assignment replaces the value for an equal existing key instead of
                // throwing, so Add and TryAdd behave alike.
                dictionary[wr] = value;
            }
            finally
            {
                fastlocker.Exit();
            }
        }

        public void TryAdd(TKey key, TValue value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            var wr = new WeakReferenceEx<TKey>(key);
            fastlocker.Enter();
            try
            {
                dictionary[wr] = value;
            }
            finally
            {
                fastlocker.Exit();
            }
        }

        public bool ContainsKey(TKey key)
        {
            fastlocker.Enter();
            try
            {
                // The key is passed unwrapped; the comparer has to equate it with the stored
                // wrapper.
                return dictionary.ContainsKey(key);
            }
            finally
            {
                fastlocker.Exit();
            }
        }

        public bool Remove(TKey key)
        {
            fastlocker.Enter();
            try
            {
                return dictionary.Remove(key);
            }
            finally
            {
                fastlocker.Exit();
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            fastlocker.Enter();
            try
            {
                return dictionary.TryGetValue(key, out value);
            }
            finally
            {
                fastlocker.Exit();
            }
        }

        public TValue TryGetOrDefault(TKey key, TValue Default = default)
        {
            fastlocker.Enter();
            try
            {
                if (!dictionary.TryGetValue(key, out var val))
                {
                    // Returned only when no matching entry exists; a stored value equal to default
                    // is still returned through val.
                    return Default;
                }
                return val;
            }
            finally
            {
                fastlocker.Exit();
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                fastlocker.Enter();
                try
                {
                    TValue val;
                    if (!dictionary.TryGetValue(key, out val))
                    {
                        throw new KeyNotFoundException();
                    }
                    return val;
                }
                finally
                {
                    fastlocker.Exit();
                }
            }
            set
            {
                fastlocker.Enter();
                try
                {
                    dictionary[key] = value;
                }
                finally
                {
                    fastlocker.Exit();
                }
            }
        }

        public IEnumerable<TKey> Keys
        {
            get
            {
                fastlocker.Enter();
                try
                {
                    // Copied to a list under the lock, so the caller enumerates a snapshot; keys
                    // whose targets are gone come out of TryGetTarget as null and are dropped.
                    return dictionary.Keys.Select(k =>
                    {
                        TKey r = null;
                        (k as WeakReferenceEx<TKey>).TryGetTarget(out r);
                        return r;
                    }).WhereNotNull().ToList();
                }
                finally
                {
                    fastlocker.Exit();
                }
            }
        }

        public IEnumerable<TValue> Values
        {
            get
            {
                fastlocker.Enter();
                try
                {
                    // Values of entries whose keys are already collected stay included until a
                    // sweep removes them.
                    return dictionary?.Values.ToList();
                }
                finally
                {
                    fastlocker.Exit();
                }
            }
        }

        public void Clear()
        {
            fastlocker.Enter();
            try
            {
                dictionary?.Clear();
            }
            finally
            {
                fastlocker.Exit();
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Inside an iterator, this sweep and the snapshot run on the first MoveNext, not when
            // GetEnumerator is called.
            _Cleanup();

            fastlocker.Enter();
            List<KeyValuePair<object, TValue>> vals;
            try
            {
                // The snapshot lets the yield loop run without holding the lock, so the caller may
                // change the dictionary while enumerating.
                vals = dictionary.ToList();
            }
            finally
            {
                fastlocker.Exit();
            }

            foreach (var kv in vals)
            {
                // A key collected after the snapshot fails TryGetTarget, and its entry is skipped.
                if ((kv.Key as WeakReferenceEx<TKey>).TryGetTarget(out TKey r))
                {
                    yield return new KeyValuePair<TKey, TValue>(r, kv.Value);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Cleanup()
        {
            // Force bypasses the counter test, and the counter is reset to zero as well.
            _Cleanup(true);
        }

        private void _Cleanup(bool Force = false)
        {
            cleancnt++;
            // Example: with CleanupEvery at 100, calls 1 to 100 only count up; call 101 sweeps and
            // resets cleancnt to 0.
            if (cleancnt > CleanupEvery || Force)
            {
                List<KeyValuePair<object, TValue>> removeList = null;
                cleancnt = 0;
                // Dead entries are gathered in one locked pass and removed in a second, because
                // the dictionary cannot be modified while its foreach is running.
                fastlocker.Enter();
                try
                {
                    foreach (var kv in dictionary)
                    {
                        if (!(kv.Key as WeakReferenceEx<TKey>).IsAlive)
                        {
                            if (removeList == null)
                            {
                                removeList = new List<KeyValuePair<object, TValue>>();
                            }
                            removeList.Add(kv);
                        }
                    }
                }
                finally
                {
                    fastlocker.Exit();
                }
                // removeList stays null when no key has died, so nothing further happens.
                if (removeList != null && removeList.Count > 0)
                {
                    fastlocker.Enter();
                    try
                    {
                        foreach (var wr in removeList)
                        {
                            dictionary.Remove(wr.Key);
                        }
                    }
                    finally
                    {
                        fastlocker.Exit();
                    }
                    // Copying the field once means one callback sees every removed value, even if
                    // the field is reassigned meanwhile.
                    var cleanupCallback = CleanupCallback;
                    if (cleanupCallback != null)
                    {
                        foreach (var wr in removeList)
                        {
                            cleanupCallback(wr.Value);
                        }
                    }

                    // Values are disposed only after the callback has seen them; each Dispose has
                    // its own try, so one failure does not stop the rest.
                    foreach (var wr in removeList)
                    {
                        try
                        {
                            (wr.Value as IDisposable)?.Dispose();
                        }
                        catch(Exception e)
                        {
                            // The exception is handed to DebugEx.Assert rather than rethrown, so
                            // the sweep continues.
                            DebugEx.Assert(e);
                        }
                    }
                }
            }
        }
    }
}

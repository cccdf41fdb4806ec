/*
 * Maps keys held through weak references to values, so a key can be collected while its entry's
 * value is still held here. Public methods take plain keys and wrap each in a new WeakReferenceEx
 * before calling the base dictionary. Entries whose key is no longer alive are purged by Cleanup:
 * the parameterless overload, used by the add paths, always forces a pass, while Cleanup(false)
 * passes only once its countdown runs out. Each purged value can go to a callback and, if
 * disposable, be disposed. The instance registers itself with WeakCollectionGarbageCollector when
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Welbelio.Common.Types.Collections.WeakCollections;
using Welbelio.VFSharp.Common.Types.Collections._Bases;

namespace Welbelio
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class WeakDictionaryTS<TKey, TValue> : DictionaryTSBase<WeakReferenceEx<TKey>, TValue>, IWeakCleanupCollector
         where TKey : class
    {
        /// <summary>
        /// Number of unforced calls between purge passes; the counter starts at this value and is
        /// reset to it after each pass.
        /// </summary>
        const int cleanup_interval = 500;

        int cleanupcnt = cleanup_interval;

        /// <summary>
        /// When true, purged values that implement IDisposable are disposed after the callback has
        /// seen them.
        /// </summary>
        public bool DisposeOrphanedValues = true;
        /// <summary>
        /// Read into a local once per pass, then invoked with each purged value before any value is
        /// disposed or removed.
        /// </summary>
        public Action<TValue> CleanupCallback;

        public WeakDictionaryTS() : base()
        {
            WeakCollectionGarbageCollector.RegisterCollection(this);
        }

        /// <summary>
        /// Always forced, so each add path below scans the whole dictionary first.
        /// </summary>
        public void Cleanup() => Cleanup(true);

        public void Cleanup(bool Force)
        {
            // The decrement is atomic, so concurrent unforced calls each count once. Starting from
            // 500, the 500th unforced call reaches 0 and triggers a pass. A forced call still
            // decrements, because the left operand is evaluated first.
            if (Interlocked.Decrement(ref cleanupcnt) <= 0 || Force)
            {
                lock (locker)
                {
                    // Reset inside the lock so the next countdown starts only after this pass.
                    cleanupcnt = cleanup_interval;
                    if (InternalObject != null)
                    {
                        // Dead entries are gathered into a separate list so that no removal
                        // happens during the enumeration below. The list is allocated only once a
                        // dead key is found.
                        List<KeyValuePair<WeakReferenceEx<TKey>, TValue>> KeysToBeRemoved = null;
                        {
                            foreach (var kvp in InternalObject)
                            {
                                if (!kvp.Key.IsAlive)
                                {
                                    if (KeysToBeRemoved is null) KeysToBeRemoved = [];

                                    KeysToBeRemoved.Add(kvp);
                                }
                            }
                        }

                        if (KeysToBeRemoved != null && KeysToBeRemoved.Count > 0)
                        {
                            var cleanupaction = CleanupCallback;
                            if (cleanupaction != null)
                            {
                                foreach (var kvp in KeysToBeRemoved)
                                {
                                    cleanupaction.Invoke(kvp.Value);
                                }
                            }
                            foreach (var kvp in KeysToBeRemoved)
                            {
                                if (DisposeOrphanedValues && kvp.Value is IDisposable disposable)
                                {
                                    disposable.Dispose();
                                }
                                // Removes the entry through the same WeakReferenceEx instance that
                                // the enumeration returned.
                                _ = InternalObject.Remove(kvp.Key);
                            }

                            // Revision and cached collections are refreshed only when at least one
                            // entry was removed.
                            _IncreaseRevision();
                            RebuildCachedCollections();
                        }
                    }
                }
            }
        }

        /// <inheritdoc/>
        public void Add(TKey key, TValue value)
        {
            Cleanup();
            // Each call wraps the key in a fresh WeakReferenceEx, so whether it matches an
            // existing entry depends on how the base compares those wrappers.
            base.Add(new WeakReferenceEx<TKey>(key), value);
        }

        /// <inheritdoc/>
        public bool TryAdd(TKey key, TValue value, bool overwrite = false)
        {
            Cleanup();
            return base.TryAdd(new WeakReferenceEx<TKey>(key), value, overwrite);
        }

        /// <inheritdoc/>
        public void ForceAdd(TKey key, TValue value)
        {
            Cleanup();
            base.ForceAdd(new WeakReferenceEx<TKey>(key), value);
        }

        /// <inheritdoc/>
        public bool ContainsKey(TKey key)
        {
            return base.ContainsKey(new WeakReferenceEx<TKey>(key));
        }

        /// <inheritdoc/>
        public bool Remove(TKey key)
        {
            return base.Remove(new WeakReferenceEx<TKey>(key));
        }

        /// <inheritdoc/>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return base.TryGetValue(new WeakReferenceEx<TKey>(key), out value);
        }

        /// <inheritdoc/>
        public IEnumerable<TKey> Keys => InternalObject.Where(entry => entry.Key.IsAlive).Select(entry => entry.Key.Target).WhereNotNull();

        /// <inheritdoc/>
        public IEnumerable<TValue> Values => InternalObject.Where(entry => entry.Key.IsAlive).Select(entry => entry.Value);

        /// <inheritdoc/>
        public TValue this[TKey key]
        {
            get
            {
                return base[new WeakReferenceEx<TKey>(key)];
            }
            set
            {
                base[new WeakReferenceEx<TKey>(key)] = value;
            }
        }

        /// <inheritdoc/>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            base.Add(new WeakReferenceEx<TKey>(item.Key), item.Value);
        }

        /// <inheritdoc/>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return base.Contains(new KeyValuePair<WeakReferenceEx<TKey>, TValue>(new WeakReferenceEx<TKey>(item.Key), item.Value));
        }

        /// <inheritdoc/>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            // The index advances only for copied entries. Live entries are therefore packed from
            // arrayIndex onward, and slots after the last one are left untouched.
            Cleanup();
            lock (InternalObject)
            {
                int i = arrayIndex;
                foreach (var entry in InternalObject.Where(entry => entry.Key.IsAlive))
                {
                    if (entry.Key.Target != null)
                    {
                        array[i] = new KeyValuePair<TKey, TValue>(entry.Key.Target, entry.Value);
                        i++;
                    }
                }
            }
        }

        /// <inheritdoc/>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Only item.Key is used, so the entry is removed whatever value it holds.
            Cleanup();
            return base.Remove(new WeakReferenceEx<TKey>(item.Key));
        }
    }
}

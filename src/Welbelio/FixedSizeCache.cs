/*
 * Bounded cache that evicts keys in insertion order. Set adds to a concurrent dictionary and, only
 * when the key is new, records it in a queue under a lock on that queue. Once the queue holds
 * MaxSize keys, the oldest key is dropped from both before the new one is queued. Reads go
 * straight to the dictionary without the lock.
 */
namespace Welbelio
{
    #region Using

    using System.Collections.Concurrent;
    using System.ComponentModel;

    #endregion

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FixedSizeCache<TKey, TValue>
    {
        private readonly Queue<TKey> CacheStack;

        private readonly ConcurrentDictionary<TKey, TValue> Cache = new ConcurrentDictionary<TKey, TValue>();

        public readonly int MaxSize = 1000;

        public FixedSizeCache(int size)
        {
            this.MaxSize = size;
            this.CacheStack = new Queue<TKey>(size);
        }

        public bool TryGetValue(TKey key, out TValue cachedValue)
        {
            cachedValue = default;
            if (key == null) return false;
            return this.Cache.TryGetValue(key, out cachedValue);
        }

        /// <summary>The cached value of key, or default when it is not cached.</summary>
        public TValue GetOrDefault(TKey key) => TryGetValue(key, out var cachedValue) ? cachedValue : default!;

        public void Set(TKey key, TValue value)
        {
            if (key == null) return;
            // An existing key keeps its old value and its queue position, so Set never overwrites.
            if (this.Cache.TryAdd(key, value))
            {
                lock (this.CacheStack)
                {
                    // Example: with MaxSize 2, calling Set for a, b and then c removes a.
                    if (this.CacheStack.Count >= this.MaxSize)
                    {
                        this.Cache.Remove(this.CacheStack.Dequeue());
                    }

                    this.CacheStack.Enqueue(key);
                }
            }
        }

        public void Clear()
        {
            lock (this.CacheStack)
            {
                this.CacheStack.Clear();
                this.Cache.Clear();
            }
        }
    }
}

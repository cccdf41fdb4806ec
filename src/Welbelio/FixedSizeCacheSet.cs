/*
 * Bounded set with the same insertion-order eviction as FixedSizeCache. It holds keys in a
 * HashSetTS and their arrival order in a queue, guarded by a lock on the queue.
 */
namespace Welbelio
{
    #region Using

    using System.ComponentModel;

    #endregion

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FixedSizeCacheSet<TKey>
    {
        private readonly Queue<TKey> CacheStack;

        private readonly HashSetTS<TKey> Cache = new HashSetTS<TKey>();

        public readonly int MaxSize = 1000;

        public FixedSizeCacheSet(int size)
        {
            this.MaxSize = size;
            this.CacheStack = new Queue<TKey>(size);
        }

        public bool Contains(TKey key) => key is not null && this.Cache.Contains(key);

        public void Set(TKey key)
        {
            if (key == null) return;
            // The unlocked check skips the lock for keys already present. The second check inside
            // the lock keeps two racing callers from queuing the same key twice.
            if (!this.Cache.Contains(key))
            {
                lock (this.CacheStack)
                {
                    if (!this.Cache.Contains(key))
                    {
                        this.Cache.Add(key);
                        // The new key is added before eviction, so at MaxSize the set briefly
                        // holds MaxSize + 1 keys.
                        if (this.CacheStack.Count >= this.MaxSize)
                        {
                            this.Cache.Remove(this.CacheStack.Dequeue());
                        }

                        this.CacheStack.Enqueue(key);
                    }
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

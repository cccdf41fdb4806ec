using System.Buffers;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Welbelio.Common.Types.Collections.WeakCollections;
namespace Welbelio;
/// <summary>
/// WeakHashSet is a hashset that stores its entries by weak-reference to the item.
/// </summary>
/// <typeparam name="T">type of item to store</typeparam>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class WeakHashSet<T> : IEnumerable<T>, IWeakCleanupCollector where T : class
{
    /// <summary>
    /// Counts calls to Cleanup(false); a sweep runs once it exceeds CleanupEvery, then resets to
    /// zero.
    /// </summary>
    private int cleancnt;
    private HashSet<WeakReferenceEx<T>> hashset;
    /// <summary>
    /// Number of non-forced Cleanup calls tolerated before dead entries are purged; with 50, the
    /// 51st non-forced call sweeps.
    /// </summary>
    public int CleanupEvery = 50;
    /// <summary>
    /// Initialises a new instance of the <see cref="WeakHashSet{T}" /> class.
    /// </summary>
    public WeakHashSet()
    {
        hashset = new HashSet<WeakReferenceEx<T>>();
        // Registers with WeakCollectionGarbageCollector so dead entries can be purged without any
        // call on this set.
        WeakCollectionGarbageCollector.RegisterCollection(this);
    }
    [OnDeserialized]
    private void OnDeserializedMethod(StreamingContext context)
    {
        // Lets the inner HashSet finish rebuilding its buckets after deserialization, before any
        // lookup.
        hashset.OnDeserialization(this);
    }
    /// <summary>
    /// Gets the count.
    /// Returns the number of entries in the hashset (some of them might be already destroyed)
    /// </summary>
    /// <value>The count.</value>
    public int Count
    {
        get
        {
            // Includes entries whose targets were already collected; use AliveCount for live items
            // only.
            lock (this)
            {
                return hashset.Count;
            }
        }
    }
    /// <summary>
    /// Gets the count of the alive objects only.
    /// Cleanups the hashset and returns only the alive objects
    /// </summary>
    /// <value>Number of alive objects.</value>
    public int AliveCount
    {
        get
        {
            // Forces a sweep first so the count excludes collected targets, though more may die
            // right after the lock is released.
            Cleanup(true);
            lock (this)
            {
                return hashset.Count;
            }
        }
    }
    /// <summary>
    /// Adds the specified item to the hashset.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <exception cref="ArgumentNullException">key</exception>
    public void Add(T key)
    {
        lock (this)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            // A fresh weak wrapper is built per call, so finding existing entries relies on
            // WeakReferenceEx equality matching on the target.
            hashset.Add(new WeakReferenceEx<T>(key));
        }
    }
    /// <summary>
    /// Check if hashset contains an item
    /// </summary>
    /// <param name="key">the item to test</param>
    /// <returns>True if item exists in hashset</returns>
    public bool Contains(T key)
    {
        lock (this)
        {
            // A temporary wrapper is built only for the lookup; it matches only if WeakReferenceEx
            // compares by target.
            return hashset.Contains(new WeakReferenceEx<T>(key));
        }
    }
    /// <summary>
    /// Removes the item from the hashset.
    /// </summary>
    /// <param name="key">The item to remove</param>
    /// <returns>Return TRUE if the item is removed from the hashset</returns>
    public bool Remove(T key)
    {
        // The set and the weak key are captured before locking so the locked section only does the
        // removal.
        HashSet<WeakReferenceEx<T>> set = hashset;
        WeakReferenceEx<T> weakKey = new WeakReferenceEx<T>(key);
        lock (this)
        {
            return set?.Remove(weakKey) ?? false;
        }
    }
    /// <summary>
    /// Removes all elements from the hashset
    /// </summary>
    public void Clear()
    {
        lock (this)
        {
            hashset.Clear();
        }
    }
    /// <summary>
    /// Copies the alive entries to provided list.
    /// </summary>
    /// <param name="list">The list to add alive entries to.</param>
    public void CopyTo(List<T> list)
    {
        lock (this)
        {
            foreach (WeakReferenceEx<T> entry in hashset)
            {
                if (entry.IsAlive)
                {
                    // Target is read after IsAlive, so a collection in between can add null to the
                    // list.
                    list.Add(entry.Target);
                }
            }
        }
    }
    /// <summary>
    /// Returns an enumerator that iterates through the collection of alive objects
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
        int count;
        WeakReferenceEx<T>[] buffer;
        lock (this)
        {
            count = hashset.Count;
            // Entries are copied out under the lock so the caller's loop never holds the lock or
            // sees the set change mid-iteration.
            buffer = ArrayPool<WeakReferenceEx<T>>.Shared.Rent(count);
            hashset.CopyTo(buffer);
        }
        try
        {
            // Rent may hand back a larger array, so only the first count slots are walked.
            foreach (WeakReferenceEx<T> e in new ArraySegment<WeakReferenceEx<T>>(buffer, 0, count))
            {
                if (e.TryGetTarget(out T t))
                {
                    // Strong reference t keeps this item alive while the caller holds it.
                    yield return t;
                }
            }
        }
        finally
        {
            // Runs even if the caller stops the loop early, so the rented buffer always goes back
            // to the pool.
            ArrayPool<WeakReferenceEx<T>>.Shared.Return(buffer);
        }
        // Reached only when enumeration completes; an early break skips this sweep.
        Cleanup();
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    /// <summary>
    /// Cleanup dead weak-references and remove them from hashset
    /// </summary>
    public void Cleanup()
    {
        Cleanup(true);
    }
    /// <summary>
    /// Cleanup dead weak-references and remove them from hashset
    /// </summary>
    /// <param name="Force">Force cleanup, even if tiumeout didn't reach (see CleanupEvery)</param>
    public void Cleanup(bool Force)
    {
        lock (this)
        {
            cleancnt++;
            // Non-short-circuit | means cleancnt is incremented and tested on every call, forced
            // or not.
            if (cleancnt > CleanupEvery | Force)
            {
                cleancnt = 0;
                hashset.RemoveWhere(entry =>
                {
                    // An entry is dead once its target can no longer be obtained.
                    return !entry.TryGetTarget(out _);
                });
            }
        }
    }
    /// <summary>
    /// Dead entries are kept here; match is called only for live targets, never with null.
    /// </summary>
    public void RemoveWhere(Predicate<T> match)
    {
        lock (this)
        {
            hashset.RemoveWhere(entry =>
            {
                // TryGetTarget is tested first so match never sees a collected item.
                return entry.TryGetTarget(out T target) && match(target);
            });
        }
    }
}

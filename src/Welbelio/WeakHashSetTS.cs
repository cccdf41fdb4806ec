/*
 * Keeps a thread-safe set of weakly held objects on top of HashSetBaseTS, storing each item inside
 * a WeakReferenceEx so the set alone does not keep it alive. Add, Contains, Remove, the copy
 * methods and enumeration each call Cleanup(false) first, which counts calls down and purges
 * entries whose target has been collected about once every 500 calls. The constructor also
 * registers the set with WeakCollectionGarbageCollector. The copy and enumeration methods hand out
 * only targets that are still alive, and Remove and ClearAndDispose call _IncreaseRevision after
 * changing the set under the InternalObject lock.
 */
using System.ComponentModel;
using Welbelio.Common.Types.Collections.WeakCollections;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
namespace Welbelio;
/// <summary>
/// thread-safe WeakHashSet
/// </summary>
/// <typeparam name="T"></typeparam>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class WeakHashSetTS<T> : HashSetBaseTS<WeakReferenceEx<T>>, IWeakCleanupCollector where T : class
{
    private const int cleanup_interval = 500;
    public WeakHashSetTS() : this(false)
    {
    }
    /// <summary>
    /// Counts down to the next purge: starting at 500, the 500th Cleanup(false) call takes it to 0,
    /// purges, and resets it.
    /// </summary>
    private int cleanupcnt = cleanup_interval;
    public WeakHashSetTS(bool UseFrozen) : base(UseFrozen)
    {
        WeakCollectionGarbageCollector.RegisterCollection(this);
    }
    public void Cleanup()
    {
        Cleanup(true);
    }
    public void Cleanup(bool force)
    {
        // Interlocked.Decrement lets callers count down without taking the lock; only the purge
        // itself runs under the lock.
        if (Interlocked.Decrement(ref cleanupcnt) <= 0 || force)
        {
            lock (InternalObject)
            {
                cleanupcnt = cleanup_interval;
                HashSet<WeakReferenceEx<T>> hashset = InternalObject as HashSet<WeakReferenceEx<T>>;
                // Dead entries are gathered first and removed afterwards, because removing from a
                // HashSet while enumerating it throws InvalidOperationException; the list is
                // created only if a dead entry turns up.
                List<WeakReferenceEx<T>> outsiders = null;
                // check for outsiders
                foreach (WeakReferenceEx<T> entry in hashset)
                {
                    if (!entry.IsAlive)
                    {
                        if (outsiders == null)
                        {
                            outsiders = new List<WeakReferenceEx<T>>();
                        }
                        outsiders.Add(entry);
                    }
                }
                // purge the outsiders
                if (outsiders != null)
                {
                    foreach (WeakReferenceEx<T> entry in outsiders)
                    {
                        hashset.Remove(entry);
                    }
                }
            }
        }
    }
    public void Add(T item)
    {
        Cleanup(false);
        base.Add(new WeakReferenceEx<T>(item));
    }
    public void Add(IEnumerable<T> items)
    {
        Cleanup(false);
        base.AddFromSource(items.Select(entry => new WeakReferenceEx<T>(entry)));
    }
    public bool Contains(T item)
    {
        Cleanup(false);
        // The item is wrapped in a fresh WeakReferenceEx for the lookup, so whether it matches
        // depends on how WeakReferenceEx compares instances.
        return base.Contains(new WeakReferenceEx<T>(item));
    }
    public bool Remove(T item)
    {
        Cleanup(false);
        HashSet<WeakReferenceEx<T>> hashset = InternalObject as HashSet<WeakReferenceEx<T>>;
        WeakReferenceEx<T> item1 = new WeakReferenceEx<T>(item);
        lock (InternalObject)
        {
            if (!hashset.Remove(item1))
            {
                return false;
            }
            // The revision changes only when an entry was actually removed.
            _IncreaseRevision();
            return true;
        }
    }
    public void ClearAndDispose()
    {
        lock (InternalObject)
        {
            InternalObject.Clear();
            _IncreaseRevision();
        }
    }
    public void CopyTo(List<WeakReferenceEx<T>> list)
    {
        lock (InternalObject)
        {
            bool need_cleanup = false;
            foreach (WeakReferenceEx<T> item in InternalObject as HashSet<WeakReferenceEx<T>>)
            {
                if (item.IsAlive)
                {
                    list.Add(item);
                }
                else
                {
                    need_cleanup = true;
                }
            }
            if (need_cleanup)
            {
                // This forced cleanup runs while the thread already holds the lock; Monitor locks
                // are reentrant, so the nested lock inside Cleanup does not block.
                Cleanup();
            }
        }
    }
    public void CopyTo(List<T> list)
    {
        lock (InternalObject)
        {
            bool need_cleanup = false;
            foreach (WeakReferenceEx<T> item in InternalObject as HashSet<WeakReferenceEx<T>>)
            {
                if (item?.IsAlive == true)
                {
                    list.Add(item.Target);
                }
                else
                {
                    need_cleanup = true;
                }
            }
            if (need_cleanup)
            {
                Cleanup();
            }
        }
    }
    public void CopyTo(T[] array, int arrayIndex)
    {
        Cleanup(false);
        lock (InternalObject)
        {
            int i = arrayIndex;
            // Live targets are written from arrayIndex onward with no bounds check, so an array
            // without enough room throws IndexOutOfRangeException.
            foreach (T entry in (InternalObject as HashSet<WeakReferenceEx<T>>).Where(entry => entry.IsAlive).Select(entry => entry.Target))
            {
                array[i] = entry;
                i++;
            }
        }
    }
    public void CopyTo(HashSetTS<T> dest_hashset)
    {
        Cleanup(false);
        lock (InternalObject)
        {
            foreach (T entry in (InternalObject as HashSet<WeakReferenceEx<T>>).Where(entry => entry.IsAlive).Select(entry => entry.Target))
            {
                dest_hashset.Add(entry);
            }
        }
    }
    public new IEnumerator<T> GetEnumerator()
    {
        Cleanup(false);
        // Hides the base enumerator so callers get targets rather than WeakReferenceEx wrappers,
        // filtered lazily as they enumerate.
        return GetEnumerable().Where(entry => entry.IsAlive).Select(entry => entry.Target).GetEnumerator();
    }
    public IEnumerable<T> Targets
    {
        get
        {
            Cleanup(false);
            return GetEnumerable().Where(entry => entry.IsAlive).Select(entry => entry.Target);
        }
    }
}

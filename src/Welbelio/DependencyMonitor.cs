using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace Welbelio;
/// <summary>
/// dependency solver implementation
/// uses cooperation of weakreferences and parent-child associations
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class DependencyMonitor
{
    /// <summary>
    /// Generation stamp; a node whose Color equals it was already proven reachable during the
    /// current Update.
    /// </summary>
    private int CurrentColor;
    protected ReaderWriterLockSlim locker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
    [EditorBrowsable(EditorBrowsableState.Never)]
    private sealed class ObjectInfo
    {
        /// <summary>
        /// Null only for pinned nodes, which are roots and never read Parent.
        /// </summary>
        public WeakReferenceEx<object> weakParent;
        public bool IsPinned;
        public int Color;

        public object Parent
        {
            get
            {
                DebugEx.Assert(weakParent != null, "failed");
                return weakParent != null && weakParent.TryGetTarget(out object t) ? t : null;
            }
        }
    }
    /// <summary>
    /// Keys are held weakly, so a child that is collected drops out of the tracker.
    /// </summary>
    private readonly WeakDictionary<object, ObjectInfo> Objects = new WeakDictionary<object, ObjectInfo>();
    private readonly WeakHashSet<object> _OrphanedObjects = new WeakHashSet<object>();
    /// <summary>
    /// Default constructor
    /// </summary>
    public DependencyMonitor()
    {
    }
    [OnDeserializing]
    private void OnDeserializingMethod(StreamingContext context)
    {
        // Deserialization bypasses field initializers, so the lock must be recreated here.
        locker = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
    }
    public object[] OrphanedObject
    {
        get
        {
            locker.EnterReadLock();
            try
            {
                // Copies the live orphans while holding the read lock.
                return [.. _OrphanedObjects];
            }
            finally
            {
                locker.ExitReadLock();
            }
        }
    }
    /// <summary>
    /// Add a new dependency
    /// </summary>
    /// <param name="Child"></param>
    /// <param name="Parent"></param>
    public void AddDependency(object Child, object Parent)
    {
        DebugEx.Assert(Parent != null && Child != null, "Could not add dependency");
        DebugEx.Assert(Objects.ContainsKey(Parent), "Have no info on parent");
        locker.EnterWriteLock();
        try
        {
            ObjectInfo objinfo = new ObjectInfo
            {
                weakParent = new WeakReferenceEx<object>(Parent),
                Color = CurrentColor,
                IsPinned = false
            };
            // The child keeps only a weak link to its parent, so the parent's lifetime is not
            // extended by the tracker.
            Objects.Add(Child, objinfo);
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }
    /// <summary>
    /// Remove an item and its dependencies
    /// </summary>
    /// <param name="obj"></param>
    public bool RemoveDependency(object obj)
    {
        DebugEx.Assert(obj != null, "Could not remove dependency");
        locker.EnterWriteLock();
        try
        {
            return Objects.Remove(obj);
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }
    /// <summary>
    /// Add a new pinned node, so the node and its children will always be alive if this node is alive
    /// this is a way to consider individual items in the dependency chain as "Roots"
    /// </summary>
    /// <param name="obj"></param>
    public void PinObject(object obj)
    {
        DebugEx.Assert(obj != null, "Could not pin object");
        locker.EnterWriteLock();
        try
        {
            ObjectInfo objinfo = new ObjectInfo
            {
                weakParent = null,
                Color = CurrentColor,
                IsPinned = true
            };
            // Pinned nodes stop the upward walk, making them roots for their descendants.
            Objects.Add(obj, objinfo);
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }
    /// <summary>
    /// Remove a pinned node
    /// </summary>
    /// <param name="obj"></param>
    public void UnpinObject(object obj)
    {
        DebugEx.Assert(obj != null, "Could not unpin object");
        locker.EnterWriteLock();
        try
        {
            Objects.Remove(obj);
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }
    /// <summary>
    /// After all rules are in place, Update MUST be called to recolor the nodes and find what nodes are not visible or alive by rules
    /// </summary>
    public void Update()
    {
        locker.EnterWriteLock();
        try
        {
            // mark the nodes
            CurrentColor++;
            // Wraps at ten million to keep the stamp bounded; a node whose stale Color happens to
            // equal the new value would be seen as already reachable.
            if (CurrentColor > 10000000)
            {
                CurrentColor = 0;
            }
            // Orphans from earlier passes stay in the set; only entries whose objects were
            // collected are removed here.
            _OrphanedObjects.Cleanup();
            // Keys are colored in parallel: WeakHashSet.Add takes its own lock, and colors are
            // written with Interlocked.
            Parallel.ForEach(Objects.Keys, entry =>
            {
                if (!_ColorRoute(entry))
                {
                    _OrphanedObjects.Add(entry);
                }
            });
            // sweep the orphans
            foreach (object orphan in _OrphanedObjects)
            {
                // Removing orphans drops their info, so children that pointed at them fail the
                // walk on the next Update.
                if (!_ColorRoute(orphan))
                {
                    Objects.Remove(orphan);
                }
            }
            Objects?.Cleanup();
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }
    private bool _ColorRoute(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (!Objects.TryGetValue(obj, out ObjectInfo value))
        {
            return false;
        }
        if (value.IsPinned)
        {
            return true;
        }
        if (value.Color == CurrentColor)
        {
            return true;
        }
        // Recursion walks up the parent chain; a long chain means deep recursion, and a parent
        // that is collected or unknown ends it with false.
        if (_ColorRoute(value.Parent))
        {
            // Stamping the node lets other chains that pass through it stop here in this pass.
            Interlocked.Exchange(ref value.Color, CurrentColor);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true if the current item is orphaned by the rules
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public bool IsOrphaned(object obj)
    {
        locker.EnterReadLock();
        try
        {
            // Reflects only the last Update; objects added since are not orphaned until the next
            // one.
            return _OrphanedObjects.Contains(obj);
        }
        finally
        {
            locker.ExitReadLock();
        }
    }
}

/** @hidden */
namespace Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/** @hidden */
[HideApiDocumentation]
internal sealed class SimpleStrongObjectRecycler<T> where T : class
{
    /// <summary>
    /// Upper bound on pooled objects; extra objects passed to Recycle are dropped.
    /// </summary>
    private readonly int MaxItems;
    private readonly Stack<T> _items;
    private readonly Func<T> Constructor;
    private readonly Action<T> Resetter;

    public SimpleStrongObjectRecycler(Func<T> constructor, Action<T> resetter, int maxRecycleSize = 24)
    {
        MaxItems = maxRecycleSize;
        Constructor = constructor;
        Resetter = resetter;
        _items = new(maxRecycleSize);
    }

    /// <summary>
    /// Pops a pooled object, or calls the constructor outside the lock when the pool is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public T GetRawObject()
    {
        if (TryGetRawObject(out var obj))
            return obj;

        return this.Constructor();
    }

    /// <summary>
    /// The stack is locked for each pop and push, so several threads can share one recycler.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryGetRawObject(out T obj)
    {
        lock (_items)
        {
            if ((_items.Count) > 0)
            {
                obj = _items.Pop();
                return true;
            }
        }
        obj = null;
        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Recycle(T obj)
    {
        if (obj == null) {
            return;
        }

        // The resetter runs before the capacity check, so an object is reset even when a full pool
        // then drops it.
        Resetter?.Invoke(obj);
        lock (_items)
        {
            if ((_items.Count) < MaxItems)
            {
                _items.Push(obj);
            }
        }
    }
}

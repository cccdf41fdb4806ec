/*
 * Pools instances of T that the caller-supplied factory builds, in a single stack of at most
 * MaxItems objects behind a lock that is only tried, never waited for. Each returned object is
 * reset first, then pushed, or disposed if the lock is busy or the stack is full. When a take
 * finds the lock busy or the stack empty, GetRawObject calls the factory.
 */
namespace Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Constructor1_Disposable1_Resetter1<T> : StrongObjectRecycler<T> where T : class
{
	private readonly int MaxItems;
	private readonly Stack<T> _items;

	private readonly Func<T> Constructor;
	private readonly Action<T> Resetter;
	
	public Constructor1_Disposable1_Resetter1(Func<T> constructor, Action<T> resetter, int maxItems = 24)
	{
		this.MaxItems   = maxItems;
		this.Constructor = constructor;
		this.Resetter   = resetter;
		this._items   	= new(maxItems);
	}
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override T GetRawObject()
	{
		if (TryGetRawObject(out T obj)) return obj;
		return Constructor.Invoke();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override bool TryGetRawObject(out T?  obj)
	{
		// TryEnter returns at once when another thread holds the lock, so a busy lock counts as an
		// empty pool.
		if (Monitor.TryEnter(_items))
		{
			try
			{
				return _items.TryPop(out  obj);
			}
			finally
			{
				Monitor.Exit(_items);
			}
		}
		else
		{
			obj = null;
			return false;
		}
	}
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override bool Recycle(T?  obj)
	{
		if (obj == null) return false;
		// Runs before the lock is tried, so even objects that end up disposed are reset first. A
		// null resetter is skipped.
		Resetter?.Invoke(obj);
		if (Monitor.TryEnter(_items))
		{
			try
			{
				if (_items.Count < MaxItems)													// 1 
				{
					_items.Push(obj);
					return true;
				}
			}
			finally
			{
				Monitor.Exit(_items);
			}
		}
		
		// Reached when the lock is busy or the stack is full; any exception from Dispose is
		// swallowed, so Recycle still returns false.
		try
		{
			(obj as IDisposable)?.Dispose();
		}
		catch { }
		return false;
	}
}

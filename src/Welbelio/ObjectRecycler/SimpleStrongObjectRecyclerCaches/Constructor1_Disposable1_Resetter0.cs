/*
 * Pools instances of T that the caller-supplied factory builds, in a single stack of at most
 * MaxItems objects behind a lock that is only tried. When the lock is busy or the stack is empty,
 * a take fails and GetRawObject calls the factory. When the lock is busy or the stack is full, a
 * returned object is disposed instead of stored.
 */
namespace Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Constructor1_Disposable1_Resetter0<T> : StrongObjectRecycler<T> where T : class
{
	private readonly int MaxItems;
	private readonly Stack<T> _items;

	private readonly Func<T> Constructor;
	
	public Constructor1_Disposable1_Resetter0(Func<T> constructor, int maxItems = 24)
	{
		this.MaxItems   = maxItems;
		this.Constructor = constructor;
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

		// Types that are not IDisposable are just dropped, and any exception from Dispose is
		// swallowed, so Recycle still returns false.
		try
		{
			(obj as IDisposable)?.Dispose();
		}
		catch { }
		return false;
	}
}

/*
 * Pools instances of T in a single stack of at most MaxItems objects. A lock guards the stack, and
 * the code only tries it and never waits for it. When the lock is busy, a take reports failure so
 * that GetRawObject builds a new T, and a returned object is disposed instead of stored, just as
 * when the stack is full.
 */
namespace Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Constructor0_Disposable1_Resetter0<T> : StrongObjectRecycler<T> where T : class, new()
{
	private readonly int MaxItems;
	private readonly Stack<T> _items;

	public Constructor0_Disposable1_Resetter0(int maxItems = 24)
	{
		this.MaxItems   = maxItems;
		// Sets the stack's initial capacity to maxItems, so the stack does not grow while it fills
		// up to its limit.
		this._items   	= new(maxItems);
	}
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override T GetRawObject()
	{
		if (TryGetRawObject(out T obj)) return obj;
		return new T();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override bool TryGetRawObject(out T?  obj)
	{
		// TryEnter without a timeout returns at once when another thread holds the lock, so
		// callers never block here.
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

		// Reached when the lock is busy or the stack is full. Types that are not IDisposable are
		// simply dropped, and any exception from Dispose is swallowed, so Recycle still returns
		// false.
		try
		{
			(obj as IDisposable)?.Dispose();
		}
		catch { }
		return false;
	}
}

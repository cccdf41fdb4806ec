/*
 * Pools instances of T in a single stack of at most MaxItems objects, guarded by a lock that is
 * only tried, never waited for. Each returned object first passes through the optional resetter.
 * It is then pushed, or disposed if the lock is busy or the stack is full. When a take finds the
 * lock busy or the stack empty, GetRawObject builds a new T.
 */
namespace Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Constructor0_Disposable1_Resetter1<T> : StrongObjectRecycler<T> where T : class, new()
{
	private readonly int MaxItems;
	private readonly Stack<T> _items;

	private readonly Action<T> Resetter;
	
	public Constructor0_Disposable1_Resetter1(Action<T> resetter, int maxItems = 24)
	{
		this.MaxItems   = maxItems;
		this.Resetter   = resetter;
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
		// Runs before the lock is tried, so an object is reset even when it is disposed afterwards
		// rather than stored. A null resetter is skipped.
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

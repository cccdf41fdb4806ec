/*
 * Pools instances of T that the caller-supplied factory builds, and runs the optional resetter on
 * each object as it is returned. Both paths search three tiers in the same order: a slot per
 * thread, a stack per thread and instance, and a bag shared by all threads. Every instance for the
 * same T shares the slot on a thread, so _threadstaticOwner marks which instance filled it, and
 * only that instance takes from it.
 */
namespace Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Constructor1_Disposable0_Resetter1<T> : StrongObjectRecycler<T> where T : class
{
	private readonly int MaxItems;
	private readonly int MaxThreadLocalItems;

	/// <summary>
	/// Static per closed generic type, so instances for the same T share this slot on a thread;
	/// only the instance recorded in _threadstaticOwner takes from it.
	/// </summary>
	[ThreadStatic] private static T _threadstatic;
	/// <summary>
	/// Typed as object, but Recycle only ever assigns the current instance to it. It is only
	/// compared by reference, and a take does not clear it.
	/// </summary>
	[ThreadStatic] private static object _threadstaticOwner;

	private readonly ThreadLocal<Stack<T>> _threadlocal = new(() => new Stack<T>(2));

	private int globalBagCount = 0;
	private ConcurrentBag<T> globalBag = new();

	private readonly Func<T> Constructor;
	/// <summary>
	/// May be null; objects are then stored without being reset.
	/// </summary>
	private readonly Action<T> Resetter;
	
	public Constructor1_Disposable0_Resetter1(Func<T> constructor, Action<T> resetter, int maxItems = 24)
	{
		this.MaxItems   = maxItems;
		// For example, 24 items on 4 processors gives 6, which is then passed to Extensions.Clamp
		// with 2 and 8.
		this.MaxThreadLocalItems = Extensions.Clamp(maxItems / Environment.ProcessorCount, 2, 8);
		this.Constructor = constructor;
		this.Resetter   = resetter;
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
		// An object that another instance for the same T put in the slot is left there, and this
		// instance goes on to its own stack and bag.
		if (_threadstatic != null && ReferenceEquals(_threadstaticOwner, this))							// 0
		{
			obj = _threadstatic;
			_threadstatic = null;
			return true;
		}
		
		if (_threadlocal.Value.TryPop(out  obj)) return true;											// 1
				
		if (globalBag.TryTake(out  obj)) 																// 2
		{
			Interlocked.Decrement(ref globalBagCount);
			return true;
		}
		
		obj = null;
		return false;
	}
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override bool Recycle(T?  obj)
	{
		if (obj == null) return false;
		// Runs before any tier is chosen, so pooled objects come back already reset. If the
		// resetter throws, the exception propagates and nothing is stored.
		Resetter?.Invoke(obj);
		
		if (_threadstatic == null)																		// 0 
		{
			_threadstatic = obj;
			_threadstaticOwner = this;
			return true;
		}
		var threadstack = _threadlocal.Value;
		if (threadstack.Count < MaxThreadLocalItems)													// 1 
		{
			threadstack.Push(obj);
			return true;
		}
		// With MaxItems at 24, the reservation that returns 24 is undone, so the bag never holds
		// more than 23 objects.
		if (Interlocked.Increment(ref globalBagCount) < MaxItems)										// 2
		{
			globalBag.Add(obj);
			return true;
		}
		Interlocked.Decrement(ref globalBagCount);
		return false;
	}
}

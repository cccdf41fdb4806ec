/*
 * Pools fixed-size byte arrays in three tiers, which both paths search in the same order: one slot
 * per thread, then a stack per thread, then a bag shared by all threads. Recycle stores a buffer
 * in the first tier that has room. GetRawObject takes from the first tier that is not empty, and
 * allocates a new array of BufferSize bytes when all three are empty. globalBagCount tracks the
 * size of the shared bag so its limit can be checked without locking.
 */
namespace Welbelio.ObjectRecycler;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class SimpleBufferRecycler : StrongObjectRecycler<byte[]>
{
	private readonly int BufferSize;
	private readonly int MaxItems;
	private readonly int MaxThreadLocalItems;

	/// <summary>
	/// This is a ThreadStatic static, so there is one slot per thread and every
	/// SimpleBufferRecycler instance shares it; this is why the take checks the length.
	/// </summary>
	[ThreadStatic] private static byte[] _threadstatic;

	private readonly ThreadLocal<Stack<byte[]>> _threadlocal = new(() => new Stack<byte[]>(16));

	private int globalBagCount = 0;
	private ConcurrentBag<byte[]> globalBag = new();

	public SimpleBufferRecycler(int BufferSize, int maxItems = 24)
	{
		this.BufferSize = BufferSize;
		this.MaxItems   = maxItems;
		// Uses integer division: for example, 24 items on 8 processors gives 3, which is then
		// passed to Extensions.ClampFloor with 8.
		this.MaxThreadLocalItems = Extensions.ClampFloor(maxItems / Environment.ProcessorCount, 8);
	}
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override byte[] GetRawObject()
	{
		if (TryGetRawObject(out byte[] obj)) return obj;
		return new byte[BufferSize];
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override bool TryGetRawObject(out byte[] obj)
	{
		// Another instance can leave a buffer of a different size in this shared slot; such a
		// buffer is not handed out and stays in the slot.
		if (_threadstatic != null && _threadstatic.Length == BufferSize)
		{
			obj = _threadstatic;
			_threadstatic = null;
			return true;
		}
		
		if (_threadlocal.Value.TryPop(out obj)) return true;
		if (globalBag.TryTake(out  obj))
		{
			Interlocked.Decrement(ref globalBagCount);
			return true;
		}
		obj = null;
		return false;
	}
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public override bool Recycle(byte[] obj)
	{
		if (obj == null) return false;
		// Arrays of any other length are refused, so every pooled buffer is exactly BufferSize
		// bytes long.
		if (obj.Length != BufferSize) return false;
		if (_threadstatic == null)
		{
			_threadstatic = obj;
			return true;
		}
		
		var threadstack = _threadlocal.Value;
		if (threadstack.Count < MaxThreadLocalItems)
		{
			threadstack.Push(obj);
			return true;
		}
		
		// The increment reserves a place before the add. With MaxItems at 24, the increment that
		// returns 24 is refused and undone below, so the bag never holds more than 23 buffers.
		if (Interlocked.Increment(ref globalBagCount) < MaxItems)
		{
			globalBag.Add(obj);
			return true;
		}
		Interlocked.Decrement(ref globalBagCount);
		return false;
	}
}

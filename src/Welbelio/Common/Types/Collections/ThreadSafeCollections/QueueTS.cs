using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio;

/// <summary>
/// Thread-safe FIFO queue: every access locks the inner queue, enumeration works on a snapshot.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class QueueTS<T> : IEnumerable<T>
{
	private readonly Queue<T> items = new();

	public int Count
	{
		get
		{
			lock (items) return items.Count;
		}
	}

	public void Enqueue(T item)
	{
		lock (items) items.Enqueue(item);
	}

	public bool TryDequeue(out T item)
	{
		lock (items) return items.TryDequeue(out item!);
	}

	public bool TryPeek(out T item)
	{
		lock (items) return items.TryPeek(out item!);
	}

	public void Clear()
	{
		lock (items) items.Clear();
	}

	public T[] ToArray()
	{
		lock (items) return items.ToArray();
	}

	/// <summary>Takes all items out in one step, oldest first.</summary>
	public T[] GetAndClear()
	{
		lock (items)
		{
			var all = items.ToArray();
			items.Clear();
			return all;
		}
	}

	public void CopyTo(T[] array, int arrayIndex)
	{
		lock (items) items.CopyTo(array, arrayIndex);
	}

	public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)ToArray()).GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

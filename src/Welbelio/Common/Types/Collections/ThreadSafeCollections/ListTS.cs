using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbelio;

/// <summary>
/// Thread-safe list: every access locks the inner list, enumeration works on a snapshot.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class ListTS<T> : IList<T>, IReadOnlyList<T>
{
	private readonly List<T> items;

	public ListTS() { items = new List<T>(); }

	public ListTS(int capacity) { items = new List<T>(capacity); }

	public ListTS(IEnumerable<T> source) { items = new List<T>(source ?? Array.Empty<T>()); }

	public int Count
	{
		get
		{
			lock (items) return items.Count;
		}
	}

	public bool IsReadOnly => false;

	public T this[int index]
	{
		get
		{
			lock (items) return items[index];
		}
		set
		{
			lock (items) items[index] = value;
		}
	}

	public void Add(T item)
	{
		lock (items) items.Add(item);
	}

	public void AddFromSource(IEnumerable<T> source)
	{
		if (source is null) return;
		// Copied first so a source that is this very list can be added to itself.
		var copy = source.ToArray();
		lock (items) items.AddRange(copy);
	}

	public void AddRange(IEnumerable<T> source) => AddFromSource(source);

	public void Insert(int index, T item)
	{
		lock (items) items.Insert(index, item);
	}

	public bool Remove(T item)
	{
		lock (items) return items.Remove(item);
	}

	public void RemoveAt(int index)
	{
		lock (items) items.RemoveAt(index);
	}

	public int RemoveWhere(Predicate<T> match)
	{
		lock (items) return items.RemoveAll(match);
	}

	public void Clear()
	{
		lock (items) items.Clear();
	}

	public bool Contains(T item)
	{
		lock (items) return items.Contains(item);
	}

	public int IndexOf(T item)
	{
		lock (items) return items.IndexOf(item);
	}

	public void CopyTo(T[] array, int arrayIndex)
	{
		lock (items) items.CopyTo(array, arrayIndex);
	}

	public T[] ToArray()
	{
		lock (items) return items.ToArray();
	}

	/// <summary>Takes all items out in one step.</summary>
	public T[] GetAndClear()
	{
		lock (items)
		{
			var all = items.ToArray();
			items.Clear();
			return all;
		}
	}

	/// <summary>
	/// Moves all items into an array rented from the pool and clears the list. Dispose the
	/// returned value to give the array back.
	/// </summary>
	public RentedItems RentAndClear(out ArraySegment<T> rented)
	{
		T[] buffer;
		int count;
		lock (items)
		{
			count = items.Count;
			buffer = ArrayPool<T>.Shared.Rent(count);
			items.CopyTo(buffer, 0);
			items.Clear();
		}
		rented = new ArraySegment<T>(buffer, 0, count);
		return new RentedItems(buffer, count);
	}

	public IReadOnlyList<T> AsReadOnly()
	{
		lock (items) return items.ToArray();
	}

	public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)ToArray()).GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	[EditorBrowsable(EditorBrowsableState.Never)]
	public readonly struct RentedItems : IDisposable
	{
		private readonly T[] buffer;
		private readonly int count;

		internal RentedItems(T[] buffer, int count)
		{
			this.buffer = buffer;
			this.count = count;
		}

		public void Dispose()
		{
			if (buffer is null) return;
			Array.Clear(buffer, 0, count);
			ArrayPool<T>.Shared.Return(buffer);
		}
	}

	/// <summary>
	/// Copies the items into <paramref name="array"/> from <paramref name="arrayIndex"/> and empties
	/// the list, in one step under the lock; returns how many were copied.
	/// </summary>
	public int CopyAndClear(T[] array, int arrayIndex)
	{
		lock (items)
		{
			var n = items.Count;
			items.CopyTo(array, arrayIndex);
			items.Clear();
			return n;
		}
	}
}

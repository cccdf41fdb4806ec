using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbelio;

/// <summary>
/// Ring of the last Capacity items; PushFront adds the newest, enumeration runs oldest to newest.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface ICircularBuffer<T> : IEnumerable<T>
{
	int Count { get; }
	T this[int index] { get; }
	void PushFront(T item);
	T FrontOrDefault();
	void Clear();
}

/// <summary>
/// Thread-safe in-memory circular buffer. Once full, each push overwrites the oldest item.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class CircularBufferTS<T> : ICircularBuffer<T>
{
	public readonly int Capacity;
	private readonly T[] buffer;
	private int start;
	private int size;

	public CircularBufferTS(int capacity)
	{
		if (capacity < 1) throw new ArgumentException("Circular buffer cannot have negative or zero capacity.", nameof(capacity));
		Capacity = capacity;
		buffer = new T[capacity];
	}

	public int Count
	{
		get
		{
			lock (buffer) return size;
		}
	}

	public int Length => Count;
	public bool IsEmpty => Count == 0;
	public bool IsFull => Count == Capacity;

	/// <summary>Item by age: 0 is the oldest. Out of range gives default.</summary>
	public T this[int index]
	{
		get
		{
			lock (buffer)
			{
				if (index < 0 || index >= size) return default!;
				return buffer[(start + index) % Capacity];
			}
		}
	}

	public void PushFront(T item)
	{
		lock (buffer)
		{
			buffer[(start + size) % Capacity] = item;
			if (size == Capacity)
				start = (start + 1) % Capacity;
			else
				size++;
		}
	}

	/// <summary>The newest item, or default when empty.</summary>
	public T FrontOrDefault()
	{
		lock (buffer)
			return size == 0 ? default! : buffer[(start + size - 1) % Capacity];
	}

	public void Clear()
	{
		lock (buffer)
		{
			Array.Clear(buffer);
			start = size = 0;
		}
	}

	public T[] ToArray()
	{
		lock (buffer)
		{
			var arr = new T[size];
			for (int i = 0; i < size; i++)
				arr[i] = buffer[(start + i) % Capacity];
			return arr;
		}
	}

	/// <summary>Enumerates a snapshot, oldest first.</summary>
	public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)ToArray()).GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

[EditorBrowsable(EditorBrowsableState.Never)]
public static class CircularBufferExtensions
{
	/// <summary>
	/// Averages of consecutive chunks of chunkSize items, oldest chunk first; a last partial
	/// chunk is averaged over the items it has.
	/// </summary>
	public static IEnumerable<float> GetChunkAverages(this CircularBufferTS<float> buffer, int chunkSize)
	{
		if (chunkSize < 1) chunkSize = 1;
		return buffer.ToArray().Chunk(chunkSize).Select(c => c.Average());
	}
}

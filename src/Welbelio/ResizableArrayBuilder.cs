using System;

namespace Welbelio;

/// <summary>
/// Builds an array of unknown final length: items are appended (or the last one dropped) in a
/// buffer that doubles when full; GetArray returns an exact-length copy.
/// </summary>
public sealed class ResizableArrayBuilder<T>
{
	private T[] buffer;
	private int count;

	public ResizableArrayBuilder(int capacity = 8)
	{
		buffer = new T[Math.Max(1, capacity)];
	}

	public int Count => count;

	public void Add(T item)
	{
		if (count == buffer.Length)
			Array.Resize(ref buffer, buffer.Length * 2);
		buffer[count++] = item;
	}

	/// <summary>Drops the last item; nothing happens when empty.</summary>
	public void RemoveLast()
	{
		if (count == 0) return;
		buffer[--count] = default!;
	}

	public T[] GetArray()
	{
		var result = new T[count];
		Array.Copy(buffer, result, count);
		return result;
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbelio;

/// <summary>An object that tells whether it was disposed.</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface IHasIsDisposed
{
	bool IsDisposed { get; }

	/// <summary>Stand-in for objects that are never disposed.</summary>
	static readonly IHasIsDisposed False = new __hasIHasIsDisposedImpl(false);
}

/// <summary>Something readable by position.</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface IIndexable<T>
{
	T this[int index] { get; }
}

/// <summary>Comparer working on references, so large structs are not copied.</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface IComparerEx<T>
{
	int Compare(ref T v1, ref T v2);
}

/// <summary>Value-type pair.</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public struct TupleS<T1, T2>
{
	public T1 Item1;
	public T2 Item2;

	public TupleS(T1 item1, T2 item2)
	{
		Item1 = item1;
		Item2 = item2;
	}

	public override string ToString() => $"({Item1}, {Item2})";
}

/// <summary>
/// List kept in ascending order of the value the extractor gives for each item.
/// Items with equal values keep their insertion order.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class SortedList<T> : IEnumerable<T>
{
	private readonly List<T> items = new();
	private readonly Func<T, float> valueExtractor;

	public SortedList(Func<T, float> valueExtractor)
	{
		this.valueExtractor = valueExtractor ?? throw new ArgumentNullException(nameof(valueExtractor));
	}

	public int Count => items.Count;

	public T this[int index] => items[index];

	/// <summary>The items in order, as a copy.</summary>
	public T[] Items => items.ToArray();

	public T FirstItem => items.Count > 0 ? items[0] : default!;

	public T LastItem => items.Count > 0 ? items[^1] : default!;

	/// <summary>Adds the item at its sorted place, or at the end when sort is false (Sort() orders it later).</summary>
	public void Add(T item, bool sort = true)
	{
		if (!sort)
		{
			items.Add(item);
			return;
		}
		var v = valueExtractor(item);
		// Binary search for the first position whose value is greater than v.
		int lo = 0, hi = items.Count;
		while (lo < hi)
		{
			int mid = (lo + hi) >> 1;
			if (valueExtractor(items[mid]) <= v) lo = mid + 1;
			else hi = mid;
		}
		items.Insert(lo, item);
	}

	public bool Remove(T item) => items.Remove(item);

	public int FindIndex(Predicate<T> match) => items.FindIndex(match);

	public void Clear() => items.Clear();

	/// <summary>Stable sort by the extracted value.</summary>
	public void Sort()
	{
		var sorted = items.OrderBy(valueExtractor).ToList();
		items.Clear();
		items.AddRange(sorted);
	}

	public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>
/// Box for a value that an async method hands back to its caller (async methods cannot have
/// ref or out parameters).
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class AsyncRef<T>
{
	public T Value;

	public AsyncRef() { Value = default!; }

	public AsyncRef(T value) { Value = value; }

	public void SetValue(T value) => Value = value;

	public static implicit operator T(AsyncRef<T> asyncRef) => asyncRef is null ? default! : asyncRef.Value;

	public override string ToString() => Value?.ToString() ?? string.Empty;
}

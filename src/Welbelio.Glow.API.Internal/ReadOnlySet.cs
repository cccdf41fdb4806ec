using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal;

/// <summary>
/// Set filled once from the given items and compared with the given comparer; it offers no way to
/// change it afterwards.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ReadOnlySet<T> : IReadOnlySet<T>
{
	private readonly HashSet<T> set;

	public ReadOnlySet(IEnumerable<T> items, IEqualityComparer<T>? comparer = null)
	{
		set = new HashSet<T>(items, comparer);
	}

	public int Count => set.Count;
	public bool Contains(T item) => set.Contains(item);
	public bool IsProperSubsetOf(IEnumerable<T> other) => set.IsProperSubsetOf(other);
	public bool IsProperSupersetOf(IEnumerable<T> other) => set.IsProperSupersetOf(other);
	public bool IsSubsetOf(IEnumerable<T> other) => set.IsSubsetOf(other);
	public bool IsSupersetOf(IEnumerable<T> other) => set.IsSupersetOf(other);
	public bool Overlaps(IEnumerable<T> other) => set.Overlaps(other);
	public bool SetEquals(IEnumerable<T> other) => set.SetEquals(other);
	public IEnumerator<T> GetEnumerator() => set.GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator() => set.GetEnumerator();
}

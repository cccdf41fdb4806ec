/*
 * Keeps the most recent MaxLength distinct items in insertion order, using a HashSet for
 * membership and a Queue for order. Adding an item already present changes nothing and does not
 * move it to the back. Adding past the limit evicts the oldest item, which is disposed outside the
 * lock if it implements IDisposable.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class LatestSet<T> : System.Collections.Generic.IEnumerable<T> {
		Queue<T>	InternalQueue = new Queue<T>();
		HashSet<T>	InternalSet;

		public readonly int MaxLength;

		public LatestSet(int maxLength, IEqualityComparer<T>? comparer = null) {
			InternalSet = new HashSet<T>(comparer);
			MaxLength = maxLength;
		}

		/// <summary>
		/// Bumped on every successful Add. GetItems rebuilds its cached array only when this no
		/// longer matches cached_revision.
		/// </summary>
		uint revision;
		T[] cached_array;
		uint cached_revision = uint.MaxValue;

		public void Add(T item) {
			// Null items are ignored.
			if (item == null) {
				return;
			}
			T oldItem = default!;
			bool shouldClean = false;
			lock(this) {
				if (InternalSet.Contains(item)) {
					return;
				}
				InternalSet.Add(item);
				InternalQueue.Enqueue(item);
				if (InternalQueue.Count > MaxLength) {
					oldItem = InternalQueue.Dequeue();
					InternalSet.Remove(oldItem);
					shouldClean = true;
				}
				revision++;
				cached_array = null!;
			}
			// Disposal happens after the lock is released, so a slow Dispose does not block other
			// callers.
			if (shouldClean) {
				if (oldItem is System.IDisposable disp) {
					Extensions.DisposeSafe(disp);
				}
			}	
		}

		public bool Contains(T item) {
			lock(this) {
				return InternalSet.Contains(item);
			}
		}

		/// <summary>
		/// Returns the same array instance to every caller until the next Add, so callers must not
		/// modify it.
		/// </summary>
		public T[] GetItems()
		{
			lock (this)
			{
				if (cached_revision == revision && cached_array != null)
				{
					return cached_array;
				}
				var r = InternalQueue.ToArray();
				cached_array = r;
				cached_revision = revision;
				return r;
			}
		}

		public IEnumerator<T> GetEnumerator() {
			foreach (var v in GetItems()) {
				yield return v;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetItems().GetEnumerator();
		}
	}
}

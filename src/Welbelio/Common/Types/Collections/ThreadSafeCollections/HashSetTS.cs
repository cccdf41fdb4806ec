using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welbelio.Common.Types.Collections.ThreadSafeCollections;

namespace Welbelio.VFSharp.Common.Types.Collections._Bases
{
	/// <summary>
	/// Thread-safe hash set core: every access locks InternalObject, enumeration works on a
	/// snapshot. With UseFrozen, Contains reads a frozen copy without locking while it is current.
	/// With isOrderedDict, items keep their insertion order.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class HashSetBaseTS<T> : IEnumerable<T>, FrozenRebuildWorker.IFrozenRebuildHandler
	{
		protected readonly ISet<T> InternalObject;
		protected readonly IEqualityComparer<T>? Comparer;
		public readonly bool UseFrozen;

		private int _revision;
		private FrozenSet<T>? _frozen;
		private int _frozenRevision = -1;
		private T[]? _cachedItems;

		protected HashSetBaseTS(bool UseFrozen = false, bool isOrderedDict = false, IEqualityComparer<T>? comparer = null)
		{
			Comparer = comparer;
			this.UseFrozen = UseFrozen;
			InternalObject = isOrderedDict ? new OrderedSet<T>(comparer) : new HashSet<T>(comparer);
		}

		public int Revision => _revision;

		protected void _IncreaseRevision()
		{
			_revision++;
			_cachedItems = null;
			if (UseFrozen)
				FrozenRebuildWorker.RequestRebuild(this);
		}

		public void RebuildFrozen()
		{
			lock (InternalObject)
			{
				_frozen = InternalObject.ToFrozenSet(Comparer);
				_frozenRevision = _revision;
			}
		}

		protected T[] Snapshot()
		{
			var s = _cachedItems;
			if (s is not null) return s;
			lock (InternalObject)
				return _cachedItems ??= InternalObject.ToArray();
		}

		public int Count
		{
			get
			{
				lock (InternalObject) return InternalObject.Count;
			}
		}

		public bool Add(T item)
		{
			lock (InternalObject)
			{
				if (!InternalObject.Add(item)) return false;
				_IncreaseRevision();
				return true;
			}
		}

		public void AddFromSource(IEnumerable<T> items)
		{
			if (items is null) return;
			lock (InternalObject)
			{
				foreach (var i in items)
					InternalObject.Add(i);
				_IncreaseRevision();
			}
		}

		public bool Remove(T item)
		{
			lock (InternalObject)
			{
				if (!InternalObject.Remove(item)) return false;
				_IncreaseRevision();
				return true;
			}
		}

		public void RemoveFromSource(IEnumerable<T> items)
		{
			if (items is null) return;
			lock (InternalObject)
			{
				foreach (var i in items)
					InternalObject.Remove(i);
				_IncreaseRevision();
			}
		}

		/// <summary>Removes every item matching predicate; returns how many were removed.</summary>
		public int RemoveWhere(Func<T, bool> predicate)
		{
			lock (InternalObject)
			{
				var victims = InternalObject.Where(predicate).ToList();
				foreach (var v in victims)
					InternalObject.Remove(v);
				if (victims.Count > 0)
					_IncreaseRevision();
				return victims.Count;
			}
		}

		public bool Contains(T item)
		{
			var f = _frozen;
			if (f is not null && _frozenRevision == _revision)
				return f.Contains(item);
			lock (InternalObject) return InternalObject.Contains(item);
		}

		/// <summary>Finds the stored item equal to equalValue.</summary>
		public bool TryGetValue(T equalValue, out T actualValue)
		{
			lock (InternalObject)
			{
				if (InternalObject is HashSet<T> hs)
					return hs.TryGetValue(equalValue, out actualValue!);
				foreach (var i in InternalObject)
				{
					if ((Comparer ?? EqualityComparer<T>.Default).Equals(i, equalValue))
					{
						actualValue = i;
						return true;
					}
				}
				actualValue = default!;
				return false;
			}
		}

		public void Clear()
		{
			lock (InternalObject)
			{
				InternalObject.Clear();
				_IncreaseRevision();
			}
		}

		/// <summary>Takes all items out in one step.</summary>
		public T[] GetAndClear()
		{
			lock (InternalObject)
			{
				var all = InternalObject.ToArray();
				InternalObject.Clear();
				_IncreaseRevision();
				return all;
			}
		}

		public T[] ToArray() => Snapshot().ToArray();

		/// <summary>A copy of the items, or null when there are none.</summary>
		public T[]? ToArrayOrNull()
		{
			var s = Snapshot();
			return s.Length == 0 ? null : s.ToArray();
		}

		/// <summary>Snapshot of the items.</summary>
		protected IEnumerable<T> GetEnumerable() => Snapshot();

		public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Snapshot()).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>
	/// Set that enumerates in insertion order.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal sealed class OrderedSet<T> : ISet<T>
	{
		private readonly OrderedDictionary<T, byte> items;

		public OrderedSet(IEqualityComparer<T>? comparer) { items = new OrderedDictionary<T, byte>(comparer); }

		public int Count => items.Count;
		public bool IsReadOnly => false;
		public bool Add(T item) => items.TryAdd(item, 0);
		void ICollection<T>.Add(T item) => Add(item);
		public void Clear() => items.Clear();
		public bool Contains(T item) => items.ContainsKey(item);
		public void CopyTo(T[] array, int arrayIndex) => items.Keys.CopyTo(array, arrayIndex);
		public bool Remove(T item) => items.Remove(item);
		public IEnumerator<T> GetEnumerator() => items.Keys.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public void ExceptWith(IEnumerable<T> other) { foreach (var i in other) items.Remove(i); }
		public void IntersectWith(IEnumerable<T> other)
		{
			var keep = new HashSet<T>(other, items.Comparer);
			foreach (var i in items.Keys.Where(k => !keep.Contains(k)).ToList()) items.Remove(i);
		}
		public void SymmetricExceptWith(IEnumerable<T> other)
		{
			foreach (var i in new HashSet<T>(other, items.Comparer))
				if (!items.Remove(i)) items.Add(i, 0);
		}
		public void UnionWith(IEnumerable<T> other) { foreach (var i in other) items.TryAdd(i, 0); }
		public bool IsProperSubsetOf(IEnumerable<T> other) => new HashSet<T>(items.Keys, items.Comparer).IsProperSubsetOf(other);
		public bool IsProperSupersetOf(IEnumerable<T> other) => new HashSet<T>(items.Keys, items.Comparer).IsProperSupersetOf(other);
		public bool IsSubsetOf(IEnumerable<T> other) => new HashSet<T>(items.Keys, items.Comparer).IsSubsetOf(other);
		public bool IsSupersetOf(IEnumerable<T> other) => new HashSet<T>(items.Keys, items.Comparer).IsSupersetOf(other);
		public bool Overlaps(IEnumerable<T> other) => other.Any(items.ContainsKey);
		public bool SetEquals(IEnumerable<T> other) => new HashSet<T>(items.Keys, items.Comparer).SetEquals(other);
	}
}

namespace Welbelio
{
	using Welbelio.VFSharp.Common.Types.Collections._Bases;

	/// <summary>
	/// Thread-safe hash set.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class HashSetTS<T> : HashSetBaseTS<T>
	{
		public HashSetTS() : base() { }

		public HashSetTS(bool UseFrozen = false, bool isOrderedDict = false) : base(UseFrozen, isOrderedDict) { }

		public HashSetTS(IEqualityComparer<T> comparer, bool UseFrozen = false) : base(UseFrozen, false, comparer) { }

		public HashSetTS(IEnumerable<T> items, IEqualityComparer<T>? comparer = null) : base(false, false, comparer)
		{
			AddFromSource(items);
		}
	}
}

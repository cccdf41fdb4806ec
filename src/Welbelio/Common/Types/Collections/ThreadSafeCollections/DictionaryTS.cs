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
	/// Thread-safe dictionary core: every access takes the lock, enumeration works on a snapshot.
	/// With UseFrozen, lookups read a frozen copy without locking while it is current; the copy
	/// is rebuilt in the background (FrozenRebuildWorker) after changes.
	/// With isOrderedDict, entries keep their insertion order.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class DictionaryTSBase<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, FrozenRebuildWorker.IFrozenRebuildHandler
		where TKey : notnull
	{
		protected readonly IDictionary<TKey, TValue> InternalObject;
		protected readonly object locker;
		protected readonly IEqualityComparer<TKey>? Comparer;
		public readonly bool UseFrozen;

		private int _revision;
		private FrozenDictionary<TKey, TValue>? _frozen;
		private int _frozenRevision = -1;
		private KeyValuePair<TKey, TValue>[]? _cachedEntries;

		protected DictionaryTSBase(IEqualityComparer<TKey>? comparer = null, bool UseFrozen = false, bool isOrderedDict = false)
		{
			Comparer = comparer;
			this.UseFrozen = UseFrozen;
			InternalObject = isOrderedDict ? new OrderedDictionary<TKey, TValue>(comparer) : new Dictionary<TKey, TValue>(comparer);
			locker = InternalObject;
		}

		public int Revision => _revision;

		/// <summary>Marks a change: cached snapshots are dropped and, in frozen mode, a rebuild is requested.</summary>
		protected void _IncreaseRevision()
		{
			_revision++;
			_cachedEntries = null;
			if (UseFrozen)
				FrozenRebuildWorker.RequestRebuild(this);
		}

		/// <summary>Rebuilds the cached snapshots now.</summary>
		protected void RebuildCachedCollections()
		{
			lock (locker)
			{
				_cachedEntries = InternalObject.ToArray();
				if (UseFrozen)
					RebuildFrozen();
			}
		}

		public void RebuildFrozen()
		{
			lock (locker)
			{
				_frozen = InternalObject.ToFrozenDictionary(Comparer);
				_frozenRevision = _revision;
			}
		}

		/// <summary>The frozen copy when it is up to date, else null.</summary>
		private FrozenDictionary<TKey, TValue>? currentFrozen()
		{
			var f = _frozen;
			return f is not null && _frozenRevision == _revision ? f : null;
		}

		protected KeyValuePair<TKey, TValue>[] Snapshot()
		{
			var s = _cachedEntries;
			if (s is not null) return s;
			lock (locker)
			{
				return _cachedEntries ??= InternalObject.ToArray();
			}
		}

		public int Count
		{
			get
			{
				lock (locker) return InternalObject.Count;
			}
		}

		public bool IsEmpty => Count == 0;

		public void Add(TKey key, TValue value)
		{
			lock (locker)
			{
				InternalObject.Add(key, value);
				_IncreaseRevision();
			}
		}

		/// <summary>Adds, or replaces the value of an existing key.</summary>
		public void ForceAdd(TKey key, TValue value)
		{
			lock (locker)
			{
				InternalObject[key] = value;
				_IncreaseRevision();
			}
		}

		/// <summary>Adds when the key is new; with overwrite an existing value is replaced. False when nothing was written.</summary>
		public bool TryAdd(TKey key, TValue value, bool overwrite = false)
		{
			lock (locker)
			{
				if (!overwrite && InternalObject.ContainsKey(key))
					return false;
				InternalObject[key] = value;
				_IncreaseRevision();
				return true;
			}
		}

		/// <summary>Sets the value under the key; true when the key was new, false when an existing value was replaced.</summary>
		public bool AddOrUpdate(TKey key, TValue value)
		{
			lock (locker)
			{
				var isNew = !InternalObject.ContainsKey(key);
				InternalObject[key] = value;
				_IncreaseRevision();
				return isNew;
			}
		}

		public void AddFromSource(IEnumerable<KeyValuePair<TKey, TValue>> source)
		{
			if (source is null) return;
			lock (locker)
			{
				foreach (var kv in source)
					InternalObject[kv.Key] = kv.Value;
				_IncreaseRevision();
			}
		}

		public bool ContainsKey(TKey key)
		{
			var f = currentFrozen();
			if (f is not null) return f.ContainsKey(key);
			lock (locker) return InternalObject.ContainsKey(key);
		}

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			lock (locker) return InternalObject.Contains(item);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			var f = currentFrozen();
			if (f is not null) return f.TryGetValue(key, out value!);
			lock (locker) return InternalObject.TryGetValue(key, out value!);
		}

		public TValue TryGetOrDefault(TKey key, TValue Default = default!)
			=> key is not null && TryGetValue(key, out var v) ? v : Default;

		/// <summary>Returns the value of key, adding the one made by factory when the key is missing.</summary>
		public TValue TryGetOrAdd(TKey key, Func<TKey, TValue> factory)
		{
			if (TryGetValue(key, out var v)) return v;
			lock (locker)
			{
				if (InternalObject.TryGetValue(key, out v!)) return v;
				v = factory(key);
				InternalObject[key] = v;
				_IncreaseRevision();
				return v;
			}
		}

		public TValue TryGetOrAdd(TKey key, TValue value) => TryGetOrAdd(key, _ => value);

		/// <summary>As TryGetOrAdd; added tells whether factory made a new entry.</summary>
		public TValue TryGetOrAdd(TKey key, Func<TKey, TValue> factory, out bool added)
		{
			added = false;
			if (TryGetValue(key, out var v)) return v;
			lock (locker)
			{
				if (InternalObject.TryGetValue(key, out v!)) return v;
				v = factory(key);
				InternalObject[key] = v;
				_IncreaseRevision();
				added = true;
				return v;
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				if (TryGetValue(key, out var v)) return v;
				throw new KeyNotFoundException($"Key '{key}' not found");
			}
			set => ForceAdd(key, value);
		}

		public bool Remove(TKey key)
		{
			lock (locker)
			{
				if (!InternalObject.Remove(key)) return false;
				_IncreaseRevision();
				return true;
			}
		}

		public bool Remove(TKey key, out TValue value)
		{
			lock (locker)
			{
				if (!InternalObject.TryGetValue(key, out value!)) return false;
				InternalObject.Remove(key);
				_IncreaseRevision();
				return true;
			}
		}

		/// <summary>Removes every entry matching predicate; returns how many were removed.</summary>
		public int RemoveWhere(Func<KeyValuePair<TKey, TValue>, bool> predicate)
		{
			lock (locker)
			{
				var victims = InternalObject.Where(predicate).Select(kv => kv.Key).ToList();
				foreach (var k in victims)
					InternalObject.Remove(k);
				if (victims.Count > 0)
					_IncreaseRevision();
				return victims.Count;
			}
		}

		public void Clear()
		{
			lock (locker)
			{
				InternalObject.Clear();
				_IncreaseRevision();
			}
		}

		/// <summary>Takes all entries out in one step.</summary>
		public KeyValuePair<TKey, TValue>[] GetAndClear()
		{
			lock (locker)
			{
				var all = InternalObject.ToArray();
				InternalObject.Clear();
				_IncreaseRevision();
				return all;
			}
		}

		public KeyValuePair<TKey, TValue>[] ToArray() => Snapshot().ToArray();

		public IReadOnlyList<TKey> Keys => Snapshot().Select(kv => kv.Key).ToArray();

		public IReadOnlyList<TValue> Values => Snapshot().Select(kv => kv.Value).ToArray();

		/// <summary>Read-only copy of the current content.</summary>
		public IReadOnlyDictionary<TKey, TValue> AsReadOnly()
		{
			lock (locker)
				return new Dictionary<TKey, TValue>(InternalObject, Comparer);
		}

		/// <summary>Enumerates a snapshot, so the dictionary may change while the caller loops.</summary>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => ((IEnumerable<KeyValuePair<TKey, TValue>>)Snapshot()).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace Welbelio
{
	using Welbelio.VFSharp.Common.Types.Collections._Bases;

	/// <summary>
	/// Thread-safe dictionary.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DictionaryTS<TKey, TValue> : DictionaryTSBase<TKey, TValue>, IReadOnlyDictionary<TKey, TValue>
		where TKey : notnull
	{
		public DictionaryTS() : base() { }

		public DictionaryTS(bool UseFrozen = false, bool isOrderedDict = false) : base(null, UseFrozen, isOrderedDict) { }

		public DictionaryTS(IEqualityComparer<TKey> comparer, bool UseFrozen = false, bool isOrderedDict = false) : base(comparer, UseFrozen, isOrderedDict) { }

		public DictionaryTS(IEnumerable<KeyValuePair<TKey, TValue>> source, IEqualityComparer<TKey>? comparer = null) : base(comparer)
		{
			AddFromSource(source);
		}

		IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys => Keys;
		IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values => Values;

		/// <summary>Read-only live view: later changes to this dictionary show through it.</summary>
		public new IReadOnlyDictionary<TKey, TValue> AsReadOnly() => this;
	}
}

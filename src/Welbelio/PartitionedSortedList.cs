/*
 * Keeps float-keyed items split into a fixed number of partitions, each covering an equal slice of
 * a key range, and each holding a SortedList built with the shared key extractor. Adding a key
 * outside the current range widens the range and re-adds every stored item so partition indexes
 * match the new slices. An item whose key equals an existing key in its partition replaces it.
 * Public members take the reader/writer lock and delegate to underscore-prefixed helpers that
 * assume the lock is already held. Range queries walk partitions upward or downward from the
 * partition a key maps to.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

#nullable enable

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class PartitionedSortedList<T> : IComparerEx<KeyValuePair<float, T>>
{
	#region Variables

	private SortedList<KeyValuePair<float, T>>[]? Partitions = null;
	private int PartitionCount = 0;

	private int _Count = 0;
	public int Count => _Count;
	public bool DoNotSort = false;

	/// <summary>
	/// Overwritten by every add, including the re-adds done while widening the range.
	/// </summary>
	public KeyValuePair<float, T> LastInsertedItem = new ();
	public T? LastInsertedItemData = default;

	private float _MinPartitionKey = 0.0f;
	public float MinPartitionKey => _MinPartitionKey;

	private float _MaxPartitionKey = 1.0f;
	public float MaxPartitionKey => _MaxPartitionKey;

	/// <summary>
	/// Cached reciprocal of the key range width, recomputed whenever the bounds change, so
	/// partition lookup multiplies instead of dividing.
	/// </summary>
	private float _InvKeyWindow = 1.0f;

	/// <summary>
	/// Static, so it is shared by every list with the same T; each new partition receives it at
	/// creation.
	/// </summary>
	public static Func<KeyValuePair<float, T>, float> ValueExtractorMethod = static v => v.Key;

	/// <summary>
	/// Recursion support lets ElementAtOrDefault take the read lock and then call Items, which
	/// takes it again on the same thread.
	/// </summary>
	protected System.Threading.ReaderWriterLockSlim locker = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion);

	#endregion

	#region Construstors

	public PartitionedSortedList(int PartitionCount=10,float MinPartitionKey=0.0f,float MaxPartitionKey=1.0f)
	{
		this.PartitionCount = PartitionCount;
		this._MinPartitionKey = MinPartitionKey;
		this._MaxPartitionKey = MaxPartitionKey;

		// Widens an empty range so the reciprocal below never divides by zero.
		if (_MinPartitionKey==_MaxPartitionKey) _MaxPartitionKey += 0.001f;

		_InvKeyWindow = 1.0f/(_MaxPartitionKey-_MinPartitionKey);

		Partitions = null;
	}

	[OnDeserializing]
	private void OnDeserializingMethod(StreamingContext context)
	{
		// Field initializers do not run on the deserialization path, so the lock is rebuilt here
		// before use.
		locker = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion);

	}

	#endregion

	private SortedList<KeyValuePair<float, T>> CreateNewPartition()
	{
		return new SortedList<KeyValuePair<float, T>>(ValueExtractorMethod);
	}

    public int Compare(ref KeyValuePair<float, T> v1, ref KeyValuePair<float, T> v2)
    {
	    // Only the sign of the key difference matters; a NaN difference fails both tests and
	    // returns 1.
	    float kd = v1.Key-v2.Key;
	    if (kd==0) return 0;
	    if (kd<0.0f) return -1;
	    return 1;
    }

	/// <summary>
	/// With bounds 0 and 1 and 10 partitions, key 0.37 gives 0.37*1*10 = 3.7, truncated to 3. Keys
	/// at or beyond the bounds are clamped, since the key equal to the max would otherwise compute
	/// 10, past the last index.
	/// </summary>
	private int ComputePartition(float Key)
	{
		if (Key>=_MaxPartitionKey)
		{
			return PartitionCount-1;
		}
		else if (Key<=_MinPartitionKey)
		{
			return 0;
		}
		else
		{
			return (int)((Key-_MinPartitionKey)*_InvKeyWindow*PartitionCount);
		}
	}

	/// <summary>
	/// When the key lies outside the bounds, builds a fresh partition array and re-adds all old
	/// items through _Add, which recomputes each partition under the new bounds and restores
	/// _Count. The re-added items already fit the new range, so the nested calls do not widen
	/// again.
	/// </summary>
	private void CheckAndUpdateMinMax(float Key)
	{
		if (Key<_MinPartitionKey || Key>_MaxPartitionKey)
		{
			this._MinPartitionKey = Math.Min(Key, _MinPartitionKey);
			this._MaxPartitionKey = Math.Max(Key, _MaxPartitionKey);

			if (_MinPartitionKey==_MaxPartitionKey) _MaxPartitionKey += 0.001f;

			_InvKeyWindow = 1.0f/(_MaxPartitionKey-_MinPartitionKey);

			var old_Partitions = Partitions;

			Partitions = new SortedList<KeyValuePair<float, T>>[PartitionCount];

			_Count = 0;

			if (old_Partitions != null)
				foreach (var partition in old_Partitions.Where(p => p != null && p.Count > 0))
				{
					foreach (var item in partition!)
					{
						_Add(item.Key,item.Value);
					}
				}
		}
	}

	public bool Add(float Key,T item)
	{
		locker.EnterWriteLock();
		try
		{
			return _Add(Key,item);
		}
		finally { locker.ExitWriteLock(); }
	}

	public void Add(IEnumerable<KeyValuePair<float, T>> source)
	{
		locker.EnterWriteLock();
		try
		{
			_Add(source);
		}
		finally { locker.ExitWriteLock(); }
	}

	protected void _Add(IEnumerable<KeyValuePair<float, T>> source)
	{
		// The source is enumerated several times, so it must be re-enumerable. An empty sequence
		// adds nothing.
		if (!source.Any()) return;

		// Passing the extremes of the whole batch widens the range at most twice before any entry
		// is placed, instead of once per entry.
		float min_key = source.Select(entry => entry.Key).Min();
		float max_key = source.Select(entry => entry.Key).Max();

		CheckAndUpdateMinMax(min_key);
		CheckAndUpdateMinMax(max_key);

		if (Partitions == null)
		{
			Partitions = new SortedList<KeyValuePair<float, T>>[PartitionCount];
		}

		foreach (var entry in source)
		{
			int partition = ComputePartition(entry.Key);

			if (Partitions[partition] == null)
			{
				Partitions[partition] = CreateNewPartition();
			}

			//remove if item with same Key already exist
			//remove item
			if (Partitions[partition].Count>0)
			{
				// Matching is exact float equality. A later entry in the same batch with an equal
				// key replaces the earlier one.
				int index_to_replace = Partitions[partition].FindIndex((v) => v.Key==entry.Key);
				if (index_to_replace != -1)
				{
					Partitions[partition].Remove(Partitions[partition][index_to_replace]);
					_Count--;
				}
			}

			//re-/insert item
			Partitions[partition].Add(entry,!DoNotSort);

			_Count++;

			LastInsertedItem = entry;
			LastInsertedItemData = entry.Value;
		}
	}



	/// <summary>
	/// The range check must come before ComputePartition, because widening changes both the bounds
	/// and the partition array. Always returns true.
	/// </summary>
	protected bool _Add(float Key,T item)
	{
		CheckAndUpdateMinMax(Key);

		int partition = ComputePartition(Key);

		if (Partitions == null)
		{
			Partitions = new SortedList<KeyValuePair<float, T>>[PartitionCount];
		}

		if (Partitions[partition] == null)
		{
			Partitions[partition] = CreateNewPartition();
		}

		//remove if item with same Key already exist
		//remove item
		if (Partitions[partition].Count>0)
		{
			int index_to_replace = Partitions[partition].FindIndex((v) => v.Key==Key);
			if (index_to_replace != -1)
			{
				Partitions[partition].Remove(Partitions[partition][index_to_replace]);
				_Count--;
			}
		}

		//re-/insert item
		Partitions[partition].Add(new KeyValuePair<float, T>(Key,item),!DoNotSort);

		_Count++;

		LastInsertedItem = new KeyValuePair<float, T>(Key,item);
		LastInsertedItemData = item;

		return true;
	}

	/// <summary>
	/// Rebuilds from scratch without the duplicate-key replacement Add performs, so Count equals
	/// the list length. Needs a non-empty list, since First and Last are read.
	/// </summary>
	public void CreateFromList(List<TupleS<float,T>> items)
	{
		locker.EnterWriteLock();
		try
		{
			// Sorts into a new list, leaving the caller's list order unchanged.
			items = [.. items.OrderBy(i => i.Item1)];

			_Count = items.Count;

			// The range always covers 0 to 1: keys 0.2 to 0.5 give bounds 0 and 1, and keys -3 to
			// 7 give -3 and 7.
			_MinPartitionKey = Math.Min(0.0f,items.First().Item1);
			_MaxPartitionKey = Math.Max(1.0f,items.Last().Item1);

			if (_MinPartitionKey==_MaxPartitionKey) _MaxPartitionKey += 0.001f;

			_InvKeyWindow = 1.0f/(_MaxPartitionKey-_MinPartitionKey);

			Partitions = new SortedList<KeyValuePair<float, T>>[PartitionCount];

			foreach (var item in items)
			{
				var p = ComputePartition(item.Item1);

				if (Partitions[p] == null)
				{
					Partitions[p] = CreateNewPartition();
				}

				Partitions[p].Add(new KeyValuePair<float, T>(item.Item1, item.Item2), !DoNotSort);
			}

			foreach (var partition in Partitions)
			{
				partition?.Sort();
			}

			LastInsertedItem = new KeyValuePair<float, T>(items.Last().Item1,items.Last().Item2);
			LastInsertedItemData = items.Last().Item2;
		}
		finally { locker.ExitWriteLock(); }
	}


	/// <summary>
	/// Matches by value equality and removes at most one item, the first found scanning partitions
	/// from lowest to highest.
	/// </summary>
	public bool Remove(T item)
	{
		locker.EnterWriteLock();
		try
		{
			Func<T?,T?,bool> cmp = EqualityComparer<T>.Default.Equals;

			if (Partitions != null)
				foreach (var partition in Partitions)
				{
					if (partition != null)
					{
						var items_to_remove = partition.Where(v => cmp(v.Value, item));

						var n = items_to_remove.Count();

						if (n > 0)
						{
							var res = items_to_remove.First();

							partition.Remove(res);

							_Count--;

							return true;
						}
					}
				}

			return false;
		}
		finally { locker.ExitWriteLock(); }
	}

	/// <summary>
	/// Sums partition sizes directly instead of reading _Count, and takes no lock.
	/// </summary>
	public int ReCountItems()
	{
		//readonly: but not readonly
		int new_count = 0;

		if (Partitions != null)
			foreach(var partition in Partitions.Where(entry => entry != null && entry.Count>0))
			{
				new_count += partition!.Count;
			}

		return new_count;
	}


	/// <summary>
	/// Empties the partitions but keeps the array and the current key bounds, so later adds map to
	/// the same slices.
	/// </summary>
	public void Clear()
	{
		locker.EnterWriteLock();
		try
		{
			this._Count = 0;

			LastInsertedItem = new KeyValuePair<float, T>();

			if (Partitions != null)
				foreach (var partition in Partitions.Where(entry => entry != null && entry.Count>0))
				{
					partition!.Clear();
				}
		}
		finally { locker.ExitWriteLock(); }
	}

	public void SortItems()
	{
		//readonly: but not readonly
		if (Partitions != null)
			foreach (var partition in Partitions.Where(entry => entry != null && entry.Count>0))
			{
				partition!.Sort();
			}
	}

	public T? ElementAtOrDefault(int i)
	{
		locker.EnterReadLock();
		try
		{
			// The index counts items in partition order, then in each partition's own enumeration
			// order.
			return Items().ElementAtOrDefault(i);
		}
		finally { locker.ExitReadLock(); }
	}

	public T? FirstOrCustomDefault(T Default)
	{
		locker.EnterReadLock();
		try
		{
			// Returns the caller's value instead of default(T) when nothing is stored.
			if (Partitions == null) return Default;

			var first_partition = Partitions.Where(entry => entry != null && entry.Count>0)
											.FirstOrDefault();

			if (first_partition == null) return Default;

			return first_partition.Count > 0 ? first_partition.FirstOrDefault().Value : Default;
		}
		finally { locker.ExitReadLock(); }
	}


	public T? FirstOrDefault => _FirstOrDefault.Value;

	/// <summary>
	/// Scans partitions from lowest key slice upward and returns the first item of the first
	/// non-empty one. With no items it asserts and returns a default pair, whose Value is
	/// default(T).
	/// </summary>
	protected KeyValuePair<float, T> _FirstOrDefault
	{
		get
		{
			locker.EnterReadLock();
			try
			{
				if (Partitions != null)
					for (int i = 0; i < Partitions.Length; i++)
					{
						if (Partitions[i] != null 
						 && Partitions[i].Count > 0)
						 {
						 	return Partitions[i].FirstItem;
						 }
					}

				DebugEx.Assert(false,"No Keys Found");
				return default(KeyValuePair<float, T>);
			}
			finally { locker.ExitReadLock(); }
		}
	}


	public T? LastOrDefault => _LastOrDefault.Value;


	/// <summary>
	/// Mirror of _FirstOrDefault, scanning from the highest slice downward and returning that
	/// partition's last item.
	/// </summary>
	protected KeyValuePair<float, T> _LastOrDefault
	{
		get
		{
			locker.EnterReadLock();
			try
			{
				if (Partitions != null)
					for (int i = Partitions.Length - 1; i >= 0; i--)
					{
						if (Partitions[i] != null 
						 && Partitions[i].Count > 0)
						 {
						 	return Partitions[i].LastItem;
						 }
					}


				DebugEx.Assert(false,"No Keys Found");
				return default(KeyValuePair<float, T>);
			}
			finally { locker.ExitReadLock(); }
		}
	}

	//find item above and bellow let's return null if not found
	public TupleS<T?,T?> FindItems(float Key)
	{
		locker.EnterReadLock();
		try
		{
			T? item_bellow = default(T);
			T? item_above = default(T);

			// Both neighbor searches accept an equal key, so an exact match is returned as both
			// the item below and the item above. A missing side is default(T), which cannot be
			// told apart from a stored default value.
			var item_bellow_or_default = _GetSingleItemBellowOrDefault(Key);
			item_bellow = item_bellow_or_default.Value;

			var item_above_or_default = _GetSingleItemAboveOrDefault(Key);
			item_above = item_above_or_default.Value;

			return new TupleS<T?,T?>(item_bellow, item_above);
		}
		finally { locker.ExitReadLock(); }
	}

	/// <summary>
	/// Partitions cover ascending key slices, so every item in a later partition has a key at least
	/// as large as the seed slice. The key filter is needed only to drop smaller keys.
	/// </summary>
	IEnumerable<KeyValuePair<float, T>> _GetItemsAbove(float Key)
	{
		var seed_partition = ComputePartition(Key);

		if (Partitions != null)
			for (int partition = seed_partition; partition < PartitionCount; partition++)
			{
				if (Partitions[partition] != null)
				{
					foreach(var target in Partitions[partition].Where(entry => entry.Key >= Key))
					{
						yield return target;
					}
				}
			}
	}

	IEnumerable<KeyValuePair<float, T>> _GetItemsBellow(float Key)
	{
		var seed_partition = ComputePartition(Key);

		if (Partitions != null)
			for (int partition = seed_partition; partition >=0; partition--)
			{
				if (Partitions[partition] != null)
				{
					// Reversing each filtered partition yields items from high keys to low when
					// the partition is sorted.
					foreach(var target in Partitions[partition].Where(entry => entry.Key <= Key)
															   .Reverse())
					{
						yield return target;
					}
				}
			}
	}

	/// <summary>
	/// Returns the first stored item with key at or above Key, scanning upward. It is the nearest
	/// one only when partitions are kept sorted.
	/// </summary>
	KeyValuePair<float, T> _GetSingleItemAboveOrDefault(float Key)
	{
		var seed_partition = ComputePartition(Key);

		if (Partitions != null)
			for (int partition = seed_partition; partition<PartitionCount ; partition++)
			{
				if (Partitions[partition] != null)
				{
					var items = Partitions[partition].Items;

					for (int i = 0; i< items.Length; i++)
					{
						var item = items[i];
						if (item.Key>=Key)
						{
							return item;
						}
					}
				}
			}

		return default(KeyValuePair<float, T>);
	}

	KeyValuePair<float, T> _GetSingleItemBellowOrDefault(float Key)
	{
		var seed_partition = ComputePartition(Key);

		if (Partitions != null)
			for (int partition = seed_partition; partition>=0 ; partition--)
			{
				if (Partitions[partition] != null)
				{
					var items = Partitions[partition].Items;

					// Scans each partition's items from the end so the first match is the largest
					// key not above Key in a sorted partition.
					for (int i = items.Length-1; i >=0; i--)
					{
						var item = items[i];
						if (item.Key<=Key)
						{
							return item;
						}
					}
				}
			}

		return default(KeyValuePair<float, T>);
	}

	/// <summary>
	/// As an iterator, this takes the read lock at the first MoveNext and holds it until
	/// enumeration finishes or is disposed. Writers wait until then, and the enumeration must end
	/// on the thread that began it.
	/// </summary>
	public IEnumerable<T> GetItemsAbove(float Key)
	{
		locker.EnterReadLock();
		try
		{
			foreach(var item in _GetItemsAbove(Key))
			{
				yield return item.Value;
			}
		}
		finally { locker.ExitReadLock(); }
	}

	public IEnumerable<T> GetItemsBellow(float Key)
	{
		locker.EnterReadLock();
		try
		{
			foreach(var item in _GetItemsBellow(Key))
			{
				yield return item.Value;
			}
		}
		finally { locker.ExitReadLock(); }
	}

	public KeyValuePair<float, T> GetSingleItemAboveOrDefault(float Key)
	{
		locker.EnterReadLock();
		try
		{
			return _GetSingleItemAboveOrDefault(Key);
		}
		finally { locker.ExitReadLock(); }
	}

	public KeyValuePair<float, T> GetSingleItemBellowOrDefault(float Key)
	{
		locker.EnterReadLock();
		try
		{
			return _GetSingleItemBellowOrDefault(Key);
		}
		finally { locker.ExitReadLock(); }
	}

	/// <summary>
	/// Yields values partition by partition from low key slices to high, holding the read lock for
	/// the whole enumeration.
	/// </summary>
	public IEnumerable<T> Items()
	{
		locker.EnterReadLock();
		try
		{
			if (Partitions != null)
				foreach (var partition in Partitions.Where(entry => entry != null && entry.Count>0))
				{
					foreach(var item in partition!)
					{
						yield return item.Value;
					}
				}
		}
		finally { locker.ExitReadLock(); }
	}
}

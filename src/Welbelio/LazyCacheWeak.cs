using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Welbelio;
/// <summary>
/// A synchronized cache that stores objects via a weak reference, with a generation function.
/// </summary>
/// <typeparam name="TKey">The key of the cached object.</typeparam>
/// <typeparam name="TValue">The value of the cached object.</typeparam>
[EditorBrowsable(EditorBrowsableState.Never)]
public
sealed class LazyCacheWeak<TKey,TValue> : IEnumerable<KeyValuePair<TKey,TValue>>, System.Runtime.Serialization.ISerializable, IDisposable where TKey : class
{
	public
	object Context = null;

	/// <summary>
	/// Background generations that are still running, one per key. An entry exists only while its
	/// task runs, and the task removes it after adding the value to the cache.
	/// </summary>
	public Dictionary<TKey, Task<TValue>> GenerationTasks = new Dictionary<TKey, Task<TValue>>();

	/// <summary>
	/// The LazyCache cached items.
	/// </summary>
	public WeakDictionary<TKey,TValue> cache = null;

	/// <summary>
	/// The LazyCache lock object.
	/// </summary>
	protected SpinLockEx spinlocker = new SpinLockEx();

	public bool DisposeValuesOnDestruct = true;

	/// <summary>
	/// The cached object generation delegate.
	/// </summary>
	protected Func<LazyCacheWeak<TKey,TValue>, TKey, TValue> p_GenerationFunction = null;
	public Func<LazyCacheWeak<TKey, TValue>, TKey, TValue> GenerationFunction
	{
		get { return p_GenerationFunction; }
		set { SetGenerationFunction(value); }
	}

	private bool p_AllowNull = false;
	public bool AllowNull
	{
		get
		{
			return p_AllowNull;
		}
	}
	
	private bool _IsDisposed = false;
	public bool IsDisposed { get { return _IsDisposed; } }

	/// <summary>
	/// Memo of the last key and value handed out. It is checked under lock(cached_Key) before the
	/// spin lock is taken, so a repeated lookup of the same key skips the dictionary.
	/// </summary>
	private TValue cached_Value = default(TValue);
	private WeakReferenceEx<TKey> cached_Key = new WeakReferenceEx<TKey>(null);

	public LazyCacheWeak(object Context = null, Func<LazyCacheWeak<TKey,TValue>, TKey,TValue> GenerationFunction = null, bool AllowNull = false, int Capacity = 1)
	{
		this.Context = Context;
		this.cache = new WeakDictionary<TKey, TValue>(Capacity);
		this.p_AllowNull = AllowNull;

		SetGenerationFunction(GenerationFunction);
	}

	/// <summary>
	/// Only AllowNull and the generation function are restored, so a deserialized cache starts
	/// empty and without Context.
	/// </summary>
	public
	LazyCacheWeak(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		this.cache = new WeakDictionary<TKey, TValue>();
		this.p_AllowNull = (bool)info.GetValue("AllowNull", typeof(bool));
		this.SetGenerationFunction((Func<LazyCacheWeak<TKey,TValue>, TKey,TValue>)info.GetValue("GenerationFunction", typeof(Delegate)));
		GenerationTasks = new Dictionary<TKey, Task<TValue>>();
		cached_Key = new WeakReferenceEx<TKey>(null);

	}

	public
	void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		info.AddValue("AllowNull", this.p_AllowNull);
		info.AddValue("GenerationFunction", this.p_GenerationFunction, typeof(Delegate));
	}

	/// <summary>
	/// Sets the the generation function used if a key isn't in the LazyCache.
	/// </summary>
	/// <param name="GenerationFunction">The generation function used if a key isn't in the LazyCache.</param>
	protected void SetGenerationFunction(Func<LazyCacheWeak<TKey,TValue>, TKey,TValue> GenerationFunction)
	{
		this.p_GenerationFunction = GenerationFunction;
	}

	/// <summary>
	/// The number of cached objects in the LazyCache.
	/// </summary>
	public
	int Count { get { spinlocker.Enter(); try { return cache.Count; } finally { spinlocker.Exit(); } } }

	/// <summary>
	/// Determines if the LazyCache contains a specified key.
	/// </summary>
	/// <param name="key">The key to be searched for.</param>
	/// <returns></returns>
	public
	bool ContainsKey(TKey key) { spinlocker.Enter(); try { return cache.ContainsKey(key); } finally { spinlocker.Exit(); } }

	/// <summary>
	/// Removes an item to the LazyCache.
	/// </summary>
	/// <param name="key">The key to be removed from the LazyCache.</param>
	/// <param name="Dispose">If true, the cache will attempt to dispose the value.</param>
	public
	bool Remove(TKey key, bool Dispose = true)
	{
		spinlocker.Enter();
		try
		{
			var temp = cached_Key.Target;
			// TKey is only constrained to class, so == compares references, and an equal but
			// distinct key does not clear the memo.
			if (key == temp)
			{
				cached_Key.Target = null;
				cached_Value = default(TValue);
			}

			// The value is disposed while still in the dictionary and under the lock, before
			// Remove reports whether the key was present.
			if (Dispose && cache.TryGetValue(key, out var temp2) && (temp2) is IDisposable disposableItem)
				disposableItem.Dispose();
			return cache.Remove(key);
		}
		finally { spinlocker.Exit(); }
	}

	/// <summary>
	/// Removes all cached objects from the LazyCache.
	/// </summary>
	/// <param name="Dispose">If true, the cache will attempt to dispose the values.</param>
	public
	void Clear(bool Dispose = true)
	{
		// Disposable values are collected under the lock but disposed after it is released, so a
		// Dispose that calls back into this cache does not run under the spin lock.
		List<TValue>? DisposalList = null;

		//get the cached objects first
		spinlocker.Enter();
		try
		{
			if (Dispose)
				DisposalList = cache?.Values?
					.Where(v => v is IDisposable)?
					.ToList();

			cache?.Clear();
			cached_Key.Target = null;
			cached_Value = default;
		}
		finally { spinlocker.Exit(); }

		//dispose the cached objects AFTER the cache is cleared
		if (DisposalList is not null)
			foreach (var temp in DisposalList)
				(temp as IDisposable)?.Dispose();
	}

	/// <summary>
	/// Returns an <see cref="IEnumerable{T}"/> which can be used to iterate over the values in the <see cref="LazyCacheWeak{TKey,TValue}"/>, holding the cache lock while iterating.
	/// </summary>
	public IEnumerable<TValue> Values
	{
		// The spin lock is taken on the first MoveNext and released only when the loop ends or the
		// enumerator is disposed, so callers must finish or dispose it.
		get
		{
			spinlocker.Enter();
			try
			{
				foreach (var v in cache.Values)
					yield return v;
			}
			finally { spinlocker.Exit(); }
		}
	}

	/// <summary>
	/// Performs <see cref="Enumerable.ToArray{TSource}(IEnumerable{TSource})"/> on the Keys without getting sync locked.
	/// </summary>
	public
	TKey[] Keys_ToArray()
	{
		spinlocker.Enter();
		try
		{ return Enumerable.ToArray(cache.Keys); }
		finally { spinlocker.Exit(); }
	}

	/// <summary>
	/// Performs <see cref="Enumerable.ToArray{TSource}(IEnumerable{TSource})"/> on the Values without getting sync locked.
	/// </summary>
	public
	TValue[] Values_ToArray()
	{
		spinlocker.Enter();
		try
		{ return Enumerable.ToArray(cache.Values); }
		finally { spinlocker.Exit(); }
	}

	public
	TValue TryGetValueOrDefault(TKey Key)
	{
		spinlocker.Enter();
		try
		{
			return cache.ContainsKey(Key) ? cache[Key] : default(TValue);
		}
		finally { spinlocker.Exit(); }
	}

	/// <summary>
	/// Never waits for generation. A hit returns the value; a miss queues a background generation
	/// and returns default, and a later call sees the value once the task has added it.
	/// </summary>
	public
	TValue TryGetValueOrGenerateAsync(TKey Key)
	{
		if ((AllowNull && Key == null) || GenerationFunction == null)
			return default(TValue);

		lock (cached_Key)
		{
			if (Key == cached_Key.Target)
				return cached_Value;
		}


		spinlocker.Enter();
		try
		{
			if (cache.TryGetValue(Key, out var value))
			{
				lock (cached_Key)
				{
					cached_Key.Target = Key;
					cached_Value = value;
				}
				return value;
			}

			startGeneratorTask(Key);
		}
		finally { spinlocker.Exit(); }

		return default;
	}

	/// <summary>
	/// At most one task runs per key, and a running task is reused. The task adds its value and
	/// removes itself under both locks, so a reader holding the spin lock sees the key as either
	/// cached or pending.
	/// </summary>
	Task<TValue> startGeneratorTask(TKey Key)
	{
		Task<TValue>? task;

		lock (GenerationTasks)
		{
			if (!GenerationTasks.TryGetValue(Key, out task))
			{
				task = new Task<TValue>(
					() => {
						// The generation function runs here outside any lock, so it may read this
						// cache.
						TValue? value;
						try { value = GenerationFunction(this, Key); }
						catch
						{
							lock (GenerationTasks)
								GenerationTasks.Remove(Key);
							throw;
						}

						spinlocker.Enter();
						try
						{
							cache.Add(Key, value);

							lock (GenerationTasks)
								GenerationTasks.Remove(Key);
						}
						finally { spinlocker.Exit(); }

						return value;
					});

				GenerationTasks.Add(Key, task);
				task.Start();
			}
		}
		return task;
	}

	/// <summary>
	/// Gets or sets the value associated with the specified key from the LazyCache.
	/// </summary>
	/// <param name="Key">The key to get or set.</param>
	/// <returns></returns>
	public
	TValue this[TKey Key]
	{
		get
		{
			try
			{
				if ((AllowNull && Key == null) || GenerationFunction == null)
					return default;

				lock (cached_Key)
				{
					if (Key == cached_Key.Target)
						return cached_Value;
				}

				Task<TValue> task;
				spinlocker.Enter();
				try
				{
					if (cache.TryGetValue(Key, out var value))
					{
						lock (cached_Key)
						{
							cached_Key.Target = Key;
							cached_Value = value;
						}
						return value;
					}


					// Checked while the spin lock is still held, so a finishing task cannot add
					// the value between the cache miss and this lookup.
					lock (GenerationTasks)
						GenerationTasks.TryGetValue(Key, out task);

					if (task is null)
					{
						// With no pending task, the value is generated on the calling thread while
						// the spin lock is held, blocking all other access until it returns.
						value = GenerationFunction(this, Key);
						cache.Add(Key, value);
						lock (cached_Key)
						{
							cached_Key.Target = Key;
							cached_Value = value;
						}
						return value;
					}
				}
				finally { spinlocker.Exit(); }

				//task waiting must be called outside cache locking
				task.Wait();

				// The task's own completion takes the spin lock, which is why the wait above
				// happens only after releasing it.
				var value2 = task.Result;
				lock (cached_Key)
				{
					cached_Key.Target = Key;
					cached_Value = value2;
				}
				return value2;
			}
			catch (Exception ex)
			{
				// Every failure is rethrown wrapped in a new Exception. Task failures arrive
				// inside that as an AggregateException.
				DebugEx.Assert(ex, "LazyCache get failed");
				throw new Exception("LazyCache get failed", ex);
			}
		}
		set
		{
			// A write is ignored while a generation for the key is pending, so the task's result
			// is what ends up cached.
			spinlocker.Enter();
			try
			{
				lock (GenerationTasks)
				{
					if (GenerationTasks.ContainsKey(Key))
						return;
				}

				if (AllowNull && Key == null)
					return;

				if (cache.ContainsKey(Key))
					cache[Key] = value;
				else
					cache.Add(Key, value);
				lock (cached_Key)
				{
					if (Key == cached_Key.Target)
						cached_Value = value;
				}
				return;
			}
			finally { spinlocker.Exit(); }
		}
	}

	public
	IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
	{
		spinlocker.Enter();
		try
		{
			foreach (var keyvalue in cache)
				yield return keyvalue;
		}
		finally { spinlocker.Exit(); }
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return cache.GetEnumerator();
	}

	public void Dispose() { Dispose(true); }
	public void Dispose(bool DisposeValues)
	{
		// Only the first call clears the cache; later calls return at once.
		spinlocker.Enter(); try { if (_IsDisposed) return; _IsDisposed = true; } finally { spinlocker.Exit(); }

		Clear(DisposeValues);
	}
}

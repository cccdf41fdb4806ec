/*
 * Holds a dictionary in two phases: a mutable Dictionary is filled first, then Freeze swaps it for
 * a FrozenDictionary and drops the mutable one. Every read member checks whether the mutable
 * dictionary still exists and forwards to whichever source is live, so callers use one type across
 * both phases. Because this is a struct, a copy keeps its own pair of fields, and freezing one
 * copy leaves other copies still pointing at the mutable dictionary.
 */
using System.Collections.Frozen;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public struct FillAndFreezeDictionary<TKey,TValue> : IReadOnlyDictionary<TKey, TValue>
{
	/// <summary>
	/// Writes have no frozen branch, so setting a value needs the fill phase; after Freeze the
	/// mutable field is null.
	/// </summary>
	public TValue this[TKey key]
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		get => tempSource!=null ? tempSource[key] : frozenSource[key];
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		set => tempSource[key]=value;
	}

	/// <summary>
	/// Returns whichever collection is live, so the lock object changes identity once Freeze runs.
	/// </summary>
	public object Locker => tempSource!=null ? tempSource : frozenSource;
	public int Count => tempSource!=null ? tempSource.Count : frozenSource.Count;

	public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
	{
		return tempSource!=null ? tempSource.GetEnumerator() : frozenSource.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return tempSource!=null ? ((System.Collections.IEnumerable)tempSource).GetEnumerator() : ((System.Collections.IEnumerable)frozenSource).GetEnumerator();
	}

	private Dictionary<TKey, TValue>? tempSource = null;
	private FrozenDictionary<TKey, TValue> frozenSource = null;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool ContainsKey(TKey key)
	{
		// When tempSource is null the ?. yields null and ?? falls through to the frozen lookup.
		return tempSource?.ContainsKey(key) ?? frozenSource.ContainsKey(key);
	}

	public FillAndFreezeDictionary()
	{
		tempSource = new Dictionary<TKey, TValue>();
		// Starting from the empty frozen instance keeps reads valid after freezing an empty fill.
		frozenSource = FrozenDictionary<TKey, TValue>.Empty;
	}

	public FillAndFreezeDictionary(IEqualityComparer<TKey> comparer)
	{
		tempSource = new Dictionary<TKey, TValue>(comparer);
		frozenSource = FrozenDictionary<TKey, TValue>.Empty;
	}

	public FillAndFreezeDictionary(Dictionary<TKey, TValue> source)
	{
		// Adopts the caller's dictionary by reference, so the caller's later changes are visible
		// until Freeze.
		tempSource = source;
		frozenSource = FrozenDictionary<TKey, TValue>.Empty;
	}

	public IEnumerable<TKey> Keys => tempSource != null ? tempSource.Keys : (IEnumerable<TKey>)frozenSource.Keys;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool TryGetValue(TKey key,out TValue value)
	{
		return tempSource != null ? tempSource.TryGetValue(key, out value) : frozenSource.TryGetValue(key, out value);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public TValue TryGetOrDefault(TKey key,TValue Default = default)
	{
		return tempSource != null ? tempSource.TryGetOrDefault(key,Default) : frozenSource.TryGetOrDefault(key,Default);
	}

	public IEnumerable<TValue> Values => tempSource != null ? tempSource.Values : (IEnumerable<TValue>)frozenSource.Values;

	/// <summary>
	/// Calling this again after freezing returns at once. An empty fill skips the conversion and
	/// keeps the Empty instance assigned by the constructors.
	/// </summary>
	public void Freeze()
	{
		if (tempSource is null) return;
		if (tempSource.Count > 0)
		{
			frozenSource = tempSource.ToFrozenEx();
		}
		tempSource = null;
	}
}

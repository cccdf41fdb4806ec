namespace Welbelio;

public static partial class Extensions
{
	/// <summary>
	/// Order-independent 64-bit hash of a string sequence: the XOR of each item's ComputeSimpleUHash64,
	/// so two sets holding the same strings give the same value.
	/// </summary>
	public static ulong ComputeUnorderedSequenceSimpleUHash64(this IEnumerable<string> items)
	{
		ulong h = 0;
		if (items is null) return h;
		foreach (var s in items)
			h ^= s.ComputeSimpleUHash64();
		return h;
	}

	/// <summary>
	/// Order-independent 32-bit hash of a string sequence: the XOR of each item's ComputeSimpleUHash.
	/// </summary>
	public static uint ComputeUnorderedSequenceSimpleUHash(this IEnumerable<string> items)
	{
		uint h = 0;
		if (items is null) return h;
		foreach (var s in items)
			h ^= s.ComputeSimpleUHash();
		return h;
	}

	/// <summary>XOR of all values (0 for an empty or null sequence).</summary>
	public static uint XOR_UInt(this IEnumerable<uint> items)
	{
		uint h = 0;
		if (items is null) return h;
		foreach (var v in items)
			h ^= v;
		return h;
	}
}

public static partial class Extensions
{
	/// <summary>The items as an array, or null when the sequence is null or empty.</summary>
	public static T[]? ToArrayOrNull<T>(this IEnumerable<T>? items)
	{
		if (items is null) return null;
		var arr = items.ToArray();
		return arr.Length == 0 ? null : arr;
	}
}

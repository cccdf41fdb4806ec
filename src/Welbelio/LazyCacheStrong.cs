using System;
using System.Collections.Concurrent;

namespace Welbelio;

/// <summary>
/// Keeps each value made by the generation function for its key, strongly referenced (the
/// LazyCacheWeak sibling lets values go); the function runs once per key.
/// </summary>
public sealed class LazyCacheStrong<TKey, TValue> where TKey : notnull
{
	private readonly ConcurrentDictionary<TKey, Lazy<TValue>> cache = new();
	private readonly Func<TKey, TValue> generationFunction;

	public LazyCacheStrong(Func<TKey, TValue> GenerationFunction)
	{
		generationFunction = GenerationFunction ?? throw new ArgumentNullException(nameof(GenerationFunction));
	}

	public TValue this[TKey key] => cache.GetOrAdd(key, k => new Lazy<TValue>(() => generationFunction(k))).Value;
}

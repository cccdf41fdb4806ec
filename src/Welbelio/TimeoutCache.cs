using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public
sealed class TimeoutCache<TKey,TValue>
{
	private readonly PeriodicWorker periodicWorker;
	/// <summary>
	/// The default period is 10 seconds jittered by up to one second either way (9 to 11 s), so
	/// caches created together do not all prune at the same moment.
	/// </summary>
	public TimeoutCache() : this(TimespanEx.FromSeconds(10f + MathTools.GetRandomNumber(-1f, 1f))) { }

	private readonly ConcurrentDictionary<TKey,CacheEntry> Cache = new();
	[EditorBrowsable(EditorBrowsableState.Never)]
	private struct CacheEntry
	{
		public TimespanEx timeoutAt;
		public TValue value;
	}

	public TimeoutCache(TimespanEx cleanupPeriod)
	{
		periodicWorker = new PeriodicWorker(Cleanup, cleanupPeriod, true, null);
	}

	/// <summary>
	/// Gets the cached value given a key, or if it doesn't exist, returns default value
	/// </summary>
	/// <param name="key">The cache key</param>
	/// <param name="cachedValue">The cached value for the specified key</param>
	/// <returns></returns>
	public
	bool TryGetValue(TKey key, out TValue cachedValue)
	{
		cachedValue = default;
		if (key == null) return false;

		if (Cache.TryGetValue(key, out var cacheEntry))
		{
			// An expired entry already counts as missing here, even before Cleanup removes it.
			if (TimespanEx.GetTimeStamp() < cacheEntry.timeoutAt)
			{
				cachedValue = cacheEntry.value;
				return true;
			}
		}

		return false;
	}

	private
	ValueTask Cleanup(CancellationToken cancellationToken)
	{
		var now = TimespanEx.GetTimeStamp();
		// Uses <= to mirror the < test in TryGetValue, so an entry is live exactly while now <
		// timeoutAt.
		Cache.RemoveWhere(kv => kv.Value.timeoutAt <= now);

		return ValueTask.CompletedTask;
	}
	
	/// <summary>
	/// Sets the value of a specific key while keeping track of when said key was cached, so it won't be cached forever
	/// </summary>
	/// <param name="key">The key to cache the value under</param>
	/// <param name="cachedValue">The value to be potentially cached</param>
	/// <param name="CacheTimeout">The duration that the value should be cached for</param>
	public
	void Set(TKey key, TValue cachedValue, TimespanEx CacheTimeout)
	{
		if (key == null)
			return;

		// Example: set at timestamp 100 s with a 30 s timeout gives timeoutAt 130 s. Setting the
		// key again replaces the entry and restarts its timeout.
		var cacheEntry = new CacheEntry
		{
			value = cachedValue,
			timeoutAt = TimespanEx.GetTimeStamp() + CacheTimeout,
		};

		Cache[key] = cacheEntry;
	}

	public
	void Clear() { Cache.Clear(); }
}

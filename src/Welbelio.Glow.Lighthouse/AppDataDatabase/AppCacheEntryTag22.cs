/*
 * Links one AppCacheEntry22 to one AppCacheTag22 on top of the AppCacheEntryTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheEntryTag22 : AppCacheEntryTag
{
	public AppCacheEntry22 CacheEntry { get; set; }
	public AppCacheTag22 CacheTag { get; set; }
}

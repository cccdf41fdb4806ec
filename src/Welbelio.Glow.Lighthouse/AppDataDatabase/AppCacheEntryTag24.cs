/*
 * Links one AppCacheEntry24 to one AppCacheTag24 on top of the AppCacheEntryTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheEntryTag24 : AppCacheEntryTag
{
	public AppCacheEntry24 CacheEntry { get; set; }
	public AppCacheTag24 CacheTag { get; set; }
}

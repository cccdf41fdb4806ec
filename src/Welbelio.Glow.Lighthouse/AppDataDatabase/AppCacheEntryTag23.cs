/*
 * Links one AppCacheEntry23 to one AppCacheTag23 on top of the AppCacheEntryTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheEntryTag23 : AppCacheEntryTag
{
	public AppCacheEntry23 CacheEntry { get; set; }
	public AppCacheTag23 CacheTag { get; set; }
}

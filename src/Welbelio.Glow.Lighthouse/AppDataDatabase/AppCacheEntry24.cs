/*
 * Ties an AppCacheEntry to an AppCache24 and keeps a typed collection of AppCacheEntryTag24 links,
 * which it exposes through the base class's untyped tag methods.
 */
using System.Collections.Generic;
using System.Linq;

using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheEntry24 : AppCacheEntry
{
	public AppCache24 Cache { get; set; }
	public ICollection<AppCacheEntryTag24> Tags { get; set; }

	public override void CreateTagList()
	{
		Tags ??= [];
	}
	public override IEnumerable<AppCacheEntryTag> GetTags()
	{
		return Tags?.As<AppCacheEntryTag>();
	}
	public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
	{
		Tags = tags?.As<AppCacheEntryTag24>()?.ToList();
	}
	/// <summary>
	/// Does nothing while Tags is null, so call CreateTagList first; a non-null tag of another
	/// AppCacheEntryTag subclass throws InvalidCastException.
	/// </summary>
	public override void AddTag(AppCacheEntryTag tag)
	{
		Tags?.Add((AppCacheEntryTag24)tag);
	}
}

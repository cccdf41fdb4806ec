/*
 * Cache entry subclass that keeps its tags as AppCacheEntryTag19 objects and serves the base
 * class's AppCacheEntryTag-typed tag methods by casting between the two.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

using System.Collections.Generic;
using System.Linq;
using Welbelio;

public sealed class AppCacheEntry19 : AppCacheEntry
{
    public AppCache19 Cache { get; set; }

    public ICollection<AppCacheEntryTag19> Tags { get; set; }

    public override void CreateTagList()
    {
        if (Tags == null) {
            Tags = new List<AppCacheEntryTag19>();
        }
    }

    public override IEnumerable<AppCacheEntryTag> GetTags()
    {
        return Tags?.As<AppCacheEntryTag>();
    }

    public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
    {
        Tags = tags?.As<AppCacheEntryTag19>()?.ToList();
    }

    /// <summary>
    /// Tags starts null, so call CreateTagList first; when Tags is null the whole call, cast
    /// included, is skipped and the tag is dropped.
    /// </summary>
    public override void AddTag(AppCacheEntryTag tag)
    {
        Tags?.Add((AppCacheEntryTag19)tag);
    }
}

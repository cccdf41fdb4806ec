/*
 * Cache entry subclass storing tags as AppCacheEntryTag20 and mapping them to the base
 * AppCacheEntryTag methods through casts in each direction.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

using System.Collections.Generic;
using System.Linq;
using Welbelio;

public sealed class AppCacheEntry20 : AppCacheEntry
{
    public AppCache20 Cache { get; set; }

    public ICollection<AppCacheEntryTag20> Tags { get; set; }

    public override void CreateTagList()
    {
        if (Tags == null) {
            Tags = new List<AppCacheEntryTag20>();
        }
    }

    public override IEnumerable<AppCacheEntryTag> GetTags()
    {
        return Tags?.As<AppCacheEntryTag>();
    }

    public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
    {
        Tags = tags?.As<AppCacheEntryTag20>()?.ToList();
    }

    /// <summary>
    /// With Tags still null nothing runs, not even the cast, so the tag is lost; CreateTagList or
    /// SetTags must run first.
    /// </summary>
    public override void AddTag(AppCacheEntryTag tag)
    {
        Tags?.Add((AppCacheEntryTag20)tag);
    }
}

/*
 * Cache entry subclass holding AppCacheEntryTag21 tags and exposing them through the base class's
 * AppCacheEntryTag-typed methods by casting on read and write.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

using System.Collections.Generic;
using System.Linq;
using Welbelio;

public sealed class AppCacheEntry21 : AppCacheEntry
{
    public AppCache21 Cache { get; set; }

    public ICollection<AppCacheEntryTag21> Tags { get; set; }

    public override void CreateTagList()
    {
        if (Tags == null) {
            Tags = new List<AppCacheEntryTag21>();
        }
    }

    public override IEnumerable<AppCacheEntryTag> GetTags()
    {
        return Tags?.As<AppCacheEntryTag>();
    }

    public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
    {
        Tags = tags?.As<AppCacheEntryTag21>()?.ToList();
    }

    /// <summary>
    /// A null Tags skips the Add and the cast together and silently drops the tag; call
    /// CreateTagList before adding.
    /// </summary>
    public override void AddTag(AppCacheEntryTag tag)
    {
        Tags?.Add((AppCacheEntryTag21)tag);
    }
}

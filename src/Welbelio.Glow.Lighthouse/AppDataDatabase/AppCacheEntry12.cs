/*
 * Cache entry of an AppCache12, holding AppCacheEntryTag12 items behind the base-typed tag
 * overrides; GetTags yields null while Tags is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntry12 : AppCacheEntry
    {
        public AppCache12 Cache { get; set; }

        public ICollection<AppCacheEntryTag12> Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppCacheEntryTag12>();
        }

        public override IEnumerable<AppCacheEntryTag> GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
        {
            // A null argument leaves Tags null; otherwise ToList stores a new list rather than the
            // caller's sequence.
            Tags = tags?.As<AppCacheEntryTag12>()?.ToList();
        }

        public override void AddTag(AppCacheEntryTag tag)
        {
            // No-op while Tags is null, so call CreateTagList first; a tag of another type throws
            // InvalidCastException.
            Tags?.Add((AppCacheEntryTag12)tag);
        }
    }
}

/*
 * Cache entry of an AppCache11, holding AppCacheEntryTag11 items behind the base-typed tag
 * overrides; GetTags yields null while Tags is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntry11 : AppCacheEntry
    {
        public AppCache11 Cache { get; set; }

        public ICollection<AppCacheEntryTag11> Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppCacheEntryTag11>();
        }

        public override IEnumerable<AppCacheEntryTag> GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
        {
            // A null argument leaves Tags null; otherwise ToList stores a new list rather than the
            // caller's sequence.
            Tags = tags?.As<AppCacheEntryTag11>()?.ToList();
        }

        public override void AddTag(AppCacheEntryTag tag)
        {
            // No-op while Tags is null, so call CreateTagList first; a tag of another type throws
            // InvalidCastException.
            Tags?.Add((AppCacheEntryTag11)tag);
        }
    }
}
